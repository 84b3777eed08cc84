/*
 * Keeps a single full-size SemGraph in step with the measurement's parameters and draws the SEM
 * result traces on it. The constructor builds and styles the graph, then subscribes handlers to
 * parameter change events. Activate replays every handler once, so the graph picks up the current
 * values. Each handler wraps its graph work in a delegate and passes it to
 * ControlsHelper.SafeBeginInvoke rather than changing the graph inside the event callback.
 * UpdateGraphResultControl runs directly on the caller. It plots the spectrum and up to three
 * limit traces across the current span, and pushes a limit label down a line when its trace ends
 * on the same value as another limit's.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Agilent.SA.Trace;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Keysight.BasicMeasurements;
using Agilent.SA.Measurement.Swept;
using Agilent.SA.DataModel;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Sem
{
    using ScaleType = Agilent.SA.Graph.ScaleType;
    /// <summary>
    /// Summary description for SemSpectrumGraphControl.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class SemSpectrumGraphControl : ResultControl
    {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Set only at the end of Dispose. It stops a second Dispose from running, and makes
        /// Activate, InActivate and the queued center-frequency work throw ObjectDisposedException.
        /// </summary>
        private bool _isDisposed;
        /// <summary>
        /// The only graph on this control. It is created in InitializeComponent, docked to fill the
        /// control, and also assigned as DefaultGraph.
        /// </summary>
        private SemGraph m_SpectrumWindow;

        /// <summary>
        /// Supplies MeasurementMode to SubscribeEvents, and the result trace array and point counts
        /// to UpdateGraphResultControl. It must be set before SubscribeEvents runs.
        /// </summary>
        public SemMeasurement m_semMeasurement;

        public SemGraph SpectrumWindow
        {
          get 
          {
              return m_SpectrumWindow;
          }
        }

        /// <summary>
        /// False unless a caller sets it. UpdateGraphResultControl reads it before touching trace
        /// 3, the combined limit.
        /// </summary>
        private bool _combinedLimitTraceAvailable;
        public bool CombinedLimitTraceAvailable
        {
            get { return _combinedLimitTraceAvailable; }
            set { _combinedLimitTraceAvailable = value; }
        }

        /// <summary>
        /// InitializeComponent has to run before the next lines, because it creates
        /// m_SpectrumWindow, which they configure. m_semMeasurement is assigned before
        /// SubscribeEvents because that method reads its MeasurementMode.
        /// </summary>
        public SemSpectrumGraphControl(IDataDictionary data, SemMeasurement semMeasurement)
			: base (data)
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //Set units to dbm for trace plot in each Oanalyzer mode (VSA, PNA, etc...)
            //and to match the combined limit (which comes from the PXA Xapp) plus consistent measurement results (ACP, etc...) 
            m_SpectrumWindow.Graticule.AutoYAxisUnitConversion = true; //this is necessary else it would be changed to "dBuV" in Fieldfox modes
            ((TextDisplay)m_SpectrumWindow.YRef).UseExternalFormat = true; 

            DefaultGraph = m_SpectrumWindow;
            m_semMeasurement = semMeasurement;
            SubscribeEvents();
        }

        /// <summary>
        /// Handlers are shared by related parameters. Center frequency and span both feed the
        /// start/stop range. Auto scaling, reference value and scale per division all feed the Y
        /// range. Unit and impedance both feed the amplitude unit. Each lookup that yields null is
        /// skipped, except center frequency, which is registered without a check.
        /// </summary>
        private void SubscribeEvents()
        {
            EventHandler centerFreqEventhandler = new EventHandler(OnCenterFrequencyChanged);

            // The frequency offset is watched only in the default mode. OnFrequencyOffsetChanged
            // still runs once on every Activate, and it returns early when the parameter is
            // absent.
            if (m_semMeasurement.MeasurementMode == Agilent.SA.Measurements.MeasMode.ModeDefault)
            {
                var frequencyOffset = _dataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
                if (frequencyOffset != null)
                {
                    EventConnectionManager.Add(frequencyOffset, OnFrequencyOffsetChanged);
                }
            }

            var centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>(
                InstrumentDataNames.ViewCenterFreq);
            EventConnectionManager.Add(centerFreq, centerFreqEventhandler);
            var span = _dataDictionary.SafeGet<IFrequencyParameter>(
                InstrumentDataNames.ViewSpan);
            if (span != null)
            {
                EventConnectionManager.Add(span, centerFreqEventhandler);
            }

            EventHandler yscaleEventhandler = new EventHandler(OnYscaleChanged);
            var yAuto = _dataDictionary.SafeGet<IBooleanParameter>(
                "YAutoScaling");
            if (yAuto != null)
            {
                EventConnectionManager.Add(yAuto, yscaleEventhandler);
            }
            var yRef = _dataDictionary.SafeGet<IAmplitudeParameter>(
                "YRefValue");
            if (yRef != null)
            {
                EventConnectionManager.Add(yRef, yscaleEventhandler);
            }
            // Looked up through the indexer with 'as'. An entry of another type gives null and is
            // skipped, just like one SafeGet does not find.
            var yScalePerDiv = _dataDictionary[InstrumentDataNames.YScalePerDiv] 
                as IRelativeAmplitudeParameter;
            if (yScalePerDiv != null)
            {
                EventConnectionManager.Add(yScalePerDiv, yscaleEventhandler);
            }
            var yRefOffset = _dataDictionary["ReferenceLevelOffset"]
                as IRelativeAmplitudeParameter;
            if (yRefOffset != null)
            {
                EventConnectionManager.Add(yRefOffset, OnYRefOffsetChanged);
            }
            var yAmpUnit = _dataDictionary["Y Axis Unit"]
                as IAmplitudeUnitParameter;
            if (yAmpUnit != null)
            {
                EventConnectionManager.Add(yAmpUnit, OnAmplitudeUnitChanged);
            }
            var impedance = _dataDictionary.SafeGet<IImpedanceParameter>(
                "Impedance");
            if (impedance != null)
            {
                EventConnectionManager.Add(impedance, OnAmplitudeUnitChanged);
            }
            var dirtyMarker = _dataDictionary.SafeGet<IBooleanParameter>(
                InstrumentDataNames.DirtyMarker);
            if (dirtyMarker != null)
            {
                EventConnectionManager.Add(dirtyMarker, OnDirtyMarkerFlagValueChanged);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing, so the base class is disposed only once.
            if (_isDisposed)
            {
                return;
            }

            // let's handle our own stuff first.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // call the parent function at the last
            base.Dispose(disposing);

            // Set only after base.Dispose has returned.
            _isDisposed = true;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SpectrumWindow = new SemGraph();
            this.SuspendLayout();

            //  Specify that the spectrum window can accept dropped items.
            this.m_SpectrumWindow.AllowDrop = true;
            this.m_SpectrumWindow.AnnIsLinesTopAuto = true;
            this.m_SpectrumWindow.AnnotationOn = true;
            this.m_SpectrumWindow.AnnXColor = System.Drawing.Color.White;
            this.m_SpectrumWindow.AnnXNumberType = NumberType.Agilent_SA_Graph_DrawEngine_NumberType_Decimal;
            this.m_SpectrumWindow.AnnXTitle = "";
            this.m_SpectrumWindow.AnnXVisible = false;
            this.m_SpectrumWindow.AnnXYIsForeColor = true;
            this.m_SpectrumWindow.AnnYColor = System.Drawing.Color.White;
            this.m_SpectrumWindow.AnnYNumberType = NumberType.Agilent_SA_Graph_DrawEngine_NumberType_Decimal;
            this.m_SpectrumWindow.AnnYTitle = "";
            this.m_SpectrumWindow.AnnYVisible = false;
            this.m_SpectrumWindow.BackColor = System.Drawing.Color.Black;
            this.m_SpectrumWindow.BorderStyle = BorderType.Agilent_SA_Graph_DrawEngine_BorderType_NoBorder;
            this.m_SpectrumWindow.DataAsStrings = new string[] {
        ""};
            this.m_SpectrumWindow.DataCount = 6;
            this.m_SpectrumWindow.DataXUnit = "";
            this.m_SpectrumWindow.DataYUnit = "";
            this.m_SpectrumWindow.DebugMask = 0;
            this.m_SpectrumWindow.DebugName = "";
            this.m_SpectrumWindow.Dock = DockStyle.Fill;
            this.m_SpectrumWindow.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_SpectrumWindow.DrawBarType = BarDrawType.Agilent_SA_Graph_DrawEngine_BarDrawType_None;
            this.m_SpectrumWindow.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            this.m_SpectrumWindow.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Agilent_SA_Graph_DrawEngine_GraphDrawType_Line;
            this.m_SpectrumWindow.DrawLimit = DrawLimitType.Agilent_SA_Graph_DrawEngine_DrawLimitType_No;
            this.m_SpectrumWindow.DrawLineWidth = 0f;
            this.m_SpectrumWindow.DrawPointType = PointDrawType.Agilent_SA_Graph_DrawEngine_PointDrawType_None;
            this.m_SpectrumWindow.DrawShapeSize = 180;
            this.m_SpectrumWindow.DrawShapeType = ShapeDrawType.Agilent_SA_Graph_DrawEngine_ShapeDrawType_None;
            this.m_SpectrumWindow.DrawSymColor = System.Drawing.Color.Lime;
            this.m_SpectrumWindow.DrawSymPilotShape = StateType.Agilent_SA_Graph_DrawEngine_StateType_Monograph;
            this.m_SpectrumWindow.DrawSymPilotSize = 15f;
            this.m_SpectrumWindow.DrawSymStateShape = StateType.Agilent_SA_Graph_DrawEngine_StateType_Monograph;
            this.m_SpectrumWindow.DrawSymStateSize = 15f;
            this.m_SpectrumWindow.DrawSymType = SymbolDrawType.Agilent_SA_Graph_DrawEngine_SymbolDrawType_None;
            this.m_SpectrumWindow.GraticuleOn = true;
            this.m_SpectrumWindow.GridBackColor = System.Drawing.Color.Black;
            this.m_SpectrumWindow.GridBorderColor = System.Drawing.Color.Gray;
            this.m_SpectrumWindow.GridBorderLineWidth = 2f;
            this.m_SpectrumWindow.GridBorderStyle = BorderType.Agilent_SA_Graph_DrawEngine_BorderType_NoBorder;
            this.m_SpectrumWindow.GridColor = System.Drawing.Color.Gray;
            this.m_SpectrumWindow.GridLineWidth = 1f;
            this.m_SpectrumWindow.GridText = new string[] {
        ""};
            this.m_SpectrumWindow.GridVisible = true;
            this.m_SpectrumWindow.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Agilent_SA_Graph_DrawEngine_GridDrawType_Solid;
            this.m_SpectrumWindow.GridXMaxDecades = 10;
            this.m_SpectrumWindow.GridXTicks = 10;
            this.m_SpectrumWindow.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Agilent_SA_Graph_DrawEngine_GridDrawType_Solid;
            this.m_SpectrumWindow.GridYTicks = 10;
            this.m_SpectrumWindow.IsChanged = false;
            this.m_SpectrumWindow.IsCustomerMarker = false;
            this.m_SpectrumWindow.IsRefreshOnChanged = true;
            this.m_SpectrumWindow.Location = new System.Drawing.Point(0, 0);
            this.m_SpectrumWindow.MkrColor = System.Drawing.Color.Red;
            this.m_SpectrumWindow.MkrIsOnDataPoint = true;
            this.m_SpectrumWindow.MkrsCount = 0;
            this.m_SpectrumWindow.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Agilent_SA_Graph_DrawEngine_MkrShapeType_Solid;
            this.m_SpectrumWindow.MkrsIsAnnotVisible = true;
            this.m_SpectrumWindow.MkrsIsCustom = true;
            this.m_SpectrumWindow.MkrsIsKeyEnable = true;
            this.m_SpectrumWindow.MkrsIsMouseEnable = true;
            this.m_SpectrumWindow.MkrsLineWidth = 0f;
            this.m_SpectrumWindow.MkrVisible = false;
            this.m_SpectrumWindow.Name = "m_SpectrumWindow";
            this.m_SpectrumWindow.NumHDisplayLines = 2;
            this.m_SpectrumWindow.NumPoints = 0;
            this.m_SpectrumWindow.Rbw = 0;
            this.m_SpectrumWindow.SclXCoordinate = XCoordType.Agilent_SA_Graph_DrawEngine_XCoordType_Linear;
            this.m_SpectrumWindow.SclXDataMax = 10000000;
            this.m_SpectrumWindow.SclXDataMin = 1000000;
            this.m_SpectrumWindow.SclXStyle = XAxisType.Agilent_SA_Graph_DrawEngine_XAxisType_Freq;
            this.m_SpectrumWindow.SclYCoordinate = YCoordType.Agilent_SA_Graph_DrawEngine_YCoordType_DB;
            this.m_SpectrumWindow.SclYMax = 0;
            this.m_SpectrumWindow.SclYMin = -120;
            this.m_SpectrumWindow.SclYStyle = YAxisType.Agilent_SA_Graph_DrawEngine_YAxisType_Live;
            this.m_SpectrumWindow.SelectedMarker = 1;
            this.m_SpectrumWindow.SelectedTrace = 1;
            this.m_SpectrumWindow.Size = new System.Drawing.Size(528, 488);
            this.m_SpectrumWindow.StartFreq = 0;
            this.m_SpectrumWindow.StopFreq = 0;
            this.m_SpectrumWindow.SweepTime = 0;
            this.m_SpectrumWindow.TabIndex = 0;
            this.m_SpectrumWindow.Text = "spectralWindow1";
            this.m_SpectrumWindow.Title = "";
            this.m_SpectrumWindow.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_SpectrumWindow.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_SpectrumWindow.Vbw = 0;
            this.m_SpectrumWindow.XScale = ScaleType.Agilent_SA_Graph_ScaleType_LinearHz;
            this.m_SpectrumWindow.YScale = Agilent.SA.Graph.ScaleType.Agilent_SA_Graph_ScaleType_Db;
            this.Controls.Add(this.m_SpectrumWindow);

            this.Name = "SemSpectrumGraphControl";
            this.Size = new System.Drawing.Size(528, 488);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Calls every handler with null arguments so the graph reflects the parameters as they are
        /// now, including changes made while the control was inactive. Each call only queues its
        /// work, so nothing is redrawn before this method returns.
        /// </summary>
        protected override void Activate()
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException("SemSpectrumGrahpControl");
            }
            OnCenterFrequencyChanged(this, null);
            OnFrequencyOffsetChanged(this, null);
            OnYscaleChanged(this, null);
            OnYRefOffsetChanged(this, null);
            OnAmplitudeUnitChanged(this, null);
            OnDirtyMarkerFlagValueChanged(this, null);
        }

        /// <summary>
        /// Only checks for disposal. Event subscriptions stay in place while the control is
        /// inactive.
        /// </summary>
        protected override void InActivate()
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException("SemSpectrumGrahpControl");
            }
        }

        /// <summary>
        /// Virtual, so a derived control can supply a different center frequency. Both
        /// OnCenterFrequencyChanged and UpdateGraphResultControl read it, so the axis and the trace
        /// positions stay on the same origin.
        /// </summary>
        protected virtual IFrequencyParameter CenterFrequency
        {
            get
            {
                return _dataDictionary.SafeGet<IFrequencyParameter>(
                    InstrumentDataNames.ViewCenterFreq);
            }
        }

        /// <summary>
        /// Sets the graph's start and stop as center minus and plus half the span. Example: center
        /// 1 GHz with span 20 MHz gives 990 MHz to 1.01 GHz. Span events share this handler because
        /// either value moves both edges.
        /// </summary>
        private void OnCenterFrequencyChanged(object sender, EventArgs e)
        {
            MethodInvoker func = delegate
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("SemSpectrumGrahpControl");
                }
                var centerFreq = CenterFrequency;
                var span = _dataDictionary.SafeGet<IFrequencyParameter>(
                    InstrumentDataNames.ViewSpan);
                m_SpectrumWindow.StartFreq = centerFreq.Value - span.Value / 2;
                m_SpectrumWindow.StopFreq = centerFreq.Value + span.Value / 2;
            };
            ControlsHelper.SafeBeginInvoke(this, func);
        }

        /// <summary>
        /// Copies the frequency offset into the X-axis annotation and shows the annotation only
        /// when the offset is nonzero. The graph's configuration is updated before the visibility
        /// is decided and the LCD area is redrawn.
        /// </summary>
        private void OnFrequencyOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker func = delegate
            {
                var frequencyOffset = _dataDictionary["Frequency Offset"]
                    as IFrequencyParameter;
                if (frequencyOffset == null)
                {
                    return;
                }
                m_SpectrumWindow.Annotation.XAxis.FreqOffset.Value =
                    frequencyOffset.Value;
                m_SpectrumWindow.UpdateConfig();

                // Set freq. offset visitibility
                if (m_SpectrumWindow.Annotation.XAxis.FreqOffset.Value == 0)
                {
                    m_SpectrumWindow.Annotation.XAxis.FreqOffset.Visible = false;
                }
                else
                {
                    m_SpectrumWindow.Annotation.XAxis.FreqOffset.Visible = true;
                }

                m_SpectrumWindow.RefreshDisplay(RefreshType.LCDOnly);
            };
            ControlsHelper.SafeBeginInvoke(this, func);
        }

        /// <summary>
        /// Works out the top of the Y axis from the reference level and its position, then sets the
        /// bottom ten divisions lower. Example: reference -10 dBm at 10 dB/div. Middle gives top 40
        /// and bottom -60. Bottom gives top 90 and bottom -10. Top gives top -10 and bottom -110.
        /// </summary>
        private void OnYscaleChanged(object sender, EventArgs e)
        {
            MethodInvoker func = delegate
            {
                double graticuleDiv = 10;
                var YRef = _dataDictionary.SafeGet<IAmplitudeParameter>(
                    "YRefValue");
                var ref_value = YRef.Value;
                var ytop = ref_value;
                var yscalePerDiv = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(
                    InstrumentDataNames.YScalePerDiv).Value;
                var YRefPosition = (YRefPosition)_dataDictionary.SafeGet<IEnumParameter>(
                    InstrumentDataNames.YRefPosition).Value;
                // Any position value not listed leaves ytop at the reference value, which is the
                // same result as Top.
                switch (YRefPosition)
                {
                    case YRefPosition.Middle:
                        ytop = ref_value + (yscalePerDiv * graticuleDiv / 2);
                        break;
                    case YRefPosition.Bottom:
                        ytop = ref_value + yscalePerDiv * graticuleDiv;
                        break;
                    case YRefPosition.Top:
                        ytop = ref_value;
                        break;
                }
                double ybottom = ytop - (yscalePerDiv * graticuleDiv);

                // The reference label shows the parameter's own formatted text, so its units and
                // precision follow the parameter rather than the computed range.
                m_SpectrumWindow.YRef.FormatedString = ((IParameter)YRef).FormattedValue;
                m_SpectrumWindow.SetUpYRange(ybottom, ytop);
            };
            ControlsHelper.SafeBeginInvoke(this, func);
        }

        /// <summary>
        /// Mirrors the reference level offset onto the graph and shows its annotation only when the
        /// value is nonzero. If the parameter is absent, nothing changes and nothing is redrawn.
        /// </summary>
        private void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker func = delegate
            {
                var yRefOffset = _dataDictionary["ReferenceLevelOffset"]
                    as IRelativeAmplitudeParameter;
                if (yRefOffset != null)
                {
                    var floatOffsetValue = yRefOffset.Value;
                    m_SpectrumWindow.RefOffset.Value = floatOffsetValue;

                    // Set ref. offset visitibility
                    if (floatOffsetValue != 0)
                    {
                        m_SpectrumWindow.RefOffset.Visible = true;
                    }
                    else
                    {
                        m_SpectrumWindow.RefOffset.Visible = false;
                    }
                    m_SpectrumWindow.RefreshDisplay(RefreshType.LCDOnly);
                }
            };
            ControlsHelper.SafeBeginInvoke(this, func);
        }

        /// <summary>
        /// Converts the amplitude unit parameter into the graph's Y unit type. Impedance events
        /// also land here, and the label is refreshed whether or not the unit parameter has the
        /// expected type. All of this is skipped when the dictionary has no Y Axis Unit entry.
        /// </summary>
        private void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker func = delegate
            {
                if (DataDictionary.Contains("Y Axis Unit"))
                {
                    var amplitudeUnitParam = _dataDictionary["Y Axis Unit"] 
                        as IAmplitudeUnitParameter;
                    if (amplitudeUnitParam != null)
                    {
                        m_SpectrumWindow.YUnitConversion.CurrentUnit = 
                            m_SpectrumWindow.YUnitConversion.ConvertToYUnitType(amplitudeUnitParam.Value);
                    }

                    // the reference level is an absolute unit,
                    // so change in the unit should be reflected to the unit label, too.
                    var YRef = DataDictionary.SafeGet<IAmplitudeParameter>(
                       "YRefValue");
                    m_SpectrumWindow.YRef.FormatedString = ((IParameter)YRef).FormattedValue;
                    m_SpectrumWindow.RefreshDisplay(RefreshType.LCDOnly);
                }
            };
            ControlsHelper.SafeBeginInvoke(this, func);
        }

        /// <summary>
        /// The dirty-marker annotation follows the boolean parameter. Invalidate(false) repaints
        /// the graph without invalidating its child controls.
        /// </summary>
        void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            MethodInvoker func = delegate
            {
                var param = _dataDictionary.SafeGet<IBooleanParameter>(InstrumentDataNames.DirtyMarker);
                if (param != null)
                {
                    m_SpectrumWindow.DirtyMarker.Visible = param.Value;
                    m_SpectrumWindow.Invalidate(false);
                }
            };
            ControlsHelper.SafeBeginInvoke(this, func);
        }

        /// <summary>
        /// Update the screen
        /// </summary>
        public void UpdateGraphResultControl()
        {
            // Index 0 holds the spectrum, 1 the absolute limit, 2 the relative limit and 3 the
            // combined limit. This method does not go through SafeBeginInvoke, so it touches the
            // graph on whatever thread calls it.
            SAListParameterArray<float> valArray = m_semMeasurement.DataDictionary.SafeGet<SAListParameterArray<float>>(SemMeasurement.ResultTraceArray);
            IFrequencyParameter _viewSpan = _dataDictionary.SafeGet<IFrequencyParameter>(InstrumentDataNames.ViewSpan);
            IFrequencyParameter _viewCenterFreq = CenterFrequency;

            // The point spacing is the span divided by one less than the spectrum trace's length,
            // and Xo is the start frequency. Example: span 10 MHz with 1001 points gives 10 kHz
            // per point. All four traces reuse this spacing and start.
            double X = _viewSpan.Value / (valArray[0].Value.Length - 1);
            double Xo = _viewCenterFreq.Value - (_viewSpan.Value / 2);

            //-----------------------------------
            //==========  Update SEM traces === ====

            //Trace 0
            if (valArray[0].Value.Length >= m_semMeasurement.ResultTraceHolder.ValidNumberOfPoints)
            {
                // The spectrum is drawn only when its array holds at least ValidNumberOfPoints
                // values. Otherwise trace 0 keeps whatever it last showed. Update receives the
                // start, the spacing, the values, the total point count and the valid point count.
                m_SpectrumWindow.Traces[0].On = true;
                m_SpectrumWindow.Traces[0].Label.Name = "Spectrum";
                m_SpectrumWindow.Traces[0].Label.Visible = true;
                m_SpectrumWindow.Traces[0].Update(Xo, X, valArray[0].Value, m_semMeasurement.ResultTraceHolder.NumberOfPoints , m_semMeasurement.ResultTraceHolder.ValidNumberOfPoints);
            }

            //Trace 1
            float absLimitAtEndOfTraceChunk = float.NaN;

            if (valArray[1].Value.Length >= m_semMeasurement.ResultTraceHolder.ValidNumberOfPoints)
            {
                m_SpectrumWindow.Traces[1].Label.Name = "Absolute Limit";
                m_SpectrumWindow.Traces[1].Label.Visible = true; 
                m_SpectrumWindow.Traces[1].Update(Xo, X, valArray[1].Value, m_semMeasurement.ResultTraceHolder.NumberOfPoints, m_semMeasurement.ResultTraceHolder.ValidNumberOfPoints);
                if (valArray[1].Value.Length > 0)
                {
                    // The last absolute-limit value is kept so the relative and combined labels
                    // can be compared against it. It stays NaN when this trace is skipped or
                    // empty, which turns off those comparisons.
                    absLimitAtEndOfTraceChunk = valArray[1].Value[valArray[1].Value.Length - 1];
                }
            }

            //Trace 2
            float relLimitAtEndOfTraceChunk = float.NaN;
            if (valArray[2].Value.Length >= m_semMeasurement.ResultTraceHolder.ValidNumberOfPoints)
            {
                string newLineChar = "";  //this is used to offset the traces so at their ends they do not overlap one another
                if (valArray[2].Value.Length > 0)
                {
                    relLimitAtEndOfTraceChunk = valArray[2].Value[valArray[2].Value.Length - 1];

                    if (!float.IsNaN(absLimitAtEndOfTraceChunk) && !float.IsNaN(relLimitAtEndOfTraceChunk))
                    {
                        // The comparison uses exact float equality. Example: absolute and relative
                        // limits both ending at -30 dBm give the relative label one leading
                        // newline. Ending at -30 and -30.5 gives none.
                        if (absLimitAtEndOfTraceChunk == relLimitAtEndOfTraceChunk)  //only desired when both traces display are selected (overlap), not for either isolated
                        {
                            newLineChar = "\n";
                        }
                    }
                }
                m_SpectrumWindow.Traces[2].Label.Name = newLineChar + "Relative Limit";
                m_SpectrumWindow.Traces[2].Label.Visible = true;
                m_SpectrumWindow.Traces[2].Update(Xo, X, valArray[2].Value, m_semMeasurement.ResultTraceHolder.NumberOfPoints, m_semMeasurement.ResultTraceHolder.ValidNumberOfPoints);
            }

            //Trace 3 (PXA Commonality)
            if (_combinedLimitTraceAvailable && valArray[3].Value.Length >= m_semMeasurement.ResultTraceHolder.ValidNumberOfPoints)
            {
                // The combined label is compared against both the absolute and relative end
                // values. A match with either one adds a newline. Example: if all three end at
                // -40, the label starts with two newlines.
                float combinedLimitOverallAtEndOfTraceChunk = float.NaN;
                string newLineChar = "";  //this is used to offset the traces so at their end they will not overlap one another
                if (valArray[3].Value.Length > 0)
                {
                    combinedLimitOverallAtEndOfTraceChunk = valArray[3].Value[valArray[3].Value.Length - 1];
                    if (!float.IsNaN(combinedLimitOverallAtEndOfTraceChunk))
                    {
                        if (!float.IsNaN(absLimitAtEndOfTraceChunk))
                        {
                            if (absLimitAtEndOfTraceChunk == combinedLimitOverallAtEndOfTraceChunk)  //only desired when both traces display are selected (overlap), not for either isolated
                            {
                                newLineChar = "\n";
                            }
                        }
                        if (!float.IsNaN(relLimitAtEndOfTraceChunk))
                        {
                            if (relLimitAtEndOfTraceChunk == combinedLimitOverallAtEndOfTraceChunk)  //only desired when both traces display are selected (overlap), not for either isolated
                            {
                                newLineChar += "\n";  // '+=' this enables the display of 2 (non-desired) characters if both Abs and Rel match the Combined limit
                            }
                        }
                    }
                }
               m_SpectrumWindow.Traces[3].Label.Name = newLineChar + "Combined Limit";
                m_SpectrumWindow.Traces[3].Label.Visible = true;
                m_SpectrumWindow.Traces[3].Update(Xo, X, valArray[3].Value, m_semMeasurement.ResultTraceHolder.NumberOfPoints, m_semMeasurement.ResultTraceHolder.ValidNumberOfPoints);
            }

            //-------------------------------------------------------

            // Refresh display
            m_SpectrumWindow.Refresh(RefreshType.Normal);

            // After the refresh, the selection is forced back to trace 0, the spectrum, whichever
            // trace was selected before.
            if (m_SpectrumWindow.Traces.SelectedTrace != 0)
            {
                m_SpectrumWindow.Traces.SelectedTrace = 0;
            }
        }
    }
}
