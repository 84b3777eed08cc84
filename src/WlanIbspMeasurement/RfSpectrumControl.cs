/*
 * Shows a measured RF spectrum trace with per-band power bars and a band limit trace on a single
 * graph, reading every value from named parameters in a data dictionary. The constructor builds
 * the graph, fetches the parameters, subscribes to their change events and then syncs the axes, so
 * that order matters. Change handlers for frequency, reference level, scale and the dirty marker
 * keep axes and annotations current between results. UpdateResults redraws the trace and rebuilds
 * the bars from the latest lists. The band width comes from the selected WLAN radio standard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA;
using Agilent.SA.Graph;

using Agilent.SA.Types;
using Agilent.SA.Graph.DrawEngine;

using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Xsa.Presentation.DrawEngineBase;
using BarDrawType = Agilent.SA.Graph.DrawEngine.BarDrawType;
using BorderType = Agilent.SA.Graph.DrawEngine.BorderType;
using DrawLimitType = Agilent.SA.Graph.DrawEngine.DrawLimitType;
using GraphDrawType = Agilent.SA.Graph.DrawEngine.GraphDrawType;
using GridDrawType = Agilent.SA.Graph.DrawEngine.GridDrawType;
using MkrShapeType = Agilent.SA.Graph.DrawEngine.MkrShapeType;
using NumberType = Agilent.SA.Graph.DrawEngine.NumberType;
using Point = System.Drawing.Point;
using SystemColors = System.Drawing.SystemColors;
using PointDrawType = Agilent.SA.Graph.DrawEngine.PointDrawType;
using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
using ScaleType = Agilent.SA.Graph.ScaleType;
using ShapeDrawType = Agilent.SA.Graph.DrawEngine.ShapeDrawType;
using StateType = Agilent.SA.Graph.DrawEngine.StateType;
using SymbolDrawType = Agilent.SA.Graph.DrawEngine.SymbolDrawType;
using TabAlignment = Agilent.SA.Graph.DrawEngine.TabAlignment;
using XAxisType = Agilent.SA.Graph.DrawEngine.XAxisType;
using XCoordType = Agilent.SA.Graph.DrawEngine.XCoordType;
using XPointType = Agilent.SA.Graph.DrawEngine.XPointType;
using YAxisType = Agilent.SA.Graph.DrawEngine.YAxisType;
using YCoordType = Agilent.SA.Graph.DrawEngine.YCoordType;
using YPointType = Agilent.SA.Graph.DrawEngine.YPointType;
using Agilent.SA.Measurements.IbspMeasurement;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class RfSpectrumControl : BaseGraphControl
    {
        #region Variables

        #region Data Objects

        /// <summary>
        /// Parameters are fetched once in InitializeDataObjects and are then read on every redraw
        /// and in every change handler.
        /// </summary>
        private IBooleanParameter m_isDirty;
        private IEnumParameter m_radioStd;
        private IFrequencyParameter m_startFrequency;
        private IFrequencyParameter m_stopFrequency;
        private IFrequencyParameter m_rbw;
        /// <summary>
        /// These three lists are fetched untyped and cast, so a null result survives the cast;
        /// UpdateGraph tests them for null before drawing bars or the limit trace.
        /// </summary>
        private SAListParameter<double> m_BandPower;
        private SAListParameter<float> m_LimitBandPower;
        private SAListParameter<float> m_BandPowerLimitTest;
        private IAmplitudeParameter m_RefValue;
        private IRelativeAmplitudeParameter m_ScalePerDiv;
        private IEnumParameter m_RefPosition;
        private SAListParameter<float> m_SpectrumTrace;



        #endregion

        /// <summary>
        /// Source of every parameter this control reads, passed in by the constructor and never
        /// replaced.
        /// </summary>
        private readonly IDataDictionary m_data;

        /// <summary>
        /// Created in InitializeComponent; every other method draws on it, so it must exist before
        /// any of them runs.
        /// </summary>
        private BaseGraph m_RfSpectrumGraph;

        #endregion

        public BaseGraph Graph
        {
            get { return m_RfSpectrumGraph; }
        }
        public RfSpectrumControl(IDataDictionary dd)
        {            
            m_data = dd;

            // InitializeComponent must come first because InitializeDataObjects already sets a
            // trace color on the graph it creates, and InitializeGraph reads the parameters
            // fetched by InitializeDataObjects.
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        private void InitializeDataObjects()
        {
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_startFrequency = m_data.SafeGet<IFrequencyParameter>("StartFrequency");
            m_stopFrequency = m_data.SafeGet<IFrequencyParameter>("StopFrequency");
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition");
            m_SpectrumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");

            m_arrayCopy = new Agilent.Common.MemoryManager.SpannedArray<float>(0);

            m_BandPower = (SAListParameter<double>)m_data.SafeGet("BandPowers");
            m_LimitBandPower = (SAListParameter<float>)m_data.SafeGet("LimitBandPowers");
            m_BandPowerLimitTest = (SAListParameter<float>)m_data.SafeGet("BandPowersLimitTest");

            // Trace 2 is the one UpdateGraph fills with the limit band powers.
            m_RfSpectrumGraph.Traces[2].NormalColor = Color.White;
        }

        private void InitializeEventConnectionMgr()
        {
            // Only these six parameters raise handlers; a change to the radio standard, RBW or the
            // lists shows up at the next UpdateResults.
            EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);
            EventConnectionManager.Add(m_startFrequency, StartFreqChanged);
            EventConnectionManager.Add(m_stopFrequency, StopFreqChanged);
            EventConnectionManager.Add(m_RefValue, RefValueChanged);
            EventConnectionManager.Add(m_ScalePerDiv, ScalePerDivChanged);
            EventConnectionManager.Add(m_RefPosition, RefPositionChanged);
        }

        public override void InitializeGraph()
        {
            // The Y range is set before anything else, replacing the designer range of -120 to 0.
            SetYRange();

            m_RfSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.X1.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.X2.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.Vbw.Visible = false;
            m_RfSpectrumGraph.RefOffset.Visible = false;
            m_RfSpectrumGraph.YCenter.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.SweepTime.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Value = m_rbw.Value;

            m_RfSpectrumGraph.StartFreq = m_startFrequency.Value;
            m_RfSpectrumGraph.StopFreq = m_stopFrequency.Value;
            // X1 shows the center frequency and X2 the span; for example, 2.4e9 to 2.5e9 gives a
            // center of 2.45e9 and a span of 1e8.
            m_RfSpectrumGraph.Annotation.XAxis.X1.Value = (m_startFrequency.Value + m_stopFrequency.Value) / 2;
            m_RfSpectrumGraph.Annotation.XAxis.X2.Value = (m_stopFrequency.Value - m_startFrequency.Value);

            // The handlers are called directly with the current values so the axis and dirty
            // marker match the parameters before any change event arrives.
            StartFreqChanged(m_startFrequency, EventArgs.Empty);
            StopFreqChanged(m_stopFrequency, EventArgs.Empty);
            DirtyMarkerChanged(m_isDirty, EventArgs.Empty);


        }
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion Dispose
        /// <summary>
        /// Event hookup is left to the base class through PrepareResources; DisconnectEvents undoes
        /// it through ReleaseResources.
        /// </summary>
        public void ConnectEvents()
        {
            PrepareResources();
        }

        public void DisconnectEvents()
        {
            ReleaseResources();
        }
        #region public methods

        public override void UpdateResults()
        {
            UpdateGraph();
            // UpdateGraph sets trace and bar data; Invalidate then asks the control to repaint
            // with it.
            m_RfSpectrumGraph.Invalidate();
        }

        #endregion

        #region private methods

        private void UpdateGraph()
        {
            // Band width for bars and the limit trace: 8 MHz by default, 6 MHz for 802.11a and 7
            // MHz for 802.11g.
            double mixerTuning = 8e6;

            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE80211a)
            {
                mixerTuning = 6e6;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.IEEE80211g)
            {
                mixerTuning = 7e6;
            }

            int numberOfPoints = m_SpectrumTrace.Value.Length;
            double frequencySpan = m_stopFrequency.Value - m_startFrequency.Value;
            double frequencyStep = frequencySpan / numberOfPoints;
            double frequencyPoint = m_startFrequency.Value;
            // Whole bands only, truncated; an 80 MHz span gives 10 bands at 8 MHz and 13 at 6 MHz,
            // since 13.33 is cut to 13.
            int nBar = (int)((frequencySpan) / mixerTuning);

            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Value = m_rbw.Value;
            // Each trace point sits at the middle of its bin; 1000 points over 100 MHz give a 100
            // kHz step and a first point at start plus 50 kHz.
            m_RfSpectrumGraph.Traces[0].Update(frequencyPoint + frequencyStep * 0.5, frequencyStep, m_SpectrumTrace.Value, numberOfPoints, numberOfPoints);

            m_RfSpectrumGraph.Refresh(RefreshType.Measuring);
            m_RfSpectrumGraph.Refresh(RefreshType.Attribute);

            m_RfSpectrumGraph.Annotation.XAxis.X2.Value = frequencySpan;
            SetXRange(m_startFrequency.Value, m_stopFrequency.Value);

            #region Update Bars

            if ((m_LimitBandPower) != null)
            {
                m_RfSpectrumGraph.Traces[2].On = true;
                // The limit values are drawn as a trace with one point per band, centered in each
                // band like the bars.
                m_RfSpectrumGraph.Traces[2].Update(frequencyPoint + mixerTuning / 2, mixerTuning, m_LimitBandPower.Value, nBar, nBar);
            }

            if ((m_BandPower) != null)
            {
                // From here frequencyStep and frequencyPoint describe bands rather than trace
                // bins, so the trace values above must already be used.
                frequencyStep = mixerTuning;
                frequencyPoint += frequencyStep / 2;

                // Same truncated count as nBar, recomputed from the parameters.
                int numberOfbars = (int)((m_stopFrequency.Value - m_startFrequency.Value) / frequencyStep);
                m_RfSpectrumGraph.Bars.Count = numberOfbars;
                double[] Y_value = new double[(numberOfbars)];

                // Bars are filled only when the limit, band power and limit-test lists cover every
                // bar. Otherwise the bar count is still set and zeros go to UpdateBars, so stale or
                // empty bars may show.
                if (m_LimitBandPower != null && m_LimitBandPower.Value.Length >= numberOfbars
                    && m_BandPower.Value.Length >= numberOfbars
                    && m_BandPowerLimitTest.Value.Length >= numberOfbars)
                {
                    for (int i = 0; i < numberOfbars; i++)
                    {
                        Y_value[i] = m_BandPower.Value[i];
                        m_RfSpectrumGraph.Bars[i].X = frequencyPoint + i * frequencyStep;
                        m_RfSpectrumGraph.Bars[i].ReferenceBw = frequencyStep;
                        m_RfSpectrumGraph.Bars[i].LimitEnable = true;
                        m_RfSpectrumGraph.Bars[i].Value = m_BandPower.Value[i];
                        m_RfSpectrumGraph.Bars[i].BarVisible = true;
                        m_RfSpectrumGraph.Bars[i].ArrowVisible = false;
                        
                        // A test value of 1 sets the limit far below the bar and any other value
                        // sets it far above, so the limit-test list rather than the band power
                        // itself decides the bar's comparison.
                        if (m_BandPowerLimitTest.Value[i] == 1)
                        {
                            m_RfSpectrumGraph.Bars[i].LimitValue = -200;
                        }                            
                        else
                        {
                            m_RfSpectrumGraph.Bars[i].LimitValue = 200;
                        }
                            
                        m_RfSpectrumGraph.Bars[i].BarPassColor = Color.FromArgb(128, Color.Blue);
                        m_RfSpectrumGraph.Bars[i].BarFailColor = Color.FromArgb(128, Color.Red);
                    }
                }
                // Y_value holds the band powers when the lists were long enough and zeros
                // otherwise; it always has one entry per bar.
                m_RfSpectrumGraph.Bars.UpdateBars(Y_value);
            }
            else
                m_RfSpectrumGraph.Bars.Count = 0;
            #endregion
        }

        private void StartFreqChanged(object sender, EventArgs e)
        {
            // The axis update is posted through SafeBeginInvoke rather than run inside the
            // parameter's change event.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Both frequencies are read, so a change to either one recomputes center and span;
                // StopFreqChanged does the same.
                m_RfSpectrumGraph.Annotation.XAxis.X1.Value = (m_startFrequency.Value + m_stopFrequency.Value) / 2;
                m_RfSpectrumGraph.Annotation.XAxis.X2.Value = (m_stopFrequency.Value - m_startFrequency.Value);
                SetXRange(m_startFrequency.Value, m_stopFrequency.Value);
            });
        }

        private void StopFreqChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_RfSpectrumGraph.Annotation.XAxis.X1.Value = (m_startFrequency.Value + m_stopFrequency.Value) / 2;
                m_RfSpectrumGraph.Annotation.XAxis.X2.Value = (m_stopFrequency.Value - m_startFrequency.Value);
                SetXRange(m_startFrequency.Value, m_stopFrequency.Value);
            });
        }

        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The dirty marker is shown exactly when the DirtyMarker parameter is true.
                m_RfSpectrumGraph.DirtyMarker.Visible = m_isDirty.Value;
            });

            // The repaint is requested right after posting the visibility change, not inside the
            // posted delegate.
            m_RfSpectrumGraph.Invalidate(false);
        }

        /// <summary>
        /// Scale, reference value and reference position all feed SetYRange, so each handler just
        /// reruns it.
        /// </summary>
        private void ScalePerDivChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SetYRange();
            });
        }

        private void RefValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SetYRange();
            });
        }

        private void RefPositionChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SetYRange();
            });
        }

        private void SetXRange(double startFreq, double stopFreq)
        {
            // Start and stop are handed to the graph together as one two-element array.
            m_RfSpectrumGraph.StartStopFreq = new double[] { startFreq, stopFreq };
        }

        private void SetYRange()
        {
            double top;
            double bottom;
            double scalePerDiv = m_ScalePerDiv.Value;
            // The reference value sits at the top line by default, at the middle for Center and at
            // the bottom for Bottom, with ten divisions overall.
            switch ((YRefPosition)m_RefPosition.Value)
            {
                case YRefPosition.Center:
                    top = m_RefValue.Value + scalePerDiv * 5;
                    break;
                case YRefPosition.Bottom:
                    top = m_RefValue.Value + scalePerDiv * 10;
                    break;
                default:
                    top = m_RefValue.Value;
                    break;
            }

            // For example, a reference of -10 and 10 per division give -10 to -110 at Top, 40 to
            // -60 at Center and 90 to -10 at Bottom.
            bottom = top - scalePerDiv * 10;

            m_RfSpectrumGraph.SetUpYRange(bottom, top);
            // The reference annotation always shows the reference value, whatever its position on
            // the grid.
            m_RfSpectrumGraph.YRef.Value = m_RefValue.Value;
        }
        #endregion private methods

        public override void ReleaseResources()
        {
            // Shrinking the copy buffer to zero and releasing trace data frees memory while the
            // control is out of use.
            m_arrayCopy.Resize(0);
            m_RfSpectrumGraph.Traces.ReleaseResources();
        }
        #region Designer Initialization

        /// <summary>
        /// Builds the graph with fixed styling, a 18-trace capacity, a linear frequency axis and
        /// decibel-per-100-kHz Y units; frequency and Y range set here are replaced once
        /// InitializeGraph runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RfSpectrumGraph = new Agilent.SA.Measurements.WlanIbspMeasurement.BaseGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(793, 264);

            // 
            // m_RfSpectrumGraph
            // 
            this.m_RfSpectrumGraph.AllowDrop = true;
            this.m_RfSpectrumGraph.AnnIsLinesTopAuto = true;
            this.m_RfSpectrumGraph.AnnotationOn = true;
            this.m_RfSpectrumGraph.AnnXColor = Color.White;
            this.m_RfSpectrumGraph.AnnXNumberType = NumberType.Numeral;
            this.m_RfSpectrumGraph.AnnXTitle = "";
            this.m_RfSpectrumGraph.AnnXVisible = false;
            this.m_RfSpectrumGraph.AnnXYIsForeColor = true;
            this.m_RfSpectrumGraph.AnnYColor = Color.White;
            this.m_RfSpectrumGraph.AnnYNumberType = NumberType.Numeral;
            this.m_RfSpectrumGraph.AnnYTitle = "";
            this.m_RfSpectrumGraph.AnnYVisible = false;
            this.m_RfSpectrumGraph.Attenuation = 0;
            this.m_RfSpectrumGraph.BackColor = Color.Black;
            this.m_RfSpectrumGraph.BorderStyle = BorderType.Flat;
            this.m_RfSpectrumGraph.DataAsStrings = new string[] {
                                                                    IbspResources.MeasTitle_PDPSK};
            this.m_RfSpectrumGraph.DataCount = 18;
            this.m_RfSpectrumGraph.DataXUnit = "";
            this.m_RfSpectrumGraph.DataYUnit = "";
            this.m_RfSpectrumGraph.DebugMask = 0;
            this.m_RfSpectrumGraph.DebugName = "";
            this.m_RfSpectrumGraph.DirtyFlag = true;
            this.m_RfSpectrumGraph.DirtyMarkerFont = null;
            this.m_RfSpectrumGraph.Dock = DockStyle.Fill;
            this.m_RfSpectrumGraph.DrawAltColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawBarType = BarDrawType.Outline;
            this.m_RfSpectrumGraph.DrawColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawGraphType = GraphDrawType.Fill;
            this.m_RfSpectrumGraph.DrawLimit = DrawLimitType.Draw;
            this.m_RfSpectrumGraph.DrawLineWidth = 0F;
            this.m_RfSpectrumGraph.DrawPointType = PointDrawType.FullPoint;
            this.m_RfSpectrumGraph.DrawShapeSize = 180;
            this.m_RfSpectrumGraph.DrawShapeType = ShapeDrawType.Cross;
            this.m_RfSpectrumGraph.DrawSymColor = Color.Lime;
            this.m_RfSpectrumGraph.DrawSymPilotShape = StateType.Square;
            this.m_RfSpectrumGraph.DrawSymPilotSize = 15F;
            this.m_RfSpectrumGraph.DrawSymStateShape = StateType.Square;
            this.m_RfSpectrumGraph.DrawSymStateSize = 15F;
            this.m_RfSpectrumGraph.DrawSymType = SymbolDrawType.Character;
            this.m_RfSpectrumGraph.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RfSpectrumGraph.ForeColor = SystemColors.ControlText;
            this.m_RfSpectrumGraph.GraticuleOn = true;
            this.m_RfSpectrumGraph.GridBackColor = Color.Black;
            this.m_RfSpectrumGraph.GridBorderColor = Color.Gray;
            this.m_RfSpectrumGraph.GridBorderLineWidth = 2F;
            this.m_RfSpectrumGraph.GridBorderStyle = BorderType.Flat;
            this.m_RfSpectrumGraph.GridColor = Color.Gray;
            this.m_RfSpectrumGraph.GridLineWidth = 1F;
            this.m_RfSpectrumGraph.GridText = new string[] {
                                                               ""};
            this.m_RfSpectrumGraph.GridVisible = true;
            this.m_RfSpectrumGraph.GridXLineType = GridDrawType.Dash;
            this.m_RfSpectrumGraph.GridXMaxDecades = 10;
            this.m_RfSpectrumGraph.GridXTicks = ((short)(10));
            this.m_RfSpectrumGraph.GridYLineType = GridDrawType.Dash;
            this.m_RfSpectrumGraph.GridYTicks = ((short)(10));
            this.m_RfSpectrumGraph.IsChanged = false;
            this.m_RfSpectrumGraph.IsCustomerMarker = false;
            this.m_RfSpectrumGraph.IsKeyTranslateEnable = false;
            this.m_RfSpectrumGraph.IsRefreshOnChanged = true;
            this.m_RfSpectrumGraph.Location = new Point(0, 0);
            this.m_RfSpectrumGraph.MkrColor = Color.Red;
            this.m_RfSpectrumGraph.MkrIsOnDataPoint = true;
            this.m_RfSpectrumGraph.MkrsCount = 0;
            this.m_RfSpectrumGraph.MkrShape = MkrShapeType.Plus;
            this.m_RfSpectrumGraph.MkrsIsCustom = true;
            this.m_RfSpectrumGraph.MkrVisible = false;
            this.m_RfSpectrumGraph.Name = "m_RfSpectrumGraph";
            this.m_RfSpectrumGraph.NumHDisplayLines = 2;
            this.m_RfSpectrumGraph.NumOfTraces = 18;
            this.m_RfSpectrumGraph.NumPoints = 0;
            this.m_RfSpectrumGraph.Rbw = 0;
            this.m_RfSpectrumGraph.SclXCoordinate = XCoordType.Linear;
            this.m_RfSpectrumGraph.SclXDataMax = 1E+07;
            this.m_RfSpectrumGraph.SclXDataMin = 1000000;
            this.m_RfSpectrumGraph.SclXStyle = XAxisType.Split;
            this.m_RfSpectrumGraph.SclYCoordinate = YCoordType.Linear;
            this.m_RfSpectrumGraph.SclYMax = 0;
            this.m_RfSpectrumGraph.SclYMin = -120;
            this.m_RfSpectrumGraph.SclYStyle = YAxisType.Overlay;
            this.m_RfSpectrumGraph.SelectedMarker = 1;
            this.m_RfSpectrumGraph.SelectedTrace = 1;
            this.m_RfSpectrumGraph.Size = new System.Drawing.Size(793, 264);
            this.m_RfSpectrumGraph.StartFreq = 0;
            this.m_RfSpectrumGraph.StopFreq = 0;
            this.m_RfSpectrumGraph.SweepTime = 0;
            this.m_RfSpectrumGraph.TabIndex = 0;
            this.m_RfSpectrumGraph.Text = "spectralGraph1";
            this.m_RfSpectrumGraph.Title = "RF Spectrum";
            this.m_RfSpectrumGraph.TitleFont = new System.Drawing.Font("Arial", 14, FontStyle.Bold);
            this.m_RfSpectrumGraph.ValueFont = new System.Drawing.Font("Arial", 14, FontStyle.Bold);
            this.m_RfSpectrumGraph.Vbw = 0;
            this.m_RfSpectrumGraph.XScale = ScaleType.Frequency;
            this.m_RfSpectrumGraph.YScale = ScaleType.Magnitude;
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            unitConversion1.CurrentUnit = YUnitType.Decibel100kHz;
            this.m_RfSpectrumGraph.YUnitConversion = unitConversion1;
            // 
            // control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_RfSpectrumGraph);
            this.Name = "RfSpectrumControl";
            this.Size = new System.Drawing.Size(793, 264);
            this.Controls.SetChildIndex(this.m_RfSpectrumGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion Designer Initialization
    }
}
