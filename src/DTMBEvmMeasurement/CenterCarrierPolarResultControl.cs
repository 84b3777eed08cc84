namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.Common.MemoryManager;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;

    [DesignerCategory("Code")]
    public class CenterCarrierPolarResultControl : ResultControl
    {
        private IContainer components = null;
        int m_traceLength;
        SpannedArray<float> m_iTrace;
        SpannedArray<float> m_qTrace;
        float[] m_iqRefTrace;
        bool m_IqTraceDisplay;

        IMeasurement m_ParentMeas = null;
        IDataDictionary m_Data = null;
        DTMBEvmViewContainer m_ParentDisplay = null;
        IResultsView m_ParentView = null;
        ConstellationGraph m_PolarGraph = null;
        private IEnumParameter m_VecConstln;
        /// <summary>
        /// Holds the one delegate that ControlActivate adds to the DirtyMarker parameter's event
        /// and ControlInactivate removes from it.
        /// </summary>
        private EventHandler m_dirtyMarkerHandler;

        public CenterCarrierPolarResultControl(IMeasurement parent, DTMBEvmViewContainer display, IResultsView view)
        {
            InitializeComponent();

            m_PolarGraph.GraphTitleText.Name = "Center Carrier Polar Graph";

            this.m_ParentMeas = parent;
            this.m_Data = m_ParentMeas.DataDictionary;
            this.m_ParentDisplay = display;
            this.m_ParentView = view;
            // Looked up once here, but its Value is read again on every I/Q update, so style
            // changes take effect at the next redraw.
            this.m_VecConstln = m_Data.SafeGet<IEnumParameter>("VecAndConstln");

            m_traceLength = 0;
            m_IqTraceDisplay = false;
            // create trace holder
            m_iTrace = new SpannedArray<float>(0);
            m_qTrace = new SpannedArray<float>(0);

            InitializePolarGraph();
            this.DefaultGraph = this.m_PolarGraph;
            m_dirtyMarkerHandler = dirtyMarker_ValueChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Drops the I/Q holders and swaps the reference array for an empty one. A later
        /// OnIqTraceUpdated rebuilds the holders because it tests them for null.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_iTrace = null;
            this.m_qTrace = null;
            this.m_iqRefTrace = new float[0];
            this.m_PolarGraph.Traces.ReleaseResources();
        }

        private void InitializeComponent()
        {
            this.m_PolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_PolarGraph
            // 
            this.m_PolarGraph.AllowDrop = true;
            this.m_PolarGraph.AnnIsLinesTopAuto = true;
            this.m_PolarGraph.AnnotationOn = true;
            this.m_PolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AllDigits;
            this.m_PolarGraph.AnnXTitle = "";
            this.m_PolarGraph.AnnXVisible = false;
            this.m_PolarGraph.AnnXYIsForeColor = true;
            this.m_PolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_PolarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.AllDigits;
            this.m_PolarGraph.AnnYTitle = "";
            this.m_PolarGraph.AnnYVisible = false;
            this.m_PolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Plain;
            this.m_PolarGraph.DataAsStrings = new string[] {
        ""};
            this.m_PolarGraph.DataCount = 6;
            this.m_PolarGraph.DataXUnit = "";
            this.m_PolarGraph.DataYUnit = "";
            this.m_PolarGraph.DebugMask = 0;
            this.m_PolarGraph.DebugName = "";
            this.m_PolarGraph.DirtyFlag = true;
            this.m_PolarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PolarGraph.DirtyMarkerXAdjust = 10;
            this.m_PolarGraph.DirtyMarkerYAdjust = 0;
            this.m_PolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PolarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_PolarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarBase;
            this.m_PolarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PolarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_PolarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Normal;
            this.m_PolarGraph.DrawLineWidth = 0F;
            this.m_PolarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Trace;
            this.m_PolarGraph.DrawShapeSize = 180;
            this.m_PolarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rect;
            this.m_PolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_PolarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_PolarGraph.DrawSymPilotSize = 15F;
            this.m_PolarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Rect;
            this.m_PolarGraph.DrawSymStateSize = 15F;
            this.m_PolarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.ChannelMarkers;
            this.m_PolarGraph.GraticuleOn = true;
            this.m_PolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_PolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridBorderLineWidth = 2F;
            this.m_PolarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Plain;
            this.m_PolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_PolarGraph.GridLineWidth = 1F;
            this.m_PolarGraph.GridText = new string[] {
        ""};
            this.m_PolarGraph.GridVisible = true;
            this.m_PolarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_PolarGraph.GridXMaxDecades = 10D;
            this.m_PolarGraph.GridXTicks = ((short)(2));
            this.m_PolarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_PolarGraph.GridYTicks = ((short)(2));
            this.m_PolarGraph.IsChanged = true;
            this.m_PolarGraph.IsCustomerMarker = false;
            this.m_PolarGraph.IsKeyTranslateEnable = false;
            this.m_PolarGraph.IsLineOn = true;
            this.m_PolarGraph.IsRefreshOnChanged = true;
            this.m_PolarGraph.IsSymbolOn = false;
            this.m_PolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PolarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_PolarGraph.MkrIsOnDataPoint = true;
            this.m_PolarGraph.MkrsCount = 0;
            this.m_PolarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Up;
            this.m_PolarGraph.MkrsIsAnnotVisible = true;
            this.m_PolarGraph.MkrsIsCustom = true;
            this.m_PolarGraph.MkrsIsKeyEnable = true;
            this.m_PolarGraph.MkrsIsMouseEnable = true;
            this.m_PolarGraph.MkrsLineWidth = 0F;
            this.m_PolarGraph.MkrVisible = false;
            this.m_PolarGraph.Name = "m_PolarGraph";
            this.m_PolarGraph.NumHDisplayLines = 2;
            this.m_PolarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LinearRelative;
            this.m_PolarGraph.SclXDataMax = 255.75D;
            this.m_PolarGraph.SclXDataMin = 0D;
            this.m_PolarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LinX;
            this.m_PolarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LogFid;
            this.m_PolarGraph.SclYMax = 1.5D;
            this.m_PolarGraph.SclYMin = -1.5D;
            this.m_PolarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.LinY;
            this.m_PolarGraph.SelectedMarker = 1;
            this.m_PolarGraph.SelectedTrace = 1;
            this.m_PolarGraph.Size = new System.Drawing.Size(840, 616);
            this.m_PolarGraph.TabIndex = 3;
            this.m_PolarGraph.Text = "Center Carrier Constellation";
            this.m_PolarGraph.Title = "";
            this.m_PolarGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.m_PolarGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            this.m_PolarGraph.YCenter = null;
            // 
            // CenterCarrierPolarResultControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_PolarGraph);
            this.Name = "Center Carrier Polar Graph";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_PolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Overrides several designer settings after construction: the X range becomes 0 to 65535,
        /// Y stays at plus or minus 1.5, and Y switches to linear fiducial coordinates.
        /// </summary>
        private void InitializePolarGraph()
        {
            m_PolarGraph.Traces[0].Label.Name = "Center Carrier Polar Graph";
            // Set up X axis range
            m_PolarGraph.SetUpXRange(0, 65535);	//ushort full scale
            // Set up Y axis range
            m_PolarGraph.SetUpYRange(-1.5, 1.5);

            // One point per symbol, so each I/Q pair is one plotted constellation point.
            m_PolarGraph.CData.PointsPerSymbol = 1;
            m_PolarGraph.CData.XPointsPerSymbol = 1;
            m_PolarGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.ChannelTowers;
            m_PolarGraph.CDraw.SymColor = System.Drawing.Color.Blue;

            m_PolarGraph.CDraw.ShapeSize = 1;

            m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            m_PolarGraph.CScale.YCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinFid;

        }

        /// <summary>
        /// Reads "ResIqMeasCenterCarrier" as interleaved I,Q values and loads them into trace 0. It
        /// sets m_IqTraceDisplay, which DrawResults then uses to turn the trace on or off.
        /// </summary>
        public void OnIqTraceUpdated()
        {
            // Cleared first, so any early return leaves trace 0 hidden when DrawResults applies
            // the flag.
            m_IqTraceDisplay = false;
            SAListParameter<float> iqTrace = m_Data.SafeGet<SAListParameter<float>>("ResIqMeasCenterCarrier");
            if (iqTrace.Value.Length == 0)
                return;
            // Non-Empty iqTrace
            if (iqTrace != null && iqTrace.Value.Length > 2)
            {
                // Each point takes two floats. A list of 6 gives 3 points; a list of 7 also gives
                // 3, and its last value is ignored.
                m_traceLength = iqTrace.Value.Length / 2;
                // if the traces are not the right length, reallocate
                if (m_iTrace == null || (m_iTrace.Length != m_traceLength))
                {
                    m_iTrace = new SpannedArray<float>(m_traceLength);
                }
                if (m_qTrace == null || (m_qTrace.Length != m_traceLength))
                {
                    m_qTrace = new SpannedArray<float>(m_traceLength);
                }

                // map into separate I & Q arrays
                for (int i_loop = 0; i_loop < m_traceLength; i_loop++)
                {
                    m_iTrace[i_loop] = iqTrace.Value[i_loop * 2];
                    m_qTrace[i_loop] = iqTrace.Value[i_loop * 2 + 1];
                }

                m_PolarGraph.DirtyFlag = true;

                // Reapplies the vector/constellation choice on every update, so a change to the
                // parameter shows up on the next draw.
                DetermineLineAndDot(m_PolarGraph, (VecConstlnEnum)m_VecConstln.Value);

                // Cause graph to update
                m_PolarGraph.Traces[0].NumValidPoints = m_traceLength;
                // guard against empty iq trace
                if (m_PolarGraph.Traces[0].NumValidPoints > 0)
                {
                    m_PolarGraph.Traces[0].UpdateComplexTrace(0, 1,
                    m_iTrace, m_qTrace, m_traceLength);
                    m_IqTraceDisplay = true;
                }
                else
                {
                    m_IqTraceDisplay = false;
                }
            }
        }
        /// <summary>
        /// Copies "ResIqMeasCenterCarrierRef" into a new array and installs it as the graph's
        /// symbol states, drawn as rectangles of size 5. An empty list or one of two or fewer
        /// values leaves the previous states in place.
        /// </summary>
        public void OnIqRefTraceUpdated()
        {
            SAListParameter<float> IqRefTrace = m_Data.SafeGet<SAListParameter<float>>("ResIqMeasCenterCarrierRef");
            if (IqRefTrace.Value.Length == 0)
                return;
            // Non-Empty iqRefTrace
            if (IqRefTrace != null && IqRefTrace.Value.Length > 2)
            {
                m_iqRefTrace = new float[IqRefTrace.Value.Length];
                for (int i_loop = 0; i_loop < IqRefTrace.Value.Length; i_loop++)
                {
                    m_iqRefTrace[i_loop] = IqRefTrace.Value[i_loop];
                }
                m_PolarGraph.CDraw.SymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Rect;
                m_PolarGraph.CData.SymStates = m_iqRefTrace;
                m_PolarGraph.CDraw.SymStateSize = 5;
            }
        }

        /// <summary>
        /// If VectorAndConstellation (line_and_dots) parameter changes, call this function to change the drawing style
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="vecConstln"></param>
        public static void DetermineLineAndDot(ConstellationGraph graph, VecConstlnEnum vecConstln)
        {
            // Any other enum value leaves the graph's current line and symbol settings unchanged.
            switch (vecConstln)
            {
                case VecConstlnEnum.VectorAndConstellation:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = true;
                    break;
                case VecConstlnEnum.VectorOnly:
                    graph.IsLineOn = true;
                    graph.IsSymbolOn = false;
                    break;
                case VecConstlnEnum.ConstellationOnly:
                    graph.IsLineOn = false;
                    graph.IsSymbolOn = true;
                    break;
            }
        }

        /// <summary>
        /// Order matters here. OnIqTraceUpdated must run first, because trace 0's On state is read
        /// from the flag it sets. The reference states are then loaded before the single refresh.
        /// </summary>
        public void DrawResults()
        {
            OnIqTraceUpdated();
            m_PolarGraph.Traces[0].On = m_IqTraceDisplay;
            OnIqRefTraceUpdated();
            m_PolarGraph.Refresh(RefreshType.Update);
        }

        public ConstellationGraph PolarGraph
        {
            get { return m_PolarGraph; }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
        }

        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Call event handlers to initialize enabled and range
            dirtyMarker_ValueChanged(this, System.EventArgs.Empty);
        }
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

            // Removes the same delegate instance that ControlActivate added.
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            // release traces to save memory in App object model between uses
            // otherwise they hang around consuming memory
            // must release any DataDictionary refs to listeners, otherwise AppOM fails to release
            this.m_iTrace = null;
            this.m_qTrace = null;
        }
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // Posts the work through SafeBeginInvoke. It rereads the parameter when the work runs
            // rather than relying on the event arguments.
            this.SafeBeginInvoke((MethodInvoker)(() =>
            {
                IBooleanParameter dirtyMarker = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PolarGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_PolarGraph.Invalidate(false);
            }));
        }

    }
}
