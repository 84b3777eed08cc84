/*
 * Draws the EVM or MER time-domain trace of a digital CATV EVM measurement and keeps its X and Y
 * axes in step with the measurement's scale parameters. The measurement's data dictionary is the
 * shared state: the control reads scale settings and result traces from it and, under auto-scale,
 * writes computed reference and per-division values back into it. OnResultsUpdated is the main
 * path: it picks EVM or MER from "YScaleType", sets the manual axis ranges, loads the trace, then
 * lets ScaleY and ScaleX override the ranges when auto-scale is on. ControlActivate and
 * ControlInactivate attach and detach the parameter change handlers, which queue range updates and
 * redraws through ControlsHelper.SafeBeginInvoke.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.MeasView.DrawEngineManager;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurement.DigitalCATVEvmMeasurement;
using Agilent.SA.MeasurementBase;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Dsp.Agilent.SA.Dsp;
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    [DesignerCategory("")]
    public class EvmResultControl : ResultControl
    {
        private IContainer components;

        /// <summary>
        /// Owning measurement; its DataDictionary is read once in the constructor and kept in
        /// m_data.
        /// </summary>
        private DigitalCATVEvmMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        /// <summary>
        /// Result list parameter chosen by the last OnResultsUpdated call: "ResEvmV" for EVM or
        /// "ResMerV" for MER.
        /// </summary>
        private SAListParameter<float> m_trace;
        private EvmTimeDomainGraph m_EvmGraph;
        public EvmTimeDomainGraph EvmGraph
        {
            get { return m_EvmGraph; }
            set { m_EvmGraph = value; }
        }

        /// <summary>
        /// Handler delegates are created once and kept in fields, so each subscription in
        /// ControlActivate and ScaleY is matched by removal of the same instance.
        /// </summary>
        EventHandler m_XScale_ChangedHandler;
        EventHandler m_YScale_ChangedHandler;
        EventHandler m_XAutoScale_ChangedHandler;
        EventHandler m_YAutoScale_ChangedHandler;
        EventHandler m_dirtyMarkerHandler;
        EventHandler m_yScaleType_ValueChanged;
        /// <summary>
        /// Activation counter; it goes from 0 to 1 on the first ControlActivate and back to 0 on
        /// ControlInactivate, so the scale handlers are attached at most once at a time.
        /// </summary>
        private int m_eventCount;

        public EvmResultControl(DigitalCATVEvmMeasurement parent)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            // The Presetted subscription lives for the control's whole lifetime, unlike the
            // handlers attached in ControlActivate.
            m_data = m_ParentMeas.DataDictionary;
            m_data.Presetted += new EventHandler(m_data_Presetted);

            m_XScale_ChangedHandler = new EventHandler(XScale_ValueChanged);
            m_YScale_ChangedHandler = new EventHandler(YScale_ValueChanged);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_ValueChanged);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_ValueChanged);
            m_dirtyMarkerHandler = new EventHandler(OnDirtyMarkerFlag_ValueChanged);
            m_yScaleType_ValueChanged = new EventHandler(YScaleType_ValueChanged);

            // InitializeComponent sets the graph through the EvmGraph setter, so m_EvmGraph is
            // already filled at this point.
            DefaultGraph = m_EvmGraph; // must call it after graph is created
      
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.EvmGraph = new Agilent.SA.Graph.EvmTimeDomainGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_EvmGraph
            // 
            this.EvmGraph.AllowDrop = true;
            this.EvmGraph.AnnIsLinesTopAuto = true;
            this.EvmGraph.AnnotationOn = true;
            this.EvmGraph.AnnXColor = System.Drawing.Color.White;
            this.EvmGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.EvmGraph.AnnXTitle = "";
            this.EvmGraph.AnnXVisible = false;
            this.EvmGraph.AnnXYIsForeColor = true;
            this.EvmGraph.AnnYColor = System.Drawing.Color.White;
            this.EvmGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.EvmGraph.AnnYTitle = "";
            this.EvmGraph.AnnYVisible = false;
            this.EvmGraph.BackColor = System.Drawing.Color.Black;
            this.EvmGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NotUsed;
            this.EvmGraph.DataAsStrings = new string[] {
            "ED!D1914D17E3F60AC21B1C0033E45E0E6000E5700A372002B1370B3F0D0D21A8792B97079D920C8C198" +
            "08AD6B8F7E359C74DF5292C9A480BA27FF5AFD1E1FDBF50CEDF5B4FA35F3EB16D2234997D64D3B336EA9" +
            "3D4D8B613381A2B533204AF7BE019463764CE17DA59CC7BCC2AD4280876AADA57B9552E517FA36EEFFC2" +
            "2BB540D2E93BF371AE6D638DEE4BFFA6E096CC8B09D69088B89805AA5DFA07A04B0093D03C8DBE8D5C466" +
            "5152185A784BBD3DD4AD870E2D113427F0FA63625B2953E2D9539C923E1D543B70054ECC7E89DB723250E" +
            "9AA794514A0B49C64CEB93B7750B8E78131E93961E2E15AEC7B1F10C73A9413002090D15F601C8F5284" +
            "245D6496588E67CC50F681D9C058046100313386C8A944D307F7C48C1EAFAB71F8022CCB5694C9C84B21" +
            "FD8B803F3B10D6D59448E5AFFA8CAB4268A7BDBBD4FDA74F719C4F1E0910A730EE0B3E48C206C1C7"};
            this.EvmGraph.DataCount = 6;
            this.EvmGraph.DataXUnit = "";
            this.EvmGraph.DataYUnit = "";
            this.EvmGraph.DebugMask = 0;
            this.EvmGraph.DebugName = "";
            this.EvmGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EvmGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.EvmGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Column;
            this.EvmGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.EvmGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.DynaPoint;
            this.EvmGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Both;
            this.EvmGraph.DrawLineWidth = 0F;
            this.EvmGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Pattern;
            this.EvmGraph.DrawShapeSize = 180;
            this.EvmGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Diamond;
            this.EvmGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.EvmGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.StateCircle;
            this.EvmGraph.DrawSymPilotSize = 15F;
            this.EvmGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.StateCircle;
            this.EvmGraph.DrawSymStateSize = 15F;
            this.EvmGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.State;
            this.EvmGraph.GraticuleOn = true;
            this.EvmGraph.GridBackColor = System.Drawing.Color.Black;
            this.EvmGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.EvmGraph.GridBorderLineWidth = 2F;
            this.EvmGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NotUsed;
            this.EvmGraph.GridColor = System.Drawing.Color.Gray;
            this.EvmGraph.GridLineWidth = 1F;
            this.EvmGraph.GridText = new string[] {""};
            this.EvmGraph.GridVisible = true;
            this.EvmGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.EvmGraph.GridXMaxDecades = 10D;
            this.EvmGraph.GridXTicks = ((short)(10));
            this.EvmGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.EvmGraph.GridYTicks = ((short)(10));
            this.EvmGraph.IsChanged = true;
            this.EvmGraph.IsCustomerMarker = false;
            this.EvmGraph.IsRefreshOnChanged = true;
            this.EvmGraph.Location = new System.Drawing.Point(0, 0);
            this.EvmGraph.MkrColor = System.Drawing.Color.Red;
            this.EvmGraph.MkrIsOnDataPoint = true;
            this.EvmGraph.MkrsCount = 0;
            this.EvmGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Line;
            this.EvmGraph.MkrsIsAnnotVisible = true;
            this.EvmGraph.MkrsIsCustom = true;
            this.EvmGraph.MkrVisible = false;
            this.EvmGraph.Name = "m_EvmGraph";
            this.EvmGraph.NumHDisplayLines = 2;
            this.EvmGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.EvmGraph.SclXDataMax = 1E+07D;
            this.EvmGraph.SclXDataMin = 1000000D;
            this.EvmGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Boundary;
            this.EvmGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.DB;
            this.EvmGraph.SclYMax = 0D;
            this.EvmGraph.SclYMin = -120D;
            this.EvmGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Boundary;
            this.EvmGraph.SelectedMarker = 1;
            this.EvmGraph.SelectedTrace = 1;
            this.EvmGraph.Size = new System.Drawing.Size(840, 616);
            this.EvmGraph.StartStopTimeUnit = "symbol";
            this.EvmGraph.TabIndex = 1;
            this.EvmGraph.Text = "m_EvmGraph";
            this.EvmGraph.Title = "";
            this.EvmGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.EvmGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // EvmResultControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.EvmGraph);
            this.Name = "EvmResultControl";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.EvmGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        public void ControlActivate()
        {
            // The DirtyMarker handler is attached on every activation, outside the counter check,
            // and is run once right away so the marker visibility matches the current flag.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);


            if (m_eventCount == 0) // first Activation
            {
                m_eventCount++;

                IIntParameter xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivEvm");
                IIntParameter xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefEvm");
                IEnumParameter xRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
                IBooleanParameter xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoEvm");

                xScaleRef.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;
                xRefPos.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleAuto.AfterValueChanged += m_XAutoScale_ChangedHandler;

                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");
                IDoubleParameter ylScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
                IEnumParameter yRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                IBooleanParameter yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");

                // The same Y handler listens to both the EVM and the MER reference and division
                // parameters; it decides which pair to apply by reading "YScaleType" when it runs.
                ylScaleRef.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
                yRefPos.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleAuto.AfterValueChanged += m_YAutoScale_ChangedHandler;

                IDoubleParameter yScaleDivMer = m_data.SafeGet<IDoubleParameter>("YScaleDivMer");
                IDoubleParameter ylScaleRefMer = m_data.SafeGet<IDoubleParameter>("YScaleRefMer");
                ylScaleRefMer.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDivMer.AfterValueChanged += m_YScale_ChangedHandler;

                // A switch between EVM and MER rebuilds the whole display through
                // OnResultsUpdated, not only the Y axis.
                IEnumParameter yScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");
                yScaleType.AfterValueChanged += m_yScaleType_ValueChanged;
            }
        }
        
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            // Scale handlers are removed only if an activation added them, so an extra
            // inactivation does not try to detach them twice.
            if (m_eventCount != 0)
            {
                m_eventCount--;

                IIntParameter xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivEvm");
                IIntParameter xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefEvm");
                IEnumParameter xRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
                IBooleanParameter xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoEvm");

                xScaleRef.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;
                xRefPos.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleAuto.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");
                IDoubleParameter ylScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
                IEnumParameter yRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                IBooleanParameter yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");

                ylScaleRef.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;
                yRefPos.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleAuto.AfterValueChanged -= m_YAutoScale_ChangedHandler;

                IDoubleParameter yScaleDivMer = m_data.SafeGet<IDoubleParameter>("YScaleDivMer");
                IDoubleParameter ylScaleRefMer = m_data.SafeGet<IDoubleParameter>("YScaleRefMer");
                ylScaleRefMer.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDivMer.AfterValueChanged -= m_YScale_ChangedHandler;

                IEnumParameter yScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");
                yScaleType.AfterValueChanged -= m_yScaleType_ValueChanged;
            }
        }        

        /// <summary>
        /// Sets the axis ranges from the manual scale parameters, using a ten-division grid on both
        /// axes.
        /// </summary>
        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            EvmGraph.Text = graphTitle;
            EvmGraph.Title = graphTitle;
            EvmGraph.Name = graphTitle;

            // Set up X-axis.
            double xStart = 0;
            double xStop = 0;
            double yStart = 0;
            double yStop = 0;

            IIntParameter XScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivEvm");
            IIntParameter XScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefEvm");
            IEnumParameter XScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            XRefPosition xrefPos = (XRefPosition)XScaleRefPos.Value;

            double xRef = XScaleRef.Value;
            double DivValue = XScaleDiv.Value;

            // The position says where the X reference sits. Example: reference 0 and 100 symbols
            // per division with L5Div give -500 to 500. L0Div puts the reference at the left edge
            // (0 to 1000), and L10Div puts it at the right edge (-1000 to 0). Any other value
            // leaves both ends at 0.
            switch (xrefPos)
            {
                case XRefPosition.L0Div:
                    xStart = xRef;
                    xStop = xRef + DivValue * 10;
                    break;
                case XRefPosition.L5Div:
                    xStart = xRef - DivValue * 5;
                    xStop = xRef + DivValue * 5;
                    break;
                case XRefPosition.L10Div:
                    xStart = xRef - DivValue * 10;
                    xStop = xRef;
                    break;
            }

            // Set up Y-axis.           
            IEnumParameter YScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");
            IDoubleParameter YScaleDiv;
            IDoubleParameter yRef;           
            // EVM (linear percent) and MER keep separate reference and division parameters but
            // share the single "YScaleRefPosEvm" position.
            if (YScaleType.Value.Equals(Agilent.SA.Measurements.DigitalCATVEvmMeasurement.YScaleType.LinearPercent)) // EVM Graph
            {
                YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");
                yRef = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
            }
            else // MER Graph
            {
                YScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivMer");
                yRef = m_data.SafeGet<IDoubleParameter>("YScaleRefMer");
            }

            IEnumParameter YScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            YRefPosition yrefPos = (YRefPosition)YScaleRefPos.Value;

            double YRef = yRef.Value;
            double YDivValue = YScaleDiv.Value;
            // The reference ends up at the top for L0Div and at the bottom for L10Div. Example:
            // reference 0 and 10 per division with L0Div give -100 to 0; with L10Div they give 0
            // to 100; with L5Div they give -50 to 50.
            switch (yrefPos)
            {
                case YRefPosition.L5Div:
                    yStart = YRef - YDivValue * 5;
                    yStop = YRef + YDivValue * 5;
                    break;
                case YRefPosition.L0Div:
                    yStart = YRef - YDivValue * 10;
                    yStop = YRef;
                    break;
                case YRefPosition.L10Div:
                    yStart = YRef;
                    yStop = YRef + YDivValue * 10;
                    break;

            }

            // Configure graph.
            EvmGraph.SetUpXRange(xStart, xStop);
            EvmGraph.SetUpYRange(yStart, yStop);

            // Start and stop times are set to the same values as the X range.
            EvmGraph.StartTime = xStart;
            EvmGraph.StopTime = xStop;

            // Set up Y reference text.
            EvmGraph.YRef.UnitType = yUnit;
            EvmGraph.YRef.Value = YRef;
        }
        #endregion

        /// <summary>
        /// A change of scale type redraws with the other result list and the other scale
        /// parameters, deferred through ControlsHelper.SafeBeginInvoke.
        /// </summary>
        private void YScaleType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                OnResultsUpdated();
            }));
        }

        /// <summary>
        /// On preset both auto-scale flags go back to their defaults; if the control is active,
        /// these writes also fire the auto-scale handlers.
        /// </summary>
        void m_data_Presetted(object sender, EventArgs e)
        {
            IBooleanParameter yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");
            yScaleAuto.Value = yScaleAuto.DefaultValue;

            IBooleanParameter xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            xScaleAuto.Value = xScaleAuto.DefaultValue;
   
        }

        /// <summary>
        /// Order matters: InitializeTimeDomainGraph first sets the manual ranges, then ScaleY and
        /// ScaleX replace them when their auto flags are set.
        /// </summary>
        public virtual void OnResultsUpdated()
        {

            IEnumParameter yScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");

            if (yScaleType.Value.Equals(Agilent.SA.Measurements.DigitalCATVEvmMeasurement.YScaleType.LinearPercent)) // EVM Graph
            {
                EvmGraph.Title = "EVM";
                InitializeTimeDomainGraph("EVM", YUnitType.Percent);
                m_trace = m_data.SafeGet<SAListParameter<float>>("ResEvmV");
            }
            else // MER Graph
            {
                EvmGraph.Title = "MER";
                InitializeTimeDomainGraph("MER", YUnitType.dB);
                m_trace = m_data.SafeGet<SAListParameter<float>>("ResMerV");
            }

            // The chosen result list is copied into m_traceArray, passed by ref, which ScaleY then
            // reads to fit the Y range.
            Agilent.SA.Instrument.Shared.Utils.ListValueUtil.Copy<float, float>(m_trace.Value, ref m_traceArray);
            DoUpdateTrace(m_traceArray);

            ScaleY();
            ScaleX();
        }

        /// <summary>
        /// Shared trace buffer; ReleaseResources clears it to null, which makes DoUpdateTrace and
        /// the auto branch of ScaleY skip their work until results arrive again.
        /// </summary>
        private Agilent.Common.MemoryManager.SpannedArray<float> m_traceArray;

        private void DoUpdateTrace(Agilent.Common.MemoryManager.SpannedArray<float> trace)
        {
            if (trace != null)
            {
                // Only the first trace of the graph is used; the full array length is passed for
                // both length arguments.
                EvmGraph.Traces[0].Update(0.0, 1.0, trace, trace.Length, trace.Length);
                EvmGraph.Traces[0].On = true;
            }
        }

        private void RefreshGraphs()
        {
            // Both an Update and a Dynamic refresh are asked for, in that order, after every range
            // change.
            EvmGraph.Refresh(RefreshType.Update);
            EvmGraph.Refresh(RefreshType.Dynamic);
        }

        // Perform Auto Scale function for Y Axis
        // If auto, align maximum to the Ref position in the graph
        private void ScaleY()
        {
            IEnumParameter yScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");
            IBooleanParameter yScaleAutoPrm = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");
            // In auto mode the range comes from the trace data, and the reference and per-division
            // values are written back to match it.
            if (yScaleAutoPrm.Value)
            {
                IDoubleParameter ylScaleRef;
                IDoubleParameter yScaleDiv;
                IEnumParameter yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                if (yScaleType.Value.Equals(Agilent.SA.Measurements.DigitalCATVEvmMeasurement.YScaleType.LinearPercent))
                {
                    yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");
                    ylScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
                }
                else
                {
                    yScaleDiv= m_data.SafeGet<IDoubleParameter>("YScaleDivMer");
                    ylScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefMer");
                }
    
                // With no trace data the method returns early, before RefreshGraphs, so nothing is
                // redrawn.
                if (m_traceArray == null)
                    return;

                // The numeric value of the position enum is used as a number of divisions. Before
                // the call, RefPosInVal is the top edge (reference plus that many divisions) and
                // traceMax is the bottom edge (reference minus the remaining divisions of 10).
                // GraphScale.CalcYMaxMin gets both by ref together with the trace.
                int YRefPosInDiv = (int)yScaleRefPos.Value;
                double RefPosInVal = ylScaleRef.Value + yScaleDiv.Value * YRefPosInDiv;
                double traceMax = ylScaleRef.Value - yScaleDiv.Value * (10 - YRefPosInDiv);
                GraphScale.CalcYMaxMin(m_traceArray, ref RefPosInVal, ref traceMax, 2);

                // After the call, traceMax is used as the lower bound and RefPosInVal as the upper
                // bound.
                EvmGraph.SetUpYRange(traceMax, RefPosInVal);

                // The Y handlers are detached during these writes so they do not run
                // YScale_ValueChanged, which can clear the auto flag and queue a second range
                // adjustment.
                ylScaleRef.AfterValueChanged -= m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= m_YScale_ChangedHandler;

                // The computed span is turned back into ten divisions. Example: upper 40, lower 0
                // and position value 2 give 4 per division and a reference of 40 - 4*2 = 32.
                yScaleDiv.Value = (RefPosInVal - traceMax) / 10.0;
                ylScaleRef.Value = RefPosInVal - yScaleDiv.Value * YRefPosInDiv;

                ylScaleRef.AfterValueChanged += m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += m_YScale_ChangedHandler;
                UpdateYrefAnnot();
            }
            else
            {
                // Manual mode only resets the axis style here; the range itself comes from
                // InitializeTimeDomainGraph or AdjustYRange.
                EvmGraph.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Boundary;

            }
            RefreshGraphs();
        }

        /// <summary>
        /// Static and parameter-driven, so the queued lambda in YScale_ValueChanged reads the
        /// parameter values when it runs. Here the enum value counts the divisions above the
        /// reference. Example: value 2, reference 32 and 4 per division give 32 - 8*4 = 0 up to 32
        /// + 2*4 = 40.
        /// </summary>
        private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, Agilent.SA.Graph.EvmTimeDomainGraph evmGraph)
        {
            int RefPos = 10 - (int)yScaleRefPos.Value;
            double locYMin = yScaleRef.Value - RefPos * yScaleDiv.Value;
            double locYMax = yScaleRef.Value + (10 - RefPos) * yScaleDiv.Value;
            evmGraph.SetUpYRange(locYMin, locYMax);
            evmGraph.YRef.Value = (double)yScaleRef.Value;
        }

        private void YScale_ValueChanged(object sender, EventArgs e)
        {

            IDoubleParameter yScaleDiv;
            IDoubleParameter ylScaleRef;
            IBooleanParameter yScaleAutoPrm = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");
            IEnumParameter yScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");

            // EVM or MER type
            if (yScaleType.Value.Equals(Agilent.SA.Measurements.DigitalCATVEvmMeasurement.YScaleType.LinearPercent))
            // EVM Graph
            {
                yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");
                ylScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
                // A change whose sender text contains "%" while auto is on switches Y auto-scale
                // off. The auto handler is detached during that write so ScaleY is not queued for
                // it.
                if (sender.ToString().Contains("%") == true && yScaleAutoPrm.Value == true)
                {
                    yScaleAutoPrm.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    yScaleAutoPrm.Value = false;
                    yScaleAutoPrm.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }
            else
            { // MER Graph
                yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivMer");
                ylScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefMer");
                // Same rule for MER, matching "dB" in the sender text.
                if (sender.ToString().Contains("dB") == true && yScaleAutoPrm.Value == true)
                {
                    yScaleAutoPrm.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                    yScaleAutoPrm.Value = false;
                    yScaleAutoPrm.AfterValueChanged += m_YAutoScale_ChangedHandler;
                }
            }

            IEnumParameter yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            // The EVM or MER parameters chosen above are captured by the lambda; their values are
            // read when the queued work runs.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                AdjustYRange(yScaleRefPos, ylScaleRef, yScaleDiv, EvmGraph);
                RefreshGraphs();
            }));
        }

        /// <summary>
        /// Turning auto on recomputes the range from the trace; turning it off takes ScaleY's
        /// manual branch.
        /// </summary>
        private void YAutoScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                ScaleY();
            }));
        }

        // Read the EVM, MER YRef value and make sure that it is displayed properly.
        private void UpdateYrefAnnot()
        {
            // Called after ScaleY writes a new reference, so the annotation shows the reference of
            // the active graph type.
            IDoubleParameter ylScaleRef;
            IEnumParameter yScaleType = m_data.SafeGet<IEnumParameter>("YScaleType");
            if (yScaleType.Value.Equals(Agilent.SA.Measurements.DigitalCATVEvmMeasurement.YScaleType.LinearPercent)) // EVM Graph
            {
                ylScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
            }
            else // MER Graph
            {
                ylScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefMer");
            }
            EvmGraph.YRef.Value = ylScaleRef.Value;
        }

        private void ScaleX()
        {
            IIntParameter symbolCount = m_data.SafeGet<IIntParameter>("NumSymbols");
            IBooleanParameter xScaleAutoPrm = m_data.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            IIntParameter xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivEvm");
            IIntParameter xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefEvm");
            IEnumParameter xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosEvm");

            // In auto mode the X axis spans 0 to the "NumSymbols" value. The per-division value is
            // truncated to an int: for 1005 symbols it becomes 100, while the graph range is still
            // set to 0 to 1005.
            if (xScaleAutoPrm.Value)
            {
                int minVal = 0;
                int maxVal = symbolCount.Value;
                int RefPosInDiv = (int)xScaleRefPos.Value;

                // The X handlers are detached while the computed values are written, so
                // XScale_ValueChanged does not clear the auto flag or queue a manual range.
                xScaleRef.AfterValueChanged -= m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= m_XScale_ChangedHandler;

                xScaleDiv.Value = (int)(((maxVal - minVal) / 10.0));
                // The reference is placed the given number of divisions from 0. Example: 100 per
                // division and position value 5 give a reference of 500.
                xScaleRef.Value = minVal + xScaleDiv.Value * RefPosInDiv;

                xScaleRef.AfterValueChanged += m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += m_XScale_ChangedHandler;

                EvmGraph.SetUpXRange(minVal, maxVal);
                EvmGraph.StartTime = (double)minVal;
                EvmGraph.StopTime = (double)maxVal;
            }
            else
            {
                AdjustXRange(xScaleRefPos, xScaleRef, xScaleDiv, EvmGraph);
            }
            RefreshGraphs();
        }

        /// <summary>
        /// Mirrors AdjustYRange, but here the enum value counts divisions to the left of the
        /// reference. Example: value 5, reference 500 and 100 per division give 0 to 1000, and
        /// start and stop times are set to the same bounds.
        /// </summary>
        private static void AdjustXRange(IEnumParameter xScaleRefPos, IIntParameter xScaleRef, IIntParameter xScaleDiv, Agilent.SA.Graph.EvmTimeDomainGraph evmGraph)
        {
            int RefPos = (int)xScaleRefPos.Value;
            double locXMin = xScaleRef.Value - RefPos * xScaleDiv.Value;
            double locXMax = xScaleRef.Value + (10 - RefPos) * xScaleDiv.Value;
            evmGraph.SetUpXRange(locXMin, locXMax);
            evmGraph.StartTime = locXMin;
            evmGraph.StopTime = locXMax;
        }

        private void XScale_ValueChanged(object sender, EventArgs e)
        {
            IIntParameter xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivEvm");
            IIntParameter xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefEvm");
            IEnumParameter xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            IBooleanParameter xScaleAutoPrm = m_data.SafeGet<IBooleanParameter>("XScaleAutoEvm");

            // A sender whose text contains "symbols" while X auto is on switches X auto-scale off,
            // without letting XAutoScale_ValueChanged run for that write.
            if (sender.ToString().Contains("symbols") == true && xScaleAutoPrm.Value == true)
            {
                xScaleAutoPrm.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                xScaleAutoPrm.Value = false;
                xScaleAutoPrm.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                AdjustXRange(xScaleRefPos, xScaleRef, xScaleDiv, EvmGraph);
                RefreshGraphs();
            }));
        }

        private void XAutoScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                ScaleX();
            }));
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // The flag is read inside the queued lambda, so the latest value is shown even if
                // it changed again after the event. Invalidate(false) leaves child controls alone.
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                EvmGraph.DirtyMarker.Visible = dirtyMarker.Value;
                EvmGraph.Invalidate(false);
            }));
        }
        /// <summary>
        /// Nothing is set up here; the trace buffer is filled by OnResultsUpdated.
        /// </summary>
        public virtual void PrepareResources()
        {

        }
        public virtual void ReleaseResources()
        {   
            // After this the next auto Y scale returns early until OnResultsUpdated fills the
            // buffer again.
            m_traceArray = null;
            m_EvmGraph.Traces.ReleaseResources();
        }
        public delegate void AdjustScale();
    }
}
