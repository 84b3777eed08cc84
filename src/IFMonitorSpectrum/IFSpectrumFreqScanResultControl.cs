/*
 * Shows a frequency-scan spectrum of up to three traces in a WinForms control built around a
 * FreqScanSpectrum graph. The constructor builds the graph, looks up its parameters in the data
 * dictionary, and subscribes to their changes. DrawResults copies the X array and each matching Y
 * trace from the dictionary into reusable buffers and passes them to the graph, then sets the X
 * range and its start/stop labels. Changes to reference level, scale, offset, unit, scale type and
 * theme are handled on the UI thread through SafeBeginInvoke. ReleaseResources and
 * ControlInActivate null the buffers, and OnTraceUpdated allocates them again on the next draw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Config;
using Agilent.SA.Application.Controls;
using Agilent.Common.MemoryManager;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;

using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.Textbox2;
using Agilent.SA.Application.Config.DialogConfig;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IFMonitorSpectrum
{
    using Agilent.SA.Measurements;
    using Agilent.SA.Utils;
    using StopType = Agilent.SA.Measurements.EMI.StopType;
    using PeakSearchMode = Agilent.SA.Vsa.PeakSearchMode;
    using ScaleType = Agilent.SA.Graph.ScaleType;

    [DesignerCategory("")]
    #region IFSpectrum Control Class Definition

    //The measurement specific custom control
    public class IFSpectrumFreqScanResultControl : ResultControl
    {
        #region members
        private IDataDictionary m_data;
        //The measurement
        private MonitorSpectrumMeasurement m_meas;
        public FreqScanSpectrum m_graph;
        private SAListParameter<double> m_traceXListParameter;
        private SAListParameter<float> m_resultTrace;
        private SpannedArray<double> m_freq;
        private SpannedArray<double> m_spectrum;
        /// <summary>
        /// Length of the most recent Y trace whose length matched the X array; DrawResults uses it
        /// for the segment count and for the valid points of each trace.
        /// </summary>
        private int m_traceLen;

        /// <summary>
        /// Taken only by AdjustYScale, so queued Y-scale updates cannot interleave their graph
        /// writes.
        /// </summary>
        private readonly object thisLock = new object(); //to prevent multithreads co-access the graph for updating graph Y scale
        private IBooleanParameter m_measBarVisible;
        private IBooleanParameter m_screenAnnotationVisible;
        private IBooleanParameter m_annotation;
        private IEnumParameter m_themes;
        private SignalListAnnotation m_signalListAnnotation;

        //well defined accessors to certain data objects in dictionary
        private IBooleanParameterArray m_traceDisplay;
        private IFrequencyParameter m_startFreq;
        private IFrequencyParameter m_stopFreq;
        private IEnumParameter m_scaleType;
        private IAmplitudeParameter m_refLevel;
        private IRelativeAmplitudeParameter m_scalePerDiv;
        private IRelativeAmplitudeParameter m_refLevelOffset;
        private IAmplitudeUnitParameter m_yAxisUnit;
        private IAmplitudeParameter m_yAnnot;
        private IFrequencyParameter m_startFreqAnnot;
        private IFrequencyParameter m_stopFreqAnnot;
        /// <summary>
        /// Reference level text captured on the thread that raised the change and shown later by
        /// AdjustYScale on the UI thread.
        /// </summary>
        private string m_refLevelFormattedValue = "";

        #endregion

        #region constructor
        public IFSpectrumFreqScanResultControl(IDataDictionary data, IMeasurement theMeas, SignalListAnnotation signalListAnnotation)
        {
            //keep the reference of the measurement
            m_data = data;
            m_meas = (MonitorSpectrumMeasurement)theMeas;
            // Must be stored before InitializeComponent runs, because that method passes it to the
            // FreqScanSpectrum constructor.
            m_signalListAnnotation = signalListAnnotation;

            // Visual Studio required designer initializer
            InitializeComponent();

            //initialize the graph and make it as a display service of the control
            InitializeDataObject();
            InitializeGraph();
            
            //subscribe to the events of related objects if needed
            SubscribeEvents();

            // Registers the graph as the default graph of the base ResultControl.
            DefaultGraph = m_graph;
            m_graph.AnnotTitleFont = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);
            m_graph.AnnotValueFont = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);

            // External format makes the X labels show the strings that ScaleX writes to
            // FormatedString, not values the graph formats itself.
            m_graph.Annotation.XAxis.X1.UseExternalFormat = true;
            m_graph.Annotation.XAxis.X2.UseExternalFormat = true;
            // Coordinate and graticule both use five Y divisions, so grid lines and
            // scale-per-division stay aligned.
            m_graph.Coordinate.YDivision = 5;
            m_graph.Graticule.YDivision = 5;
            m_graph.Graticule.AutoYAxisUnitConversion = true;
        }

        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_graph = new Agilent.SA.Graph.FreqScanSpectrum(m_signalListAnnotation);

            this.SuspendLayout();
            // 
            // m_graph
            // 
            this.m_graph.AllowDrop = true;
            this.m_graph.AnnIsLinesTopAuto = true;
            this.m_graph.AnnotationOn = true;
            this.m_graph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_graph.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.INTEGER));
            this.m_graph.AnnXTitle = "";
            this.m_graph.AnnXVisible = false;
            this.m_graph.AnnXYIsForeColor = true;
            this.m_graph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_graph.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.INTEGER));
            this.m_graph.AnnYTitle = "";
            this.m_graph.AnnYVisible = false;
            this.m_graph.AutoDecimationOn = true;
            this.m_graph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_graph.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BOX));
            this.m_graph.DataAsStrings = new string[] {
        ""};
            this.m_graph.DataCount = 6;
            this.m_graph.DataXUnit = "";
            this.m_graph.DataYUnit = "";
            this.m_graph.DebugMask = 0;
            this.m_graph.DebugName = "";
            this.m_graph.DetBarViewOn = true;
            this.m_graph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_graph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Yellow));
            this.m_graph.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.BAR));
            this.m_graph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_graph.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE_SMOOTH));
            this.m_graph.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.BOUNDARY_POINTS));
            this.m_graph.DrawLineWidth = 0F;
            this.m_graph.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.PIXEL));
            this.m_graph.DrawShapeSize = 180;
            this.m_graph.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.CIRCLE));
            this.m_graph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_graph.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.UP_TRIANGLE));
            this.m_graph.DrawSymPilotSize = 15F;
            this.m_graph.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.UP_TRIANGLE));
            this.m_graph.DrawSymStateSize = 15F;
            this.m_graph.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.PLUS_SIGN));
            this.m_graph.GraticuleOn = true;
            this.m_graph.Graticule.LogLinYPos = 32;
            this.m_graph.Graticule.ScalePDivYPos = 18;
            this.m_graph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_graph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_graph.GridBorderLineWidth = 2F;
            this.m_graph.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.BOX));
            this.m_graph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_graph.GridLineWidth = 1F;
            this.m_graph.GridText = new string[] {
        ""};
            this.m_graph.GridVisible = true;
            this.m_graph.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.STD_LINE));
            this.m_graph.GridXMaxDecades = 10;
            this.m_graph.GridXTicks = ((short)(10));
            this.m_graph.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.STD_LINE));
            this.m_graph.GridYTicks = ((short)(10));
            this.m_graph.FreqLineVisible = true;
            this.m_graph.IsChanged = false;
            this.m_graph.IsCustomerMarker = true;
            this.m_graph.IsRefreshOnChanged = true;
            this.m_graph.Location = new System.Drawing.Point(0, 0);
            this.m_graph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_graph.MkrIsOnDataPoint = true;
            this.m_graph.MkrsCount = ((short)(0));
            this.m_graph.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.XTAL));
            this.m_graph.MkrsIsAnnotVisible = true;
            this.m_graph.MkrsIsCustom = true;
            this.m_graph.MkrsIsKeyEnable = true;
            this.m_graph.MkrsIsMouseEnable = true;
            this.m_graph.MkrsLineWidth = 0F;
            this.m_graph.MkrVisible = false;
            this.m_graph.Name = "m_graph";
            this.m_graph.NumHDisplayLines = 2;
            this.m_graph.NumPoints = 0;
            this.m_graph.Rbw = 0;
            this.m_graph.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.USER));
            this.m_graph.SclXDataMax = 10000000;
            this.m_graph.SclXDataMin = 1000000;
            this.m_graph.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.LINEAR));
            this.m_graph.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.LOG));
            this.m_graph.SclYMax = 0;
            this.m_graph.SclYMin = -120;
            this.m_graph.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.LINEAR));
            this.m_graph.SelectedMarker = 1;
            this.m_graph.SelectedTrace = 1;
            this.m_graph.Size = new System.Drawing.Size(497, 443);
            this.m_graph.StartFreq = 0;
            this.m_graph.StopFreq = 0;
            this.m_graph.TabIndex = 0;
            this.m_graph.Text = "";
            this.m_graph.Title = "";
            this.m_graph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_graph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_graph.Vbw = 0;
            this.m_graph.XScale = Agilent.SA.Graph.ScaleType.LIN;
            this.m_graph.YScale = Agilent.SA.Graph.ScaleType.LIN;
            // 
            // Control
            // 
            this.Controls.Add(this.m_graph);
            this.Name = "IFSpectrumFreqScanResultControl";
            this.Size = new System.Drawing.Size(497, 443);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Looks up the shared parameters by key. The start and stop annotation parameters are
        /// private and used only to format the X-axis labels; ScaleX replaces their format strings.
        /// </summary>
        private void InitializeDataObject()
        {
            m_measBarVisible = m_data.SafeGet<IBooleanParameter>("MeasBarVisible");
            m_screenAnnotationVisible = m_data.SafeGet<IBooleanParameter>("ScreenAnnotState");
            m_annotation = m_data.SafeGet<IBooleanParameter>("SystemAnnotations");
            m_themes = m_data.SafeGet<IEnumParameter>("Themes");

            m_traceDisplay = m_data.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayFS);

            m_startFreq = m_data.SafeGet<IFrequencyParameter>("Start Frequency");
            m_stopFreq = m_data.SafeGet<IFrequencyParameter>("Stop Frequency");
            m_scaleType = m_data.SafeGet<IEnumParameter>(EMINameStrings.ScaleType);
            m_refLevel = m_data.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevelFS);
            m_scalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ScalePerDivisonFS);
            m_refLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_yAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_yAnnot = new AmplitudeParameter();
            // The Y annotation shares the y-axis unit and impedance objects from the dictionary.
            m_yAnnot.AmplitudeUnit = m_yAxisUnit;
            m_yAnnot.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            m_yAnnot.Key = "YAnnotation";

            m_startFreqAnnot = new FrequencyParameter();
            m_startFreqAnnot.FormatString = "{0:A4}Hz";
            m_startFreqAnnot.Accuracy = AccuracyFactory.Complex(12, 0);
            m_startFreqAnnot.Value = 0;

            m_stopFreqAnnot = new FrequencyParameter();
            m_stopFreqAnnot.FormatString = "{0:A4}Hz";
            m_stopFreqAnnot.Accuracy = AccuracyFactory.Complex(12, 0);
            m_stopFreqAnnot.Value = 0;
        }

        private void InitializeGraph()
        {
            // Empty buffers here; OnTraceUpdated resizes them once it knows the trace length.
            m_freq = new SpannedArray<double>(0);
            m_spectrum = new SpannedArray<double>(0);

            m_graph.DirtyMarker.TextColor = Color.Yellow;
            m_graph.DirtyMarker.Visible = false;
        }

        public override bool ScreenAnnotationVisible
        {
            set
            {
                base.ScreenAnnotationVisible = value;

                if (m_graph != null)
                {
                    // Turning annotation on also sets the Y margins and hides the bar texts.
                    // Turning it off only calls TurnOffScreenAnnotation and makes none of those
                    // texts visible again here.
                    if (value)
                    {
                        m_graph.TurnOnScreenAnnotation();
                        UpdateGraphYMargin();

                        //no bar in screen annotation mode
                        m_graph.RbwText.Visible = false;
                        m_graph.VbwText.Visible = false;
                        m_graph.MeasTimeText.Visible = false;
                        m_graph.StepSizeText.Visible = false;
                        m_graph.OpenBracket.Visible = false;
                        m_graph.CloseBracket.Visible = false;
                        m_graph.RefOffset.Visible = false;
                    }
                    else
                        m_graph.TurnOffScreenAnnotation();
                }
            }
        }

        /// <summary>
        /// With a 25-pixel top margin, the reference label is placed at (25 − 2) / 2, about 11, and
        /// the log/lin label at 25 * 2 / 3, about 16, so both stay inside the margin.
        /// </summary>
        private void UpdateGraphYMargin()
        {
            m_graph.Graticule.YMarginBottom = 25;
            m_graph.Graticule.YMarginTop = 25;
            m_graph.YRef.Y = (m_graph.Graticule.YMarginTop - 2) / 2;// If set beyond margin, it is hidden...
            m_graph.RefOffset.Y = 0;
            m_graph.Graticule.ScalePDivYPos = 0;
            m_graph.Graticule.LogLinYPos = m_graph.Graticule.YMarginTop * 2 / 3;// Going 2/3 up feels reasonable...
        }

        /// <summary>
        /// Runs the scale-type, Y-scale and theme handlers with null arguments, so on activation
        /// the graph shows the current parameter values without waiting for a change event.
        /// </summary>
        protected override void Activate()
        {
            OnScaleTypeValueChanged(this, null);
            OnYScaleValueChanged(this, null);

            ThemeChanged(this, null);

        }
        #endregion
        #region methods
        //Turn trace data to graph
        //Get its synchronization from the data blackboard
        public void DrawResults()
        {
            // Must run first: it refreshes m_traceLen, which the segment count and NumValidPoints
            // below depend on.
            OnTraceUpdated();

            // Center frequency is read from the measurement's own dictionary, not from m_data, and
            // sets the graph's MetersFreq.
            IFrequencyParameter pFreq = ((MeasurementBase)m_meas).DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            m_graph.MetersFreq = pFreq.Value;

            m_graph.CData[0].SegCount = m_traceLen;
            m_graph.CDraw.ShapeSize = 30;

            // Trace visibility is set for all three indices. The valid-point count is set only
            // when both buffers exist.
            for (int t = 0; t < 3; ++t)
            {
                if ((m_freq != null) && (m_spectrum != null))
                {
                    m_graph.Traces[t].NumValidPoints = m_traceLen;
                }
                m_graph.Traces[t].On = m_traceDisplay[t].Value;
            }

            // The X range and labels come last, after the trace data is in place.
            ScaleX();
        }

        private void OnTraceUpdated()
        {
            // X array
            m_traceXListParameter = m_data.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);

            if (m_traceXListParameter != null)
            {
                // The X buffer is reallocated only when it is null or its length changed, so
                // buffers are reused between sweeps.
                if (m_freq == null || m_freq.Length != m_traceXListParameter.Value.Length)
                {
                    m_freq = new SpannedArray<double>(m_traceXListParameter.Value.Length);
                }
            }


            Agilent.SA.Instrument.Shared.Utils.ListValueUtil.Copy<double, double>(m_traceXListParameter.Value, ref m_freq);


            //Y array
            for (int y = 0; y < 3; ++y)
            {
                // Each Y trace is fetched by index. A trace whose length differs from the X array
                // is skipped, and its graph trace keeps whatever it held before.
                m_resultTrace = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.FSSpectrumTraceArray)[y];

                if (m_resultTrace != null && m_resultTrace.Value.Length == m_traceXListParameter.Value.Length)
                {
                    m_traceLen = m_resultTrace.Value.Length;

                    if (m_spectrum == null || m_spectrum.Length != m_traceLen)
                    {
                        m_spectrum = new SpannedArray<double>(m_traceLen);
                    }

                    // The same m_spectrum buffer is refilled for each trace before that trace's
                    // Update call.
                    Agilent.SA.Instrument.Shared.Utils.ListValueUtil.Copy(m_resultTrace.Value, ref m_spectrum);
                    
                    m_graph.Traces[y].Update(m_freq, m_spectrum, m_traceLen, m_traceLen);
                }
            }
        }

        private void ScaleX()
        {
            m_graph.SetUpXRange(m_startFreq.Value, m_stopFreq.Value);
            m_graph.StartFreq = m_startFreq.Value;
            m_graph.StopFreq = m_stopFreq.Value;
            m_startFreqAnnot.Value = m_startFreq.Value;
            m_stopFreqAnnot.Value = m_stopFreq.Value;
            // The span sets the label precision. For example, start 1 MHz and stop 10 MHz give a
            // span of 9 MHz, and CustomFreqFormat returns four significant digits for the start
            // label.
            double dSpan = m_stopFreq.Value - m_startFreq.Value;
            m_startFreqAnnot.FormatString = CustomFreqFormat(m_startFreqAnnot.Value, dSpan);
            m_stopFreqAnnot.FormatString = CustomFreqFormat(m_stopFreqAnnot.Value, dSpan);
            m_graph.Annotation.XAxis.X1.FormatedString = m_startFreqAnnot.FormattedValue;
            // Only the stop label gets a text prefix; the start label shows the bare formatted
            // value.
            m_graph.Annotation.XAxis.X2.FormatedString = "Stop " + m_stopFreqAnnot.FormattedValue;
        }

        /// <summary>
        /// The nulled buffers are recreated by OnTraceUpdated on the next DrawResults.
        /// </summary>
        public void ReleaseResources()
        {
            m_graph.Traces.ReleaseResources();

            m_traceXListParameter = null;
            m_resultTrace = null;
            m_freq = null;
            m_spectrum = null;

            // must not release data objects because we may need them next time
            // especially fot the sweep state to determine what needs to become dirty.
        }

        public void PrepareResources()
        {

        }
        #endregion

        //subscribe to changes of some data objects which may need to update the graph
        private void SubscribeEvents()
        {
            // Reference level and scale per division share one handler. A y-axis unit change also
            // goes through that handler, by way of OnYAxisUnitValueChanged.
            EventConnectionManager.Add(m_refLevel, OnYScaleValueChanged);
            EventConnectionManager.Add(m_scalePerDiv, OnYScaleValueChanged);
            EventConnectionManager.Add(m_refLevelOffset, OnRefLevelOffsetValueChanged);
            EventConnectionManager.Add(m_yAxisUnit, OnYAxisUnitValueChanged);
            EventConnectionManager.Add(m_scaleType, OnScaleTypeValueChanged);
            EventConnectionManager.Add(m_themes, ThemeChanged);
           
        }

        /// <summary>
        /// Drops the same buffers as ReleaseResources but leaves the graph's trace resources alone.
        /// </summary>
        public void ControlInActivate()
        {
            m_traceXListParameter = null;
            m_resultTrace = null;
            m_freq = null;
            m_spectrum = null;
        }

        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            // The formatted value is captured before the update is queued, so AdjustYScale shows
            // the text that was current when the change was raised.
            m_refLevelFormattedValue = m_refLevel.FormattedValue;
            this.SafeBeginInvoke(
                delegate
                    {
                        AdjustYScale();
                    }
                );
        }

        private delegate void UpdateScalarDel();

        private void AdjustYScale()
        {
            lock (thisLock)
            {
                // The margins are applied again only when the bottom margin is nonzero, which
                // UpdateGraphYMargin sets to 25.
                if (m_graph.Graticule.YMarginBottom != 0)
                {
                    UpdateGraphYMargin();
                }

                m_graph.Coordinate.ReferenceLvl = m_refLevel.Value;
                m_graph.Coordinate.YScalePerDiv = m_scalePerDiv.Value;
                m_graph.YUnitConversion.CurrentUnit = EmiUtilities.GetYUnitType(m_yAxisUnit);
                // Assigning the y-axis unit to the reference level keeps its formatted value in
                // the displayed unit.
                m_refLevel.AmplitudeUnit = m_yAxisUnit;
                m_graph.YRef.UseExternalFormat = true;
                m_graph.YRef.FormatedString = m_refLevelFormattedValue;
                m_graph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.FULL);
            }
        }

        private void OnRefLevelOffsetValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate
                {
                    double x = m_refLevelOffset.Value;

                    m_graph.RefOffset.Value = x;
                    // A zero offset hides the offset label. A nonzero offset sets the value but
                    // does not make the label visible here.
                    if (x == 0)
                    {
                        m_graph.RefOffset.Visible = false;
                    }
                    m_graph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.FULL);
                }
                );
        }

        private void OnYAxisUnitValueChanged(object sender, EventArgs e)
        {
            OnYScaleValueChanged(this, null);
        }


        private void OnScaleTypeValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate
                {
                    // Any scale type other than Linear selects a logarithmic X axis.
                    if ((ScaleTypeEnum)m_scaleType.Value == ScaleTypeEnum.Linear)
                        m_graph.XScale = ScaleType.LIN;
                    else
                        m_graph.XScale = ScaleType.LOG;
                }
                );
        }

        public void ThemeChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate
                {
                    m_graph.SetGraphThemes((Themes)m_themes.Value);
                }
            );
        }

        /// <summary>
        /// Digits = max(2, integer digits of freq − resolution + 1), where resolution is log10(span
        /// / 200) truncated and at least 1. Example: freq 1 MHz, span 9 MHz gives 45000, resolution
        /// 4, accuracy 7, so the format is "{0:A4}Hz". Example: freq 100 MHz, span 1 kHz gives
        /// resolution 0, raised to 1, accuracy 9, so "{0:A9}Hz".
        /// </summary>
        private string CustomFreqFormat(double freq, double span)
        {
            int nResolution = (int)Math.Log10(span / 200.0);
            if (nResolution < 1)
            {
                nResolution = 1;
            }

            int nAccuracy = (int)Math.Log10(Math.Abs(freq)) + 1;
            int nSignificantDigits = Math.Max(2, nAccuracy - nResolution + 1);
            string format = "{0:A" + nSignificantDigits.ToString() + "}Hz";
            return format;
        }

        /// <summary>
        /// Returns the same instance that the public m_graph field holds.
        /// </summary>
        public FreqScanSpectrum FreqScanSpectrumGraph
        {
            get
            {
                return m_graph;
            }
        }


    }
    #endregion
}
