/*
 * Shows one amplitude-versus-frequency trace on an IqErrorVsSymbolGraph, fed from the parent
 * measurement's data dictionary. ControlActivate subscribes to the DirtyMarker and X/Y scale
 * parameters, and ControlInactivate removes those subscriptions. DrawResults copies 1024 points
 * from "ResAmpVsFreqV" into m_traceVec, shows or hides the trace by "EqualizerFlag", then runs X
 * and Y scaling. Change handlers queue rescaling on the UI thread via
 * ControlsHelper.SafeBeginInvoke. Auto scaling writes reference and division values back with the
 * matching handlers detached, so those writes do not retrigger it. When m_traceVec is null, auto
 * scaling returns early.
 */
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    using XRefPosition = Agilent.SA.Vsa.XRefPosition;
    [DesignerCategory("")]
    public class AmpVsFreqResultControl : ResultControl
    {
        public delegate void AdjustScale();

        private System.ComponentModel.IContainer components;

        IMeasurement m_ParentMeas;
        IDataDictionary m_data;

        Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_GraphDrawType = new Agilent.SA.Graph.DrawEngine.GraphDrawType[] { Agilent.SA.Graph.DrawEngine.GraphDrawType.DrawLine, Agilent.SA.Graph.DrawEngine.GraphDrawType.DrawLine };
        Agilent.SA.Graph.DrawEngine.SymbolDrawType[] m_SymbolDrawType = new Agilent.SA.Graph.DrawEngine.SymbolDrawType[] { Agilent.SA.Graph.DrawEngine.SymbolDrawType.draw_Square, Agilent.SA.Graph.DrawEngine.SymbolDrawType.draw_Circle };
        float[] m_LineWidth = new float[] { 1.0f, 1.5f };
        /// <summary>
        /// Local copy of the latest trace. It starts as a zero-length array, is resized to 1024 on
        /// the first long enough result, and is set to null by ControlInactivate and
        /// ReleaseResources.
        /// </summary>
        SpannedArray<float> m_traceVec;

        /// <summary>
        /// These are kept as fields so that every += and -= on a parameter uses the same delegate
        /// instance for a given handler.
        /// </summary>
        EventHandler m_XScale_ChangedHandler;
        EventHandler m_YScale_ChangedHandler;
        EventHandler m_XAutoScale_ChangedHandler;
        EventHandler m_YAutoScale_ChangedHandler;
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_AmpVsFreqGraph;
        private EventHandler m_dirtyMarkerHandler;
        protected IBooleanParameter m_GraticuleOn;
        /// <summary>
        /// Counts active scale-parameter subscriptions. It is only ever 0 or 1, so repeated
        /// activations do not subscribe the handlers twice.
        /// </summary>
        private int m_eventCount;

        public AmpVsFreqResultControl(IMeasurement parent)
        {
            // Must run first, because it creates m_AmpVsFreqGraph, which every later line here
            // configures.
            InitializeComponent();
            m_ParentMeas = parent;
            m_data = m_ParentMeas.DataDictionary;

            m_AmpVsFreqGraph.XAxisTitle.Text = "Frequency";
            m_AmpVsFreqGraph.XAxisTitle.Font = new Font("Arial", 10, FontStyle.Bold);
            m_AmpVsFreqGraph.XAxisTitle.Width = 120;

            // These settings override the designer values. The designer sets 18 traces; only trace
            // 0 is used from here on.
            m_AmpVsFreqGraph.YMin = 0.0;
            m_AmpVsFreqGraph.YRange = 5.0;
            m_AmpVsFreqGraph.NumOfTraces = 1;

            m_AmpVsFreqGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            (m_AmpVsFreqGraph.YRef as TextDisplay).FormatedString = "{0:F3}dB";
            m_AmpVsFreqGraph.Title = "Amptd";

            // Gives every Y side annotation three decimals, matching the F3 format of the Y Ref
            // readout.
            for (int i = 0; i < m_AmpVsFreqGraph.Graticule.YDivision; i++)
            {
                m_AmpVsFreqGraph.Graticule.YSideAnnotation[i].FormatType = "F3";
            }

            m_traceVec = new SpannedArray<float>(0);
            // The handlers are only created here. They are attached in ControlActivate and removed
            // in ControlInactivate.
            m_XScale_ChangedHandler = XScale_Changed;
            m_YScale_ChangedHandler = YScale_Changed;
            m_XAutoScale_ChangedHandler = XAutoScale_Changed;
            m_YAutoScale_ChangedHandler = YAutoScale_Changed;
            m_dirtyMarkerHandler = dirtyMarker_ValueChanged;
            InitializeParameters();
            this.DefaultGraph = m_AmpVsFreqGraph;
        }

        private void InitializeParameters()
        {
        }

        public IqErrorVsSymbolGraph AmpVsFreqGraph
        {
            get
            {
                return m_AmpVsFreqGraph;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_AmpVsFreqGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsFreqGraph
            // 
            this.m_AmpVsFreqGraph.AllowDrop = true;
            this.m_AmpVsFreqGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsFreqGraph.AnnotationOn = true;
            this.m_AmpVsFreqGraph.AnnXColor = System.Drawing.Color.White;
            this.m_AmpVsFreqGraph.AnnXNumberType = NumberType.NumberType_Numeric;
            this.m_AmpVsFreqGraph.AnnXTitle = "";
            this.m_AmpVsFreqGraph.AnnXVisible = false;
            this.m_AmpVsFreqGraph.AnnXYIsForeColor = true;
            this.m_AmpVsFreqGraph.AnnYColor = System.Drawing.Color.White;
            this.m_AmpVsFreqGraph.AnnYNumberType = NumberType.NumberType_Numeric;
            this.m_AmpVsFreqGraph.AnnYTitle = "";
            this.m_AmpVsFreqGraph.AnnYVisible = false;
            this.m_AmpVsFreqGraph.BackColor = System.Drawing.Color.Black;
            this.m_AmpVsFreqGraph.BorderStyle = BorderType.BorderType_RECT;
            this.m_AmpVsFreqGraph.DataAsStrings = new string[] {
        ""};
            this.m_AmpVsFreqGraph.DataCount = 18;
            this.m_AmpVsFreqGraph.DataXUnit = "";
            this.m_AmpVsFreqGraph.DataYUnit = "";
            this.m_AmpVsFreqGraph.DebugMask = 0;
            this.m_AmpVsFreqGraph.DebugName = "";
            this.m_AmpVsFreqGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_AmpVsFreqGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_AmpVsFreqGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_AmpVsFreqGraph.DrawBarType = BarDrawType.BarType_Normal;
            this.m_AmpVsFreqGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_AmpVsFreqGraph.DrawGraphType = GraphDrawType.DrawLine;
            this.m_AmpVsFreqGraph.DrawLimit = DrawLimitType.DrawLimit_Failed;
            this.m_AmpVsFreqGraph.DrawLineWidth = 0F;
            this.m_AmpVsFreqGraph.DrawPointType = PointDrawType.PointType_Dot;
            this.m_AmpVsFreqGraph.DrawShapeSize = 180;
            this.m_AmpVsFreqGraph.DrawShapeType = ShapeDrawType.ShapeType_CrossHair;
            this.m_AmpVsFreqGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_AmpVsFreqGraph.DrawSymPilotShape = StateType.StateType_Circle;
            this.m_AmpVsFreqGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsFreqGraph.DrawSymStateShape = StateType.StateType_Circle;
            this.m_AmpVsFreqGraph.DrawSymStateSize = 15F;
            this.m_AmpVsFreqGraph.DrawSymType = SymbolDrawType.draw_Diamond;
            this.m_AmpVsFreqGraph.GraticuleOn = true;
            this.m_AmpVsFreqGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_AmpVsFreqGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_AmpVsFreqGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsFreqGraph.GridBorderStyle = BorderType.BorderType_RECT;
            this.m_AmpVsFreqGraph.GridColor = System.Drawing.Color.Gray;
            this.m_AmpVsFreqGraph.GridLineWidth = 1F;
            this.m_AmpVsFreqGraph.GridText = new string[] {
        ""};
            this.m_AmpVsFreqGraph.GridVisible = true;
            this.m_AmpVsFreqGraph.GridXLineType = GridDrawType.GridType_Auto;
            this.m_AmpVsFreqGraph.GridXMaxDecades = 10D;
            this.m_AmpVsFreqGraph.GridXTicks = ((short)(10));
            this.m_AmpVsFreqGraph.GridYLineType = GridDrawType.GridType_Auto;
            this.m_AmpVsFreqGraph.GridYTicks = ((short)(10));
            this.m_AmpVsFreqGraph.IsChanged = false;
            this.m_AmpVsFreqGraph.IsCustomerMarker = false;
            this.m_AmpVsFreqGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsFreqGraph.IsRefreshOnChanged = true;
            this.m_AmpVsFreqGraph.Location = new System.Drawing.Point(0, 0);
            this.m_AmpVsFreqGraph.MkrColor = System.Drawing.Color.Red;
            this.m_AmpVsFreqGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsFreqGraph.MkrsCount = 0;
            this.m_AmpVsFreqGraph.MkrShape = MkrShapeType.MkrType_RightLeftArrow;
            this.m_AmpVsFreqGraph.MkrsIsCustom = true;
            this.m_AmpVsFreqGraph.MkrVisible = false;
            this.m_AmpVsFreqGraph.Name = "m_AmpVsFreqGraph";
            this.m_AmpVsFreqGraph.NumHDisplayLines = 2;
            this.m_AmpVsFreqGraph.NumOfTraces = 18;
            this.m_AmpVsFreqGraph.SclXCoordinate = XCoordType.XType_FIXED;
            this.m_AmpVsFreqGraph.SclXDataMax = 10000000D;
            this.m_AmpVsFreqGraph.SclXDataMin = 1000000D;
            this.m_AmpVsFreqGraph.SclXStyle = XAxisType.XAxisStyle_LINEAR;
            this.m_AmpVsFreqGraph.SclYCoordinate = YCoordType.YType_FIXED;
            this.m_AmpVsFreqGraph.SclYMax = 0D;
            this.m_AmpVsFreqGraph.SclYMin = -120D;
            this.m_AmpVsFreqGraph.SclYStyle = YAxisType.YAxisStyle_LINEAR;
            this.m_AmpVsFreqGraph.SelectedMarker = 1;
            this.m_AmpVsFreqGraph.SelectedTrace = 1;
            this.m_AmpVsFreqGraph.Size = new System.Drawing.Size(376, 256);
            this.m_AmpVsFreqGraph.TabIndex = 2;
            this.m_AmpVsFreqGraph.Title = "";
            this.m_AmpVsFreqGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_AmpVsFreqGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_AmpVsFreqGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.YUnit_Amplitude;
            this.m_AmpVsFreqGraph.YUnitConversion = unitConversion1;
            // 
            // AmpVsFreqResultControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_AmpVsFreqGraph);
            this.Name = "AmpVsFreqControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_AmpVsFreqGraph, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Do any required clean-up here.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Drops the local trace copy and frees the graph's trace storage. Until DrawResults loads
        /// data again, auto scaling returns early because m_traceVec is null.
        /// </summary>
        public void ReleaseResources()
		{
            m_traceVec = null;
            m_AmpVsFreqGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Called when the control becomes active. The DirtyMarker handler is attached on every
        /// call; the scale handlers are attached only while m_eventCount is 0.
        /// </summary>
        public void ControlActivate()
        {
            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Called directly once so that the marker's visibility matches the current parameter
            // value without waiting for a change event.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // After this branch runs, m_eventCount is 1, so a second activation without an
            // inactivation in between adds no duplicate scale handlers.
            if (m_eventCount == 0)
            {
                m_eventCount++;
                var xRef = m_data.SafeGet<IDoubleParameter>("XScaleRefAmpVsFreq");
                var xDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsFreq");
                var xRefP = m_data.SafeGet<IEnumParameter>("XScaleRefPosAmpVsFreq");
                var xAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoAmpVsFreq");
                xRef.AfterValueChanged += m_XScale_ChangedHandler;
                xDiv.AfterValueChanged += m_XScale_ChangedHandler;
                xRefP.AfterValueChanged += m_XScale_ChangedHandler;
                xAuto.AfterValueChanged += m_XAutoScale_ChangedHandler;

                var yRef = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleRefAmpVsFreq");
                var yDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivAmpVsFreq");
                var yRefP = m_data.SafeGet<IEnumParameter>("YScaleRefPosAmpVsFreq");
                var yAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoAmpVsFreq");
                yRef.AfterValueChanged += m_YScale_ChangedHandler;
                yDiv.AfterValueChanged += m_YScale_ChangedHandler;
                yRefP.AfterValueChanged += m_YScale_ChangedHandler;
                yAuto.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Undoes ControlActivate. Clearing m_traceVec here makes the next OnTraceUpdated allocate
        /// a fresh 1024-point buffer.
        /// </summary>
        public void ControlInactivate()
        {
            var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            m_traceVec = null;

            // Detaches the scale handlers only if ControlActivate attached them, and returns the
            // counter to 0.
            if (m_eventCount != 0)
            {
                m_eventCount--;
                var xRef = m_data.SafeGet<IDoubleParameter>("XScaleRefAmpVsFreq");
                var xDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsFreq");
                var xRefP = m_data.SafeGet<IEnumParameter>("XScaleRefPosAmpVsFreq");
                var xAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoAmpVsFreq");
                xRef.AfterValueChanged -= m_XScale_ChangedHandler;
                xDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                xRefP.AfterValueChanged -= m_XScale_ChangedHandler;
                xAuto.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                var yRef = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleRefAmpVsFreq");
                var yDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivAmpVsFreq");
                var yRefP = m_data.SafeGet<IEnumParameter>("YScaleRefPosAmpVsFreq");
                var yAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoAmpVsFreq");
                yRef.AfterValueChanged -= m_YScale_ChangedHandler;
                yDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                yRefP.AfterValueChanged -= m_YScale_ChangedHandler;
                yAuto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Loads the data first, so that ScaleX and ScaleY below work on the fresh trace.
        /// </summary>
        public void DrawResults()
        {
            OnTraceUpdated();
            // Syncs the graph's point counts to the buffer length. If no new data loaded, the
            // previous length stays, which is 0 for the constructor's empty buffer.
            if (m_traceVec != null)
            {
                m_AmpVsFreqGraph.Traces[0].NumValidPoints = m_traceVec.Length;
                m_AmpVsFreqGraph.CData[0].SegCount = m_traceVec.Length;
            }

			// The trace is drawn only while "EqualizerFlag" is true; otherwise it stays hidden,
			// but scaling still runs.
			if (m_data.SafeGet<IBooleanParameter>("EqualizerFlag").Value)
			{
				m_AmpVsFreqGraph.Traces[0].On = true;
			}
			else
			{
				m_AmpVsFreqGraph.Traces[0].On = false;
			}

            ScaleX();
            ScaleY();

         }
        /// <summary>
        /// Gets trace data from the data dictionary and copies it into the trace.
        /// </summary>
        private void OnTraceUpdated()
        {
            // The trace length is fixed at 1024 points. Results shorter than that are ignored, and
            // longer ones are cut to their first 1024 values.
            SAListParameter<float> traceData = null;
            const int length = 1024;
            // Checked first so that a missing "ResAmpVsFreqV" entry leaves traceData null and the
            // whole update is skipped.
            if (m_data.Contains("ResAmpVsFreqV"))
            {
                traceData = m_data.SafeGet<SAListParameter<float>>("ResAmpVsFreqV");
            }

            // When the result is too short, the previous buffer and graph trace are kept
            // unchanged.
            if (traceData != null && traceData.Value.Length >= length)
            {
                // The existing buffer is reused while it is already 1024 long; it is only
                // allocated after it was cleared or held another length.
                if (m_traceVec == null || m_traceVec.Length != length)
                    m_traceVec = new SpannedArray<float>(length);

                for (int i = 0; i < length; i++)
                {
                    m_traceVec[i] = traceData.Value[i];
                }

                int startPoint = 0;
                // Pushes the 1024 copied points into graph trace 0, starting at point 0.
                m_AmpVsFreqGraph.Traces[0].Update(startPoint, 1, m_traceVec, length, length);
            }
        }



        /// <summary>
        /// Runs when the X reference, division or reference position changes, and queues
        /// AdjustXScale on the UI thread.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            var xAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoAmpVsFreq");

            // changing ref or div always turns auto off
            if (sender.ToString().Contains("Hz") && xAuto.Value)
            {
                // Auto is cleared only when the sender's string form contains "Hz". The auto
                // handler is detached around the write so that clearing auto does not also queue
                // ScaleX.
                xAuto.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                xAuto.Value = false;
                xAuto.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            ControlsHelper.SafeBeginInvoke(this, () => AdjustXScale());
        }

        /// <summary>
        /// Handles an auto-scale toggle. ScaleX picks the auto or the manual path from the new
        /// value.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () => ScaleX());
        }

        /// <summary>
        /// Mirrors XScale_Changed for Y. Only a sender whose string form contains "dB" clears auto;
        /// then AdjustYScale is queued on the UI thread.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            var yAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoAmpVsFreq");

            if (sender.ToString().Contains("dB") && yAuto.Value)
            {
                // changing ref or div always turns auto off
                yAuto.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                yAuto.Value = false;
                yAuto.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

            ControlsHelper.SafeBeginInvoke(this, () => AdjustYScale());
        }


        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () => ScaleY());
        }

        /// <summary>
        /// In auto mode, derives the division and reference from the symbol rate and centre
        /// frequency. For example, with a centre of 100 MHz, a rate of 5 MHz and refPos 0: division
        /// 0.5 MHz, reference 97.5 MHz.
        /// </summary>
        private void ScaleX()
        {
            var xAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoAmpVsFreq");

            var centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            var symRate = m_data.SafeGet<IFrequencyParameter>("Symbol Rate");

            if (xAuto.Value)
            {
                // Auto X scaling needs loaded trace data; with none it returns before refreshing.
                if (m_traceVec == null)
                    return;

                var xRef = m_data.SafeGet<IFrequencyParameter>("XScaleRefAmpVsFreq");
                var xDiv = m_data.SafeGet<IFrequencyParameter>("XScaleDivAmpVsFreq");
                var xRefP = m_data.SafeGet<IEnumParameter>("XScaleRefPosAmpVsFreq");
                // Detached so that the two writes below do not fire XScale_Changed and queue an
                // extra AdjustXScale.
                xRef.AfterValueChanged -= m_XScale_ChangedHandler;
                xDiv.AfterValueChanged -= m_XScale_ChangedHandler;

                var refPos = (int)xRefP.Value;
                xDiv.Value = symRate.Value/10;
                xRef.Value = centerFreq.Value - symRate.Value / 2.0 + xDiv.Value * refPos;

                xRef.AfterValueChanged += m_XScale_ChangedHandler;
                xDiv.AfterValueChanged += m_XScale_ChangedHandler;


                const int length = 1024;
                var total = length - 1;
                int point1 = 0;
                int point2 = total;

                // Shows all 1024 points (indices 0 to 1023). The edge labels are set to centre ±
                // half the symbol rate.
                m_AmpVsFreqGraph.SetUpXRange(point1, point2);
                m_AmpVsFreqGraph.XLeftText.Value = centerFreq.Value - symRate.Value / 2.0;
                m_AmpVsFreqGraph.XRightText.Value = centerFreq.Value + symRate.Value / 2.0;
            }
            else
            {
                AdjustXScale();
            }

            m_AmpVsFreqGraph.Refresh(RefreshType.RefreshAll);
            m_AmpVsFreqGraph.Refresh(RefreshType.RefreshData);
        }

        /// <summary>
        /// Converts the frequency reference and division into trace-point units, with the symbol
        /// rate spread over 1023 intervals. For example, a 5 MHz rate gives about 4887.6 Hz per
        /// point, so a 0.5 MHz division is about 102.3 points.
        /// </summary>
        private void AdjustXScale()
        {
            var xRef = m_data.SafeGet<IFrequencyParameter>("XScaleRefAmpVsFreq");
            var xDiv = m_data.SafeGet<IFrequencyParameter>("XScaleDivAmpVsFreq");
            var xRefP = m_data.SafeGet<IEnumParameter>("XScaleRefPosAmpVsFreq");

            var centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            var symRate = m_data.SafeGet<IFrequencyParameter>("Symbol Rate");
            double span = symRate.Value;
            const int length = 1024;
            var total = length - 1;
            double resolution = span / (total);

            // Measured from the left edge, centre minus half the span. A reference at that edge
            // gives 0 points.
            var refPoints = (xRef.Value - (centerFreq.Value - span / 2)) / resolution;
            var divPoints = xDiv.Value / resolution;

            GraphScale.AdjustXScale(m_AmpVsFreqGraph, refPoints, divPoints, (XRefPosition)xRefP.Value);
 
            double start;
            double end;

            // The edge labels cover ten divisions. LOWEST puts the reference at the left edge,
            // HIGHEST at the right edge, and CENTER in the middle; other values fall back to the
            // LOWEST layout. Example: reference 100 MHz, division 0.5 MHz, CENTER gives 97.5 to
            // 102.5 MHz.
            switch ((XRefPosition)xRefP.Value)
            {
                case XRefPosition.LOWEST:
                    start = xRef.Value;
                    end = xRef.Value + (xDiv.Value* 10);
                    break;
                case XRefPosition.CENTER:
                    start = xRef.Value - (xDiv.Value * 5);
                    end = xRef.Value + (xDiv.Value*5);
                    break;
                case XRefPosition.HIGHEST:
                    start = xRef.Value - (xDiv.Value * 10);
                    end = xRef.Value ;
                    break;
                default:
                    start = xRef.Value;
                    end = xRef.Value + (xDiv.Value * 10);
                    break;
            }
            m_AmpVsFreqGraph.XLeftText.Value = start;
            m_AmpVsFreqGraph.XRightText.Value = end;


            m_AmpVsFreqGraph.Refresh(RefreshType.RefreshAll);
            m_AmpVsFreqGraph.Refresh(RefreshType.RefreshData);
        }

        /// <summary>
        /// The fixed coordinates and scale factor are set before either branch, so they apply even
        /// when auto scaling returns early.
        /// </summary>
        private void ScaleY()
        {
            var yAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoAmpVsFreq");

            m_AmpVsFreqGraph.CScale.YCoordinate = YCoordType.YType_FIXED;
            m_AmpVsFreqGraph.CScale.YScaleFactor = 1.0f;
            if (yAuto.Value)
            {
                var yRef = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleRefAmpVsFreq");
                var yDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivAmpVsFreq");
                var yRefP = m_data.SafeGet<IEnumParameter>("YScaleRefPosAmpVsFreq");

                if (m_traceVec == null)
                    return;
                var refPos = (int)yRefP.Value;
                // Starts from the range implied by the current settings: the top is refPos
                // divisions above the reference, and the bottom is the remaining divisions below
                // it. CalcYMaxMin then adjusts max and min using the trace.
                double max = yRef.Value + yDiv.Value * refPos;
                double min = yRef.Value - yDiv.Value * (10 - refPos);

                GraphScale.CalcYMaxMin(m_traceVec, ref max, ref min, 3);

                // Detached so that writing the new division and reference does not queue
                // AdjustYScale through YScale_Changed.
                yRef.AfterValueChanged -= m_YScale_ChangedHandler;
                yDiv.AfterValueChanged -= m_YScale_ChangedHandler;

                // Spreads the range over ten divisions. For example, max 2 and min -3 give a
                // division of 0.5; with refPos 0 the reference becomes 2.
                yDiv.Value = (max - min) / 10.0;
                yRef.Value = max - yDiv.Value * refPos;

                yRef.AfterValueChanged += m_YScale_ChangedHandler;
                yDiv.AfterValueChanged += m_YScale_ChangedHandler;

                m_AmpVsFreqGraph.SetUpYRange(min, max);
                UpdateYrefAnnot();

                m_AmpVsFreqGraph.Refresh(RefreshType.RefreshAll);
                m_AmpVsFreqGraph.Refresh(RefreshType.RefreshData);
                return;
            }

            // The manual path uses a linear axis and applies the stored reference and division.
            m_AmpVsFreqGraph.CScale.YStyle = YAxisType.YAxisStyle_LINEAR;
            AdjustYScale();
        }

        /// <summary>
        /// Shared by the manual branch of ScaleY and by YScale_Changed. It hands the stored
        /// reference, division and position to GraphScale, then updates the readout and redraws.
        /// </summary>
        private void AdjustYScale()
        {
            var yRef = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleRefAmpVsFreq");
            var yDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivAmpVsFreq");
            var yRefP = m_data.SafeGet<IEnumParameter>("YScaleRefPosAmpVsFreq");

            m_AmpVsFreqGraph.CScale.YCoordinate = YCoordType.YType_FIXED;
            m_AmpVsFreqGraph.CScale.YScaleFactor = 1.0;
            GraphScale.AdjustYScale(m_AmpVsFreqGraph, yRef.Value, yDiv.Value, (YRefPosition)yRefP.Value);
            UpdateYrefAnnot();

            m_AmpVsFreqGraph.Refresh(RefreshType.RefreshAll);
            m_AmpVsFreqGraph.Refresh(RefreshType.RefreshData);
        }

        /// <summary>
        /// Copies the current Y reference into the graph's Y Ref readout, which the constructor
        /// formats with three decimals.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            var yRef = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleRefAmpVsFreq");
            m_AmpVsFreqGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.YUnit_Angle;
            (m_AmpVsFreqGraph.YRef as TextDisplay).Value = yRef.Value;
        }

        /// <summary>
        /// The parameter is read inside the queued callback, so the visibility reflects its value
        /// at the moment the callback runs on the UI thread.
        /// </summary>
        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_AmpVsFreqGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_AmpVsFreqGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Applies m_GraticuleOn to the graph on the UI thread.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_AmpVsFreqGraph.GraticuleOn = m_GraticuleOn.Value;
            });
        }
    }
}
