/*
 * Shows an RF spectrum on a BaseGraph: a trace of FFT bins, an optional limit trace, and power
 * bars that each cover ten bins, all read from parameters in an IDataDictionary. The constructor
 * must run in a fixed order: build the graph, fetch the parameters by key, subscribe change
 * handlers, then set the initial axes. Change handlers post work to the UI thread through
 * SafeBeginInvoke. They recompute the X range as center ± span/2, or the Y range from the
 * reference value, reference position and scale per division. UpdateResults redraws the trace and
 * bars from the latest data, and ConnectEvents and DisconnectEvents bracket each period of use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/* Begin MWA Generated Code */
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
/* End MWA Generated Code */

namespace Agilent.SA.Measurements.IbspMeasurement
{
    [DesignerCategory("")]
    public class RfSpectrumControl : BaseGraphControl
    {
        // Runtime data fields
        private IBooleanParameter m_isDirty;
        /// <summary>
        /// Only m_isDirty, m_centerFreq, m_span and the three Y-scale parameters get change
        /// handlers; the other parameters are read only when UpdateGraph or InitializeGraph runs.
        /// </summary>
        private IFrequencyParameter m_centerFreq;
        private IDoubleParameter m_startFreq;
        private IDoubleParameter m_deltaFreq;
        private IFrequencyParameter m_rbw;
        private IFrequencyParameter m_span;
        private IIntParameter m_FftPoints;
        /// <summary>
        /// Band powers hold one value per group of ten FFT bins and are drawn as bars; the limit
        /// list uses the same grouping and feeds both trace 2 and the bar limits.
        /// </summary>
        private SAListParameter<double> m_BandPower;
        private IBooleanParameter m_LimitTestState;
        private SAListParameter<float> m_LimitBandPower;
        private IAmplitudeParameter m_RefValue;
        private IRelativeAmplitudeParameter m_ScalePerDiv;
        private IEnumParameter m_RefPosition;
        private SAListParameter<float> m_SpectrumTrace;
        private IEnumParameter m_MeasMethod;

        // Common Data fields
        private IDataDictionary m_data;

        public BaseGraph Graph
        {
            get { return m_RfSpectrumGraph; }
        }

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        // Controls
        private BaseGraph m_RfSpectrumGraph;

        /// <summary>
        /// InitializeComponent must run first because it creates m_RfSpectrumGraph, which
        /// InitializeDataObjects colors and InitializeGraph configures; InitializeGraph also reads
        /// parameters that InitializeDataObjects fetches.
        /// </summary>
        public RfSpectrumControl(IDataDictionary dd)
        {
            m_data = dd;
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        /// <summary>
        /// Set up all of the connections between the image objects and the data objects
        /// </summary>
        private void InitializeDataObjects()
        {
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_startFreq = m_data.SafeGet<IDoubleParameter>("Start Freq");
            m_deltaFreq = m_data.SafeGet<IDoubleParameter>("Delta Freq");
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_span = m_data.SafeGet<IFrequencyParameter>("DisplaySpan");
            m_FftPoints = m_data.SafeGet<IIntParameter>("FftPoints");
            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition");
            m_SpectrumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            m_arrayCopy = new Common.MemoryManager.SpannedArray<float>(0);
            m_BandPower = (SAListParameter<double>)m_data.SafeGet("BandPowers");
            m_LimitBandPower = (SAListParameter<float>)m_data.SafeGet("LimitBandPowers");
            m_LimitTestState = (IBooleanParameter)m_data.SafeGet("LimitTestState");
            // Trace 2 is the limit trace that UpdateGraph switches on and off with LimitTestState.
            m_RfSpectrumGraph.Traces[2].NormalColor = Color.White;
            m_MeasMethod = (IEnumParameter)m_data.SafeGet("MeasMethod");
        }

        private void InitializeEventConnectionMgr()
        {
            EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);
            EventConnectionManager.Add(m_centerFreq, DisplayFrequencyChanged);
            EventConnectionManager.Add(m_span, SpanChanged);
            EventConnectionManager.Add(m_RefValue, RefValueChanged);
            EventConnectionManager.Add(m_ScalePerDiv, ScalePerDivChanged);
            EventConnectionManager.Add(m_RefPosition, RefPositionChanged);
        }

        /// <summary>
        /// To initialize and setup the graph
        /// </summary>
        public override void InitializeGraph()
        {
            // The stop frequency is start plus span, so start 1 GHz with span 10 MHz gives 1.01
            // GHz; X1 shows the center and X2 shows the span.
            SetYRange();

            // To turn off RefOffset info
            m_RfSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.X1.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.X2.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.Vbw.Visible = false;
            m_RfSpectrumGraph.RefOffset.Visible = false;
            m_RfSpectrumGraph.YCenter.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.SweepTime.Visible = false;
            
            // To turn on the RBW info
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Value = m_rbw.Value;

            // To set the starting freq and stop freq
            m_RfSpectrumGraph.StartFreq = m_startFreq.Value;
            m_RfSpectrumGraph.StopFreq = m_startFreq.Value + m_span.Value;
            m_RfSpectrumGraph.Annotation.XAxis.X1.Value = m_centerFreq.Value;
            m_RfSpectrumGraph.Annotation.XAxis.X2.Value = m_span.Value; 
        }

        /// <summary>
        /// To prepare to get the runtime data and connects event handling to the runtime data.
        /// </summary>
        public void ConnectEvents()
        {
            // The span, center and dirty handlers are replayed with EventArgs.Empty so the graph
            // shows the current values at once instead of waiting for the next change event.
            PrepareResources();
            SpanChanged(m_span, EventArgs.Empty);
            DisplayFrequencyChanged(m_centerFreq, EventArgs.Empty);
            DirtyMarkerChanged(m_isDirty, EventArgs.Empty);
        }

        /// <summary>
        /// To disconnect event handling to the run time data. Reconnect in ConnectEvents() method.
        /// </summary>
        public void DisconnectEvents()
        {
            ReleaseResources();
        }

        public override void UpdateResults()
        {
            // UpdateGraph loads new data into the graph and Invalidate then queues the repaint.
            UpdateGraph();
            m_RfSpectrumGraph.Invalidate();
        }

        private void UpdateGraph()
        {
            // The displayed width is bins × bin width, not m_span; for example, 1024 points at 10
            // kHz give 10.24 MHz, which is used for the X2 annotation and the X range until
            // SpanChanged or DisplayFrequencyChanged resets them from m_span.
            int numPoints = m_FftPoints.Value;
            double deltaFreq = m_deltaFreq.Value;
            double startFreq = m_startFreq.Value;

            // To Update the annotation
            double subSpanFreq = deltaFreq * numPoints;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Value = m_rbw.Value;

            int len = m_SpectrumTrace.Value.Length;
            // Points sit at bin centers, offset by half a bin: start 100 MHz with delta 10 kHz
            // puts the first point at 100.005 MHz. The trace length comes from the array itself,
            // not from FftPoints.
            m_RfSpectrumGraph.Traces[0].Update(startFreq + deltaFreq * 0.5,
                                                deltaFreq,
                                                m_SpectrumTrace.Value,
                                                len,
                                                len);

            // to refresh the graph
            m_RfSpectrumGraph.Refresh(RefreshType.VariableChanged);
            m_RfSpectrumGraph.Refresh(RefreshType.Parameter);

            m_RfSpectrumGraph.Annotation.XAxis.X2.Value = subSpanFreq;

            // To set horizontal range
            SetXRange(m_centerFreq.Value, subSpanFreq);

            // Each limit point covers ten bins, so it starts at five bins in with a step of ten
            // bins; with delta 10 kHz that is start+50 kHz, stepping 100 kHz. If the limit list is
            // null while testing is on, trace 2 keeps its previous On state.
            if (m_LimitTestState.Value)
            {
                if (m_LimitBandPower != null)
                {
                    m_RfSpectrumGraph.Traces[2].On = true;
                    m_RfSpectrumGraph.Traces[2].Update(startFreq + deltaFreq * 5d,
                        deltaFreq * 10d,
                        m_LimitBandPower.Value,
                        m_LimitBandPower.Value.Length,
                        m_LimitBandPower.Value.Length);
                }
            }
            else
            {
                m_RfSpectrumGraph.Traces[2].On = false;
            }

            // Bars also group ten bins. Integer division drops leftover bins, so 1025 points give
            // 102 bars, centered at start + 5·delta + i·10·delta.
            if (m_BandPower.Value != null)
            {
                deltaFreq = m_deltaFreq.Value * 10d;
                startFreq = m_startFreq.Value + (deltaFreq / 2d);
                numPoints = m_FftPoints.Value / 10;
                m_RfSpectrumGraph.Bars.Count = numPoints;
                double[] power = new double[numPoints];

                // Bar positions and limits are filled only when both lists hold at least numPoints
                // entries; otherwise power stays all zeros and UpdateBars receives zeros for
                // numPoints bars.
                if (m_LimitBandPower != null && m_LimitBandPower.Value.Length >= numPoints && m_BandPower.Value.Length >= numPoints)
                {
                    for (int i = 0; i < numPoints; i++)
                    {
                        power[i] = m_BandPower.Value[i];
                        m_RfSpectrumGraph.Bars[i].X = startFreq + i * deltaFreq;
                        m_RfSpectrumGraph.Bars[i].ReferenceBw = deltaFreq;
                        m_RfSpectrumGraph.Bars[i].LimitEnable = m_LimitTestState.Value;
                        m_RfSpectrumGraph.Bars[i].Value = m_BandPower.Value[i];
                        m_RfSpectrumGraph.Bars[i].BarVisible = true;
                        m_RfSpectrumGraph.Bars[i].ArrowVisible = false;
                        m_RfSpectrumGraph.Bars[i].LimitValue = m_LimitBandPower.Value[i];
                        // Alpha 128 makes the pass and fail colors half transparent, so the
                        // spectrum trace stays visible behind the bars.
                        m_RfSpectrumGraph.Bars[i].BarPassColor = Color.FromArgb(128, Color.Blue);
                        m_RfSpectrumGraph.Bars[i].BarFailColor = Color.FromArgb(128, Color.Red);
                    }
                }
                m_RfSpectrumGraph.Bars.UpdateBars(power);
            }
            else
            {
                // A null band-power list removes every bar, so stale bars from an earlier result
                // are not drawn.
                m_RfSpectrumGraph.Bars.Count = 0;
            }
        }

        private void SpanChanged(object sender, System.EventArgs e)
        {
            // The lambda reads m_span and m_centerFreq when it runs on the UI thread, not when the
            // event fires, so it always uses the latest values.
            ControlsHelper.SafeBeginInvoke(this,() =>
            {
                m_RfSpectrumGraph.Annotation.XAxis.X2.Value = m_span.Value;
                SetXRange(m_centerFreq.Value, m_span.Value);
            });

        }

        private void DisplayFrequencyChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,() =>
            {
                m_RfSpectrumGraph.Annotation.XAxis.X1.Value = m_centerFreq.Value;
                SetXRange(m_centerFreq.Value, m_span.Value);
            });
        }

        private void DirtyMarkerChanged(object sender, System.EventArgs e)
        {
            // The lambda reads m_isDirty when it runs; the Invalidate call below is made directly,
            // outside the posted work.
            ControlsHelper.SafeBeginInvoke(this,() =>
            {
                m_RfSpectrumGraph.DirtyMarker.Visible = m_isDirty.Value;
            });

            // Must always Invalidate whenever DirtyMarker is turned on/off since most of the time
            // the drawing data is are not being invalidated
            m_RfSpectrumGraph.Invalidate(false);
        }

        /// <summary>
        /// All three Y-scale handlers rebuild the whole Y range, because the top and bottom depend
        /// on the reference value, the position and the scale together.
        /// </summary>
        private void ScalePerDivChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,() =>
            {
                SetYRange();
            });
        }

        private void RefValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,() =>
            {
                SetYRange();
            });
        }

        private void RefPositionChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this,() =>
            {
                SetYRange();
            });
        }

        /// <summary>
        /// Set a range for horizontal span graph
        /// </summary>
        /// <param name="centerFreq">center frequency of the graph</param>
        /// <param name="span">frequency span shown in the graph</param>
        private void SetXRange(double centerFreq, double span)
        {
            double[] startStop = new double[2];
            // For example, center 1 GHz with span 20 MHz gives 990 MHz to 1010 MHz.
            startStop[0] = centerFreq - span / 2d;
            startStop[1] = centerFreq + span / 2d;
            m_RfSpectrumGraph.StartStopFreq = startStop;
        }

        /// <summary>
        /// Set a range for vertical span graph
        /// </summary>
        private void SetYRange()
        {
            double yRefValue, yMinValue, yMaxValue;
            double scalePerDiv = m_ScalePerDiv.Value;
            YRefPosition refPosition = (YRefPosition)m_RefPosition.Value;

            // The graph has ten divisions, and the reference level is placed at the top, middle or
            // bottom. Center puts the top five divisions above the reference; for example, ref −10
            // dBm at 10 dB/div gives 40 down to −60. Bottom puts the top ten divisions above the
            // reference. Top and any other value keep the top equal to the reference.
            switch (refPosition)
            {
                case YRefPosition.Center:
                    yRefValue = m_RefValue.Value + scalePerDiv * 5;
                    break;
                case YRefPosition.Bottom:
                    yRefValue = m_RefValue.Value + scalePerDiv * 10;
                    break;
                default:
                    yRefValue = m_RefValue.Value;
                    break;
            }

            yMaxValue = yRefValue;
            yMinValue = yRefValue - scalePerDiv * 10d;

            m_RfSpectrumGraph.SetUpYRange(yMinValue, yMaxValue);
            // YRef is set to the raw reference level, not to the computed top, so the reference
            // marker sits at the chosen position.
            m_RfSpectrumGraph.YRef.Value = m_RefValue.Value; 
        }

        /// <summary>
        /// To Release resources
        /// </summary>
        public override void ReleaseResources()
        {
            // This empties the copy buffer and the trace resources; ConnectEvents calls
            // PrepareResources before the graph is used again.
            m_arrayCopy.Resize(0);
            m_RfSpectrumGraph.Traces.ReleaseResources();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not from a finalizer,
            // and the base class then releases its own resources.
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_RfSpectrumGraph = new IbspMeasurement.BaseGraph();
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
            this.m_RfSpectrumGraph.AnnXColor = System.Drawing.Color.White;
            this.m_RfSpectrumGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AutoScale;
            this.m_RfSpectrumGraph.AnnXTitle = "";
            this.m_RfSpectrumGraph.AnnXVisible = false;
            this.m_RfSpectrumGraph.AnnXYIsForeColor = true;
            this.m_RfSpectrumGraph.AnnYColor = System.Drawing.Color.White;
            this.m_RfSpectrumGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AutoScale;
            this.m_RfSpectrumGraph.AnnYTitle = "";
            this.m_RfSpectrumGraph.AnnYVisible = false;
            this.m_RfSpectrumGraph.Attenuation = 0D;
            this.m_RfSpectrumGraph.BackColor = System.Drawing.Color.Black;
            this.m_RfSpectrumGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NoBorder;
            this.m_RfSpectrumGraph.DataAsStrings = new string[] {
        IbspResources.MeasTitle_PDPSK};
            this.m_RfSpectrumGraph.DataCount = 18;
            this.m_RfSpectrumGraph.DataXUnit = "";
            this.m_RfSpectrumGraph.DataYUnit = "";
            this.m_RfSpectrumGraph.DebugMask = 0;
            this.m_RfSpectrumGraph.DebugName = "";
            this.m_RfSpectrumGraph.DirtyFlag = true;
            this.m_RfSpectrumGraph.DirtyMarkerFont = null;
            this.m_RfSpectrumGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfSpectrumGraph.DrawAltColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Invisible;
            this.m_RfSpectrumGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Connected;
            this.m_RfSpectrumGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NoDrawLimit;
            this.m_RfSpectrumGraph.DrawLineWidth = 0F;
            this.m_RfSpectrumGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Invisible;
            this.m_RfSpectrumGraph.DrawShapeSize = 180;
            this.m_RfSpectrumGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Invisible;
            this.m_RfSpectrumGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RfSpectrumGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Standard;
            this.m_RfSpectrumGraph.DrawSymPilotSize = 15F;
            this.m_RfSpectrumGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Standard;
            this.m_RfSpectrumGraph.DrawSymStateSize = 15F;
            this.m_RfSpectrumGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Standard;
            this.m_RfSpectrumGraph.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RfSpectrumGraph.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_RfSpectrumGraph.GraticuleOn = true;
            this.m_RfSpectrumGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_RfSpectrumGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_RfSpectrumGraph.GridBorderLineWidth = 2F;
            this.m_RfSpectrumGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NoBorder;
            this.m_RfSpectrumGraph.GridColor = System.Drawing.Color.Gray;
            this.m_RfSpectrumGraph.GridLineWidth = 1F;
            this.m_RfSpectrumGraph.GridText = new string[] {
        ""};
            this.m_RfSpectrumGraph.GridVisible = true;
            this.m_RfSpectrumGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Both;
            this.m_RfSpectrumGraph.GridXMaxDecades = 10D;
            this.m_RfSpectrumGraph.GridXTicks = 10;
            this.m_RfSpectrumGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Both;
            this.m_RfSpectrumGraph.GridYTicks = 10;
            this.m_RfSpectrumGraph.IsChanged = false;
            this.m_RfSpectrumGraph.IsCustomerMarker = false;
            this.m_RfSpectrumGraph.IsKeyTranslateEnable = false;
            this.m_RfSpectrumGraph.IsRefreshOnChanged = true;
            this.m_RfSpectrumGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfSpectrumGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RfSpectrumGraph.MkrIsOnDataPoint = true;
            this.m_RfSpectrumGraph.MkrsCount = 0;
            this.m_RfSpectrumGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Dot;
            this.m_RfSpectrumGraph.MkrsIsCustom = true;
            this.m_RfSpectrumGraph.MkrVisible = false;
            this.m_RfSpectrumGraph.Name = "m_RfSpectrumGraph";
            this.m_RfSpectrumGraph.NumHDisplayLines = 2;
            this.m_RfSpectrumGraph.NumOfTraces = 18;
            this.m_RfSpectrumGraph.NumPoints = 0;
            this.m_RfSpectrumGraph.Rbw = 0D;
            this.m_RfSpectrumGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Absolute;
            this.m_RfSpectrumGraph.SclXDataMax = 10000000;
            this.m_RfSpectrumGraph.SclXDataMin = 1000000;
            this.m_RfSpectrumGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Norm;
            this.m_RfSpectrumGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Decibel;
            this.m_RfSpectrumGraph.SclYMax = 0D;
            this.m_RfSpectrumGraph.SclYMin = -120;
            this.m_RfSpectrumGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_RfSpectrumGraph.SelectedMarker = 1;
            this.m_RfSpectrumGraph.SelectedTrace = 1;
            this.m_RfSpectrumGraph.Size = new System.Drawing.Size(793, 264);
            this.m_RfSpectrumGraph.StartFreq = 0D;
            this.m_RfSpectrumGraph.StopFreq = 0D;
            this.m_RfSpectrumGraph.SweepTime = 0D;
            this.m_RfSpectrumGraph.TabIndex = 0;
            this.m_RfSpectrumGraph.Text = "spectralGraph1";
            this.m_RfSpectrumGraph.Title = "RF Spectrum";
            this.m_RfSpectrumGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfSpectrumGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfSpectrumGraph.Vbw = 0D;
            this.m_RfSpectrumGraph.XScale = Agilent.SA.Graph.ScaleType.Linear;
            this.m_RfSpectrumGraph.YScale = Agilent.SA.Graph.ScaleType.Decibel;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
            this.m_RfSpectrumGraph.YUnitConversion = unitConversion1;
            // 
            // RfSpectrumControl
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
        #endregion
    }
}
