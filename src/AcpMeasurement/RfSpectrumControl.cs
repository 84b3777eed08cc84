/*
 * A display control that draws a spectrum trace, an optional limit trace and one power bar per
 * group of ten frequency bins, reading every value from parameters it looks up by key in a data
 * dictionary. The constructor builds the graph, fetches the parameters, registers change handlers
 * and then applies the initial axis settings, and each step depends on the one before it. Change
 * handlers queue their graph updates onto the control's thread and recompute the X range, Y range
 * or dirty marker. UpdateResults redraws traces and bars from the current parameter values, and
 * ConnectEvents replays the X-axis and dirty-marker handlers to bring the graph in step with the
 * data.
 */
using Agilent.Common.Framework;
using Agilent.Common.Licensing;
using Agilent.Common.MemoryManager;
using Agilent.Common.UnitTestFramework;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.GraphInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LteAcp;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    using SystemColors = System.Drawing.SystemColors;
    /// <summary>
    /// Class for displaying the acp measurement.
    /// </summary>
    [DesignerCategory("")]
    public class RfSpectrumControl : BaseGraphControl
    {
        #region Members

        // templated local data objects
        private IBooleanParameter m_isDirty;
        /// <summary>
        /// Parameters looked up in the data dictionary by fixed string keys; InitializeDataObjects
        /// assigns them all before any handler or update can read them.
        /// </summary>
        private IFrequencyParameter m_centerFreq;
        private IDoubleParameter m_startFreq;
        private IDoubleParameter m_deltaFreq;
        private IFrequencyParameter m_rbw;
        private IFrequencyParameter m_span;
        private IIntParameter m_FftPoints;
        private IIntParameter m_TxRefIndex;
        /// <summary>
        /// One power value per band; UpdateGraph draws bars only when this list holds more than one
        /// entry.
        /// </summary>
        private SAListParameter<double> m_BandPower;
        private IBooleanParameter m_LimitTestState;
        /// <summary>
        /// Limit values as floats: as a trace, one point per ten bins, and as per-bar limits.
        /// </summary>
        private SAListParameter<float> m_LimitBandPower;
        
        // local data objects
        private IAmplitudeParameter m_RefValue;
        private IRelativeAmplitudeParameter m_ScalePerDiv;
        private IEnumParameter m_RefPosition;
        private SAListParameter<float> m_SpectrumTrace;
        /// <summary>
        /// Created empty in InitializeDataObjects rather than fetched from the dictionary.
        /// </summary>
        private SAListParameter<float> m_limitTrace;             
            
        /// <summary>
        /// The dictionary passed to the constructor, from which every parameter above is fetched.
        /// </summary>
        private readonly IDataDictionary m_data;
        private System.ComponentModel.IContainer components;
        private BaseGraph m_RfSpectrumGraph;
        #endregion

        #region public properties

        /// <summary>
        /// The graph for the rf spectrum display part of the control
        /// </summary>
        public BaseGraph Graph
        {
            get { return m_RfSpectrumGraph; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// constructor for this control, build all the objects and event wiring that this display requires.
        /// </summary>
        /// <param name="dd">DataDictionary for the measurement that will control this display</param>
        public RfSpectrumControl(IDataDictionary dd)
        {
            // The order matters: InitializeDataObjects colours Traces[2], so the graph must
            // already exist from InitializeComponent, and InitializeGraph reads parameters that
            // InitializeDataObjects must have fetched.
            m_data = dd;
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }
        
        private void InitializeDataObjects()
        {

            m_isDirty = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
            m_centerFreq = (IFrequencyParameter)m_data.SafeGet("DisplayCF");
            m_startFreq = m_data.SafeGet<IDoubleParameter>("Start Freq");
            m_deltaFreq = m_data.SafeGet<IDoubleParameter>("Delta Freq");
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            m_FftPoints = m_data.SafeGet<IIntParameter>("FftPoints");
            m_TxRefIndex = m_data.SafeGet<IIntParameter>("TxRefIndex");
            m_BandPower = m_data.SafeGet<SAListParameter<double>>("BandPowers");
            m_LimitBandPower = m_data.SafeGet<SAListParameter<float>>("LimitBandPowers");
            m_LimitTestState = m_data.SafeGet<IBooleanParameter>("LimitTestState");

            // Display specific data objects
            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition");
            m_SpectrumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            m_arrayCopy = new SpannedArray<float>(0);
            // Trace 2 carries the limit line that UpdateGraph turns on and off.
            m_RfSpectrumGraph.Traces[2].NormalColor = Color.White;
            m_limitTrace = new SAListParameter<float>();
        }

        /// <summary>
        /// Attach to events from proxy and wire into eventhandler
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            // Each parameter's change event is routed to the handler that refreshes the part of
            // the graph that depends on it.
            EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);
            EventConnectionManager.Add(m_centerFreq, DisplayFrequencyChanged);
            EventConnectionManager.Add(m_span, SpanChanged);
            EventConnectionManager.Add(m_RefValue, RefValueChanged);
            EventConnectionManager.Add(m_ScalePerDiv, ScalePerDivChanged);
            EventConnectionManager.Add(m_RefPosition, RefPositionChanged);
        }

        ///<summary>
        /// Initial graph settings
        /// </summary>
        public override void InitializeGraph()
        {            
            // SetYRange fixes the vertical scale; the X limits set below come from the start
            // frequency plus the span, and are later replaced by center ± span/2 whenever the span
            // or center frequency changes.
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
            m_RfSpectrumGraph.StartFreq = m_startFreq.Value;
            m_RfSpectrumGraph.StopFreq = m_startFreq.Value + m_span.Value;
            m_RfSpectrumGraph.Annotation.XAxis.X1.Value = m_centerFreq.Value;
            m_RfSpectrumGraph.Annotation.XAxis.X2.Value = m_span.Value;     
        }

        /// <summary>
        /// Adds events to the display event handler and updates the graph with the current data
        /// </summary>
        public void ConnectEvents()
        {
            // The handlers below are called directly with EventArgs.Empty so the current span,
            // center and dirty state reach the graph without waiting for a change event; each one
            // only queues its work onto the control's thread.
            PrepareResources();

            // Init graph
            SpanChanged(m_span, EventArgs.Empty);
            DisplayFrequencyChanged(m_centerFreq, EventArgs.Empty);           
            DirtyMarkerChanged(m_isDirty, EventArgs.Empty);
        }


        /// <summary>
        /// Dessociates all event wiring and any privately saved data
        /// </summary>
        public void DisconnectEvents()
        {
            ReleaseResources();
        }

        /// <summary>
        /// updates the data in the graph and display it.
        /// </summary>
        public override void UpdateResults()
        {
            // The graph content is rebuilt first, and then Invalidate requests a repaint.
            UpdateGraph();
            m_RfSpectrumGraph.Invalidate();
        }

        private void UpdateGraph()
        {
            int numFftPoints = m_FftPoints.Value;
            double returnDeltaX = m_deltaFreq.Value;
            double returnStartX = m_startFreq.Value;

            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Value = m_rbw.Value;
            int length = m_SpectrumTrace.Value.Length;
            // The first point sits half a bin above the start frequency, so points mark bin
            // centers, e.g. start 1,000,000 Hz and delta 1,000 Hz give 1,000,500, 1,001,500 and so
            // on.
            m_RfSpectrumGraph.Traces[0].Update(returnStartX + (returnDeltaX * 0.5), returnDeltaX, m_SpectrumTrace.Value, length, length);
            m_RfSpectrumGraph.Refresh(RefreshType.Trace);
            m_RfSpectrumGraph.Refresh(RefreshType.Annotation);

            // The limit trace is shown only while limit testing is on; if testing is on but the
            // limit list is null, the trace's On state stays as it was.
            if (m_LimitTestState.Value)
            {
                if (m_LimitBandPower != null)
                {
                    m_RfSpectrumGraph.Traces[2].On = true;
                    // One limit point per group of ten bins, centered on that group: start +
                    // 5·delta, stepping 10·delta, e.g. delta 1,000 Hz places points at
                    // start+5,000, start+15,000 and so on.
                    m_RfSpectrumGraph.Traces[2].Update(returnStartX + (returnDeltaX * 5), returnDeltaX * 10, m_LimitBandPower.Value, m_LimitBandPower.Value.Length, m_LimitBandPower.Value.Length);
                }
            }
            else
            {
                m_RfSpectrumGraph.Traces[2].On = false;
            }

            // With one band or none, the bar display is cleared instead.
            if (m_BandPower.Value.Length > 1)
            {
                returnDeltaX = m_deltaFreq.Value * 10;
                returnStartX = m_startFreq.Value + (returnDeltaX / 2);
                // Integer division gives one bar per ten FFT points, e.g. 1001 points give 100
                // bars; bar i is centered at start + 5·delta + i·10·delta.
                numFftPoints = m_FftPoints.Value / 10;
                m_RfSpectrumGraph.Bars.Count = numFftPoints;
                double[] barvalues = new double[numFftPoints];

                // If either list is shorter than the bar count, the loop is skipped and UpdateBars
                // gets the zero-filled array from the line above.
                if (m_LimitBandPower != null && m_LimitBandPower.Value.Length >= numFftPoints && m_BandPower.Value.Length >= numFftPoints)
                {
                    for (int i = 0; i < numFftPoints; i++)
                    {
                        barvalues[i] = m_BandPower.Value[i];

                        m_RfSpectrumGraph.Bars[i].X = returnStartX + (i * returnDeltaX);
                        m_RfSpectrumGraph.Bars[i].ReferenceBw = returnDeltaX;
                        m_RfSpectrumGraph.Bars[i].LimitEnable = m_LimitTestState.Value;
                        m_RfSpectrumGraph.Bars[i].Value = m_BandPower.Value[i];
                        m_RfSpectrumGraph.Bars[i].BarVisible = true;
                        m_RfSpectrumGraph.Bars[i].ArrowVisible = false;
                        m_RfSpectrumGraph.Bars[i].LimitValue = m_LimitBandPower.Value[i];
                    }
                }

                m_RfSpectrumGraph.Bars.UpdateBars(barvalues);
            }
            else
            {
                m_RfSpectrumGraph.Bars.Count = 0;
            }
        }

        /// <summary>
        /// A span in frequency changed indicator
        /// </summary>
        private void SpanChanged(object sender, EventArgs e)
        {
            // The update runs queued on the control's thread because the change event may be
            // raised on another thread; the X range is then rebuilt from the current center and
            // span.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_RfSpectrumGraph.Annotation.XAxis.X2.Value = m_span.Value;
                SetXRange(m_centerFreq.Value, m_span.Value);
            }));
        }

        /// <summary>
        /// A display frequency changed indicator.
        /// </summary>
        private void DisplayFrequencyChanged(object sender, EventArgs e)
        {
            // Same pattern as SpanChanged: update the center annotation, then recompute start and
            // stop around the new center.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_RfSpectrumGraph.Annotation.XAxis.X1.Value = m_centerFreq.Value;
                SetXRange(m_centerFreq.Value, m_span.Value);
            }));
        }

        /// <summary>
        /// A dirty marker has changed indicator.
        /// </summary>
        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            // Only the visibility change is queued; Invalidate is called straight away on the
            // calling thread.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => { m_RfSpectrumGraph.DirtyMarker.Visible = m_isDirty.Value; }));
            m_RfSpectrumGraph.Invalidate(false);
        }

        /// <summary>
        /// A Scale per div has changed indicator.
        /// </summary>
        private void ScalePerDivChanged(object sender, EventArgs e)
        {
            // The scale, reference value and reference position handlers all recompute the full Y
            // range through SetYRange.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(SetYRange));
        }

        /// <summary>
        /// A reference value has changed indicator.
        /// </summary>
        private void RefValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(SetYRange));
        }
        /// <summary>
        /// A reference position has changed indicator.
        /// </summary>
        private void RefPositionChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(SetYRange));
        }

        /// <summary>
        /// Sets display X range given the centerFreq and span values.
        /// </summary>
        private void SetXRange(double centerFreq, double span)
        {
            double[] startStop = new double[2];
            // The displayed range is centered on the frequency, e.g. center 2,000 MHz with span 10
            // MHz gives 1,995 to 2,005 MHz.
            startStop[0] = centerFreq - (span / 2);
            startStop[1] = centerFreq + (span / 2);

            m_RfSpectrumGraph.StartStopFreq = startStop;
        }

        /// <summary>
        /// Sets the display Y range given the Y range scale and scale/div value.
        /// </summary>
        private void SetYRange()
        {
            // The local refValue holds the scale per division, not the reference level; the graph
            // always spans ten divisions.
            double refValue = m_ScalePerDiv.Value;
            double yBottom, yTop;
            // The reference position sets where the reference level sits: with reference −20 dBm
            // and 10 dB/div, Center gives top 30 and bottom −70, Top gives −20 to −120, and Bottom
            // gives 80 to −20.
            switch ((YRefPosition)((Keysight.SA.Data.IDataObject)m_RefPosition).Value)
            {
                case YRefPosition.Center:
                    yTop = m_RefValue.Value + (refValue * 5);
                    break;
                case YRefPosition.Top:
                    yTop = m_RefValue.Value;
                    break;
                case YRefPosition.Bottom:
                    yTop = m_RefValue.Value + (refValue * 10);
                    break;
                default:
                    // Any other enum value is drawn as if the reference were at the top.
                    yTop = m_RefValue.Value; // Unknown value
                    break;
            }

            yBottom = yTop - (refValue * 10);

            m_RfSpectrumGraph.SetUpYRange(yBottom, yTop);
            m_RfSpectrumGraph.YRef.Value = m_RefValue.Value;
        }

        /// <summary>
        /// Resets the display when the measurement changes modes or is preset.
        /// </summary>
        public override void ReleaseResources()
        {
            // The buffer is shrunk to zero length and the graph traces release their resources;
            // DisconnectEvents relies on this method alone.
            m_arrayCopy.Resize(0);
            m_RfSpectrumGraph.Traces.ReleaseResources();

        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not during
            // finalization; the base class then disposes the control itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RfSpectrumGraph = new BaseGraph();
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
            this.m_RfSpectrumGraph.AnnXNumberType = NumberType.Int32;
            this.m_RfSpectrumGraph.AnnXTitle = "";
            this.m_RfSpectrumGraph.AnnXVisible = false;
            this.m_RfSpectrumGraph.AnnXYIsForeColor = true;
            this.m_RfSpectrumGraph.AnnYColor = Color.White;
            this.m_RfSpectrumGraph.AnnYNumberType = NumberType.Int32;
            this.m_RfSpectrumGraph.AnnYTitle = "";
            this.m_RfSpectrumGraph.AnnYVisible = false;
            this.m_RfSpectrumGraph.Attenuation = 0D;
            this.m_RfSpectrumGraph.BackColor = Color.Black;
            this.m_RfSpectrumGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RfSpectrumGraph.DataAsStrings = new string[] {
        BtAcprResources.MeasTitle_PDPSK};
            this.m_RfSpectrumGraph.DataCount = 18;
            this.m_RfSpectrumGraph.DataXUnit = "";
            this.m_RfSpectrumGraph.DataYUnit = "";
            this.m_RfSpectrumGraph.DebugMask = 0;
            this.m_RfSpectrumGraph.DebugName = "";
            this.m_RfSpectrumGraph.DirtyFlag = true;
            this.m_RfSpectrumGraph.DirtyMarkerFont = null;
            this.m_RfSpectrumGraph.Dock = DockStyle.Fill;
            this.m_RfSpectrumGraph.DrawAltColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Primary;
            this.m_RfSpectrumGraph.DrawColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_RfSpectrumGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NoLimitCheck;
            this.m_RfSpectrumGraph.DrawLineWidth = 0F;
            this.m_RfSpectrumGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Normal;
            this.m_RfSpectrumGraph.DrawShapeSize = 180;
            this.m_RfSpectrumGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
            this.m_RfSpectrumGraph.DrawSymColor = Color.Lime;
            this.m_RfSpectrumGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_RfSpectrumGraph.DrawSymPilotSize = 15F;
            this.m_RfSpectrumGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_RfSpectrumGraph.DrawSymStateSize = 15F;
            this.m_RfSpectrumGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Normal;
            this.m_RfSpectrumGraph.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_RfSpectrumGraph.ForeColor = SystemColors.ControlText;
            this.m_RfSpectrumGraph.GraticuleOn = true;
            this.m_RfSpectrumGraph.GridBackColor = Color.Black;
            this.m_RfSpectrumGraph.GridBorderColor = Color.Gray;
            this.m_RfSpectrumGraph.GridBorderLineWidth = 2F;
            this.m_RfSpectrumGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RfSpectrumGraph.GridColor = Color.Gray;
            this.m_RfSpectrumGraph.GridLineWidth = 1F;
            this.m_RfSpectrumGraph.GridText = new string[] {
        ""};
            this.m_RfSpectrumGraph.GridVisible = true;
            this.m_RfSpectrumGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dash;
            this.m_RfSpectrumGraph.GridXMaxDecades = 10D;
            this.m_RfSpectrumGraph.GridXTicks = ((short)(10));
            this.m_RfSpectrumGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dash;
            this.m_RfSpectrumGraph.GridYTicks = ((short)(10));
            this.m_RfSpectrumGraph.IsChanged = false;
            this.m_RfSpectrumGraph.IsCustomerMarker = false;
            this.m_RfSpectrumGraph.IsKeyTranslateEnable = false;
            this.m_RfSpectrumGraph.IsRefreshOnChanged = true;
            this.m_RfSpectrumGraph.Location = new Point(0, 0);
            this.m_RfSpectrumGraph.MkrColor = Color.Red;
            this.m_RfSpectrumGraph.MkrIsOnDataPoint = true;
            this.m_RfSpectrumGraph.MkrsCount = 0;
            this.m_RfSpectrumGraph.MkrShape = default(Agilent.SA.Graph.DrawEngine.MkrShapeType);
            this.m_RfSpectrumGraph.MkrsIsCustom = true;
            this.m_RfSpectrumGraph.MkrVisible = false;
            this.m_RfSpectrumGraph.Name = "m_RfSpectrumGraph";
            this.m_RfSpectrumGraph.NumHDisplayLines = 2;
            this.m_RfSpectrumGraph.NumOfTraces = 18;
            this.m_RfSpectrumGraph.NumPoints = 0;
            this.m_RfSpectrumGraph.Rbw = 0D;
            this.m_RfSpectrumGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_RfSpectrumGraph.SclXDataMax = 10000000D;
            this.m_RfSpectrumGraph.SclXDataMin = 1000000D;
            this.m_RfSpectrumGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.General;
            this.m_RfSpectrumGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_RfSpectrumGraph.SclYMax = 0D;
            this.m_RfSpectrumGraph.SclYMin = -120D;
            this.m_RfSpectrumGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Decibel;
            this.m_RfSpectrumGraph.SelectedMarker = 1;
            this.m_RfSpectrumGraph.SelectedTrace = 1;
            this.m_RfSpectrumGraph.Size = new System.Drawing.Size(793, 264);
            this.m_RfSpectrumGraph.StartFreq = 0D;
            this.m_RfSpectrumGraph.StopFreq = 0D;
            this.m_RfSpectrumGraph.SweepTime = 0D;
            this.m_RfSpectrumGraph.TabIndex = 0;
            this.m_RfSpectrumGraph.Text = "spectralGraph1";
            this.m_RfSpectrumGraph.Title = "RF Spectrum";
            this.m_RfSpectrumGraph.TitleFont = new Font("Arial", 14F, FontStyle.Bold);
            this.m_RfSpectrumGraph.ValueFont = new Font("Arial", 14F, FontStyle.Bold);
            this.m_RfSpectrumGraph.Vbw = 0D;
            this.m_RfSpectrumGraph.XScale = Agilent.SA.Graph.ScaleType.Log;
            this.m_RfSpectrumGraph.YScale = Agilent.SA.Graph.ScaleType.Linear;
            var conversion = new Agilent.SA.Graph.UnitConversion();
            conversion.CurrentUnit = YUnitType.Dbm;
            this.m_RfSpectrumGraph.YUnitConversion = conversion;
            // 
            // RfSpectrumControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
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
