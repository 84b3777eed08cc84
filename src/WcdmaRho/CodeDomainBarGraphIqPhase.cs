namespace Agilent.SA.Measurements.WcdmaRho
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Utils;
    using Agilent.SA.GpsaEngine.Presentation.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.DemodMeasUtil;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// Code domain bar graph split into an I phase and a Q phase graph.
    /// </summary>
    [DesignerCategory("")] // to prevent 3Ds from being serialized into designer
    public class CodeDomainBarGraphIqPhase : ResultControl
    {
        #region Data Members
        private Panel m_panelMain;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The smallest length accepted for each result vector. Shorter vectors are treated as no
        /// data by OnTraceDataUpdate and TraceToDrawdata.
        /// </summary>
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;//max bits per symbol for DOWNLINK, i.e. 2^9.
        public const int MAX_CODE_LEVEL_DOWNLINK = 9; //max level for DOWNLINK, i.e. 2^9.
        public const int BASE_CODE_LENGTH_UPLINK = 256;//max bits per symbol for UPLINK, i.e. 2^8.
        /// <summary>
        /// Passed to CalcBarValue and used as the bar base for both graphs, so bar depth is
        /// measured against 2^8 codes.
        /// </summary>
        public const int MAX_CODE_LEVEL_UPLINK = 8; //max level for UPLINK, i.e. 2^8.
        public const int DEFAULT_CODE_RANGE = 64;
        /// <summary>
        /// The full Y span equals this many times the Y Scale Div value, and it is also the divisor
        /// count used for the Q graticule labels.
        /// </summary>
        public const int NUM_OF_DIVS = 10; // default is 10
        /// <summary>
        /// Shown in place of the slot number when that number is -999 or lower.
        /// </summary>
        private const string INVALID_TEXT = "---";
        private Color[] m_drawColors = new[] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };
        private Color[] m_altColors = new[] { Color.Red, Color.Violet };
        /// <summary>
        /// Assigned as the draw order for both graphs in InitializeGraph.
        /// </summary>
        private int[] m_drawOrder = new[] { 1, 0 };
        private IDataDictionary m_data;
        protected IEnumParameter<RadioDevice> m_deviceSelection;
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        private IBooleanParameter m_dirtyMarkerFlag;
        private IIntParameter m_codeSpanStartCodeNumber;
        private IIntParameter m_codeSpanStopCodeNumber;
        private IBooleanParameter m_codeSpanExpand;
        private IEnumParameter m_themes;
        private SAListParameter<double> m_cdpVector;
        private SAListParameter<double> m_symbolWidthVector;
        private SAListParameter<double> m_activeStatesVector;
        /// <summary>
        /// Default-theme bar color pair. Themes_ValueChanged swaps in this pair or one of the three
        /// pairs below on both graphs.
        /// </summary>
        private Color[] m_barColors = new[] { Color.Yellow, Color.Red };
        private Color[] m_barColors3DM = new[] { Color.FromArgb(248, 248, 248), Color.FromArgb(131, 131, 131) };
        private Color[] m_barColorsFlat = new[] { Color.FromArgb(255, 162, 0), Color.Red };
        private Color[] m_barColorsFlatM = new[] { Color.White, Color.Gray };
        /// <summary>
        /// Per-code bar values computed from the symbol widths. They are reallocated to half the
        /// active-state vector length on each update.
        /// </summary>
        private short[] m_barsIPhase;
        private short[] m_barsQPhase;
        private int[] m_barToColorsI;
        private int[] m_barToColorsQ;
        private double[] m_drawDataI;
        private double[] m_drawDataQ;
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphIPhase;
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphQPhase;
        private GraphDrawType[] m_graphType = new[] { GraphDrawType.Histogram };
        private BarGraphTraceType m_barGraphTraceType;
        private IIntParameter m_sresFirstSlotNumber;
        private IIntParameter m_measOffset;
        private IIntParameter m_scrambleCode;
        #endregion

        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public CodeDomainBarGraphIqPhase()
        {
            // InitializeComponent must run first, because it creates the two graph controls that
            // the following lines use.
            InitializeComponent();
            m_barGraphTraceType = BarGraphTraceType.CodeDomainPower;
            m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Power";
            InitializeGraph();
            this.DefaultGraph = this.m_codeDomainOvsfBarGraphIPhase;
        }

        /// <summary>
        /// initialize the graph with specified trace type
        /// </summary>
        /// <param name="barGraphTraceType">graph trace type</param>
        public void SetTraceType(BarGraphTraceType barGraphTraceType)
        {
            m_barGraphTraceType = barGraphTraceType;
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Power";
            }
            else
            {
                m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Error";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed designer components are disposed here; the graphs are disposed as child
            // controls by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void InitializeGraph()
        {
            // initialize both ovsf bargraphs
            m_codeDomainOvsfBarGraphIPhase.CData.Count = 1;
            m_codeDomainOvsfBarGraphQPhase.CData.Count = 1;

            // With X scaling off, data points are placed using the XFirst and XDelta values set in
            // SetupXScale.
            m_codeDomainOvsfBarGraphIPhase.CData[0].IsXScaled = false;
            m_codeDomainOvsfBarGraphQPhase.CData[0].IsXScaled = false;

            for (int i = 0; i < m_drawColors.Length; i++)
            {
                m_codeDomainOvsfBarGraphIPhase.CDraw.Color[i] = m_drawColors[i];
                m_codeDomainOvsfBarGraphQPhase.CDraw.Color[i] = m_drawColors[i];
            }

            m_codeDomainOvsfBarGraphIPhase.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetAltColors(m_altColors);

            m_codeDomainOvsfBarGraphIPhase.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraphQPhase.CDraw.Order = m_drawOrder;

            m_codeDomainOvsfBarGraphIPhase.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraphIPhase.CDraw.BarType = BarDrawType.Color;
            m_codeDomainOvsfBarGraphQPhase.CDraw.BarType = BarDrawType.Color;
            m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColors);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors);

            m_codeDomainOvsfBarGraphIPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.NormalPhaseType);
            m_codeDomainOvsfBarGraphQPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.QuadriPhaseType);

            // hide unused Y ref
            m_codeDomainOvsfBarGraphQPhase.YRef = null;
            m_codeDomainOvsfBarGraphQPhase.DirtyMarker.Visible = false;
        }

        /// <summary>
        /// Call this once after construction, before any handler can run. IsMobile, the scale
        /// handlers and OnTraceDataUpdate all dereference the parameters stored here.
        /// </summary>
        public void InitializeParameters(string name, IDataDictionary data)
        {
            // initialize resources
            m_data = data;

            // Get the parameters
            m_deviceSelection = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("Y Scale Div CDP");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("Y Scale Ref CDP");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_codeSpanStartCodeNumber = m_data.SafeGet<IIntParameter>("Code Span Start Code Number");
            m_codeSpanStopCodeNumber = m_data.SafeGet<IIntParameter>("Code Span Stop Code Number");
            m_codeSpanExpand = m_data.SafeGet<IBooleanParameter>("Code Domain Expand");
            m_scrambleCode = m_data.SafeGet<IIntParameter>("Scramble Code");
            this.m_themes = m_data.SafeGet<IEnumParameter>("Themes");

            // Fetches the result vectors before subscribing, so a change event cannot arrive
            // before the fields it reads are set.
            InitializeResultObjects();
            ConnectEventsToMgr();
        }

        #endregion

        #region Parameters
        /// <summary>
        /// Binds the three per-slot result vectors plus the slot-number inputs. PrepareResources
        /// re-binds the same three vectors after ReleaseResources has cleared them.
        /// </summary>
        private void InitializeResultObjects()
        {
            m_cdpVector = m_data.SafeGet<SAListParameter<double>>("CDP Vector of Single Slot");
            m_symbolWidthVector = m_data.SafeGet<SAListParameter<double>>("Symbol Width of Single Slot");
            m_activeStatesVector = m_data.SafeGet<SAListParameter<double>>("Active State of Single Slot");
            m_sresFirstSlotNumber = m_data.SafeGet<IIntParameter>("First Slot Number");
            m_measOffset = m_data.SafeGet<IIntParameter>("Meas Offset");
        }

        private void ConnectEventsToMgr()
        {
            // Both Y parameters share one handler, and so do both code-span parameters, so a
            // change to either value triggers a full rescale.
            EventConnectionManager.Add(m_yScaleDiv, this.YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_yScaleRef, this.YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_dirtyMarkerFlag, this.OnDirtyMarkerFlag_ValueChanged);
            EventConnectionManager.Add(m_codeSpanStartCodeNumber, this.CodeSpanRange_ValueChanged);
            EventConnectionManager.Add(m_codeSpanStopCodeNumber, this.CodeSpanRange_ValueChanged);
            EventConnectionManager.Add(m_themes, Themes_ValueChanged);
        }
        #endregion

        #region Designer Code
        private void InitializeComponent()
        {
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_codeDomainOvsfBarGraphQPhase = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.m_codeDomainOvsfBarGraphIPhase = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(720, 432);
            this.m_panelMain.BackColor = System.Drawing.Color.Black;
            this.m_panelMain.Controls.Add(this.m_codeDomainOvsfBarGraphQPhase);
            this.m_panelMain.Controls.Add(this.m_codeDomainOvsfBarGraphIPhase);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(720, 432);
            this.m_panelMain.TabIndex = 1;
            // 
            // m_codeDomainOvsfBarGraphQPhase
            // 
            this.m_codeDomainOvsfBarGraphQPhase.AllowDrop = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Floating;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Floating;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphQPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.void_;
            this.m_codeDomainOvsfBarGraphQPhase.DataAsStrings = new string[] {
                ""};
            this.m_codeDomainOvsfBarGraphQPhase.DataCount = 6;
            this.m_codeDomainOvsfBarGraphQPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DebugMask = 0;
            this.m_codeDomainOvsfBarGraphQPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphQPhase.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_codeDomainOvsfBarGraphQPhase.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphQPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Color;
            this.m_codeDomainOvsfBarGraphQPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraphQPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar;
            this.m_codeDomainOvsfBarGraphQPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_codeDomainOvsfBarGraphQPhase.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Point;
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Rectangle;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Rectangle;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Color;
            this.m_codeDomainOvsfBarGraphQPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.void_;
            this.m_codeDomainOvsfBarGraphQPhase.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphQPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphQPhase.GridText = new string[] {
                ""};
            this.m_codeDomainOvsfBarGraphQPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_codeDomainOvsfBarGraphQPhase.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraphQPhase.GridXTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraphQPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_codeDomainOvsfBarGraphQPhase.GridYTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraphQPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphQPhase.Location = new System.Drawing.Point(0, 216);
            this.m_codeDomainOvsfBarGraphQPhase.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphQPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraphQPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphQPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.Name = "m_codeDomainOvsfBarGraphQPhase";
            this.m_codeDomainOvsfBarGraphQPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphQPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.UInt2;
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_codeDomainOvsfBarGraphQPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Float;
            this.m_codeDomainOvsfBarGraphQPhase.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraphQPhase.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraphQPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_codeDomainOvsfBarGraphQPhase.SelectedMarker = 1;
            this.m_codeDomainOvsfBarGraphQPhase.SelectedTrace = 1;
            this.m_codeDomainOvsfBarGraphQPhase.Size = new System.Drawing.Size(720, 216);
            this.m_codeDomainOvsfBarGraphQPhase.TabIndex = 1;
            this.m_codeDomainOvsfBarGraphQPhase.Text = "codeDomainOvsfBarGraph1";
            this.m_codeDomainOvsfBarGraphQPhase.Title = "";
            this.m_codeDomainOvsfBarGraphQPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_codeDomainOvsfBarGraphQPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_codeDomainOvsfBarGraphQPhase.YCenter = null;
            // 
            // m_codeDomainOvsfBarGraphIPhase
            // 
            this.m_codeDomainOvsfBarGraphIPhase.AllowDrop = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Floating;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Floating;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphIPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.void_;
            this.m_codeDomainOvsfBarGraphIPhase.DataAsStrings = new string[] {
                ""};
            this.m_codeDomainOvsfBarGraphIPhase.DataCount = 6;
            this.m_codeDomainOvsfBarGraphIPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DebugMask = 0;
            this.m_codeDomainOvsfBarGraphIPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphIPhase.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_codeDomainOvsfBarGraphIPhase.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphIPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Color;
            this.m_codeDomainOvsfBarGraphIPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraphIPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar;
            this.m_codeDomainOvsfBarGraphIPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_codeDomainOvsfBarGraphIPhase.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Point;
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Rectangle;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Rectangle;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Color;
            this.m_codeDomainOvsfBarGraphIPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.void_;
            this.m_codeDomainOvsfBarGraphIPhase.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphIPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphIPhase.GridText = new string[] {
                ""};
            this.m_codeDomainOvsfBarGraphIPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_codeDomainOvsfBarGraphIPhase.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraphIPhase.GridXTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraphIPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_codeDomainOvsfBarGraphIPhase.GridYTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraphIPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphIPhase.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraphIPhase.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphIPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraphIPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphIPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.Name = "m_codeDomainOvsfBarGraphIPhase";
            this.m_codeDomainOvsfBarGraphIPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphIPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.UInt2;
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_codeDomainOvsfBarGraphIPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Float;
            this.m_codeDomainOvsfBarGraphIPhase.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraphIPhase.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraphIPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_codeDomainOvsfBarGraphIPhase.SelectedMarker = 1;
            this.m_codeDomainOvsfBarGraphIPhase.SelectedTrace = 1;
            this.m_codeDomainOvsfBarGraphIPhase.Size = new System.Drawing.Size(720, 216);
            this.m_codeDomainOvsfBarGraphIPhase.TabIndex = 0;
            this.m_codeDomainOvsfBarGraphIPhase.Text = "codeDomainOvsfBarGraph1";
            this.m_codeDomainOvsfBarGraphIPhase.Title = "";
            this.m_codeDomainOvsfBarGraphIPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_codeDomainOvsfBarGraphIPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_codeDomainOvsfBarGraphIPhase.YCenter = null;
            // 
            // CodeDomainBarGraphIqPhase
            // 
            this.Controls.Add(this.m_panelMain);
            this.Name = "CodeDomainBarGraphIqPhase";
            this.Size = new System.Drawing.Size(720, 432);
            this.Controls.SetChildIndex(this.m_panelMain, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.m_panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Public Method
        /// <summary>
        /// Exposes the top graph so callers can attach markers or read its state directly.
        /// </summary>
        public CodeDomainOvsfBarGraph CdpOvsfGraphIPhase
        {
            get { return m_codeDomainOvsfBarGraphIPhase; }
        }

        public CodeDomainOvsfBarGraph CdpOvsfGraphQPhase
        {
            get { return m_codeDomainOvsfBarGraphQPhase; }
        }

        /// <summary>
        /// Gives each graph half the control's height. With an odd height, one pixel row is left
        /// uncovered.
        /// </summary>
        public void Resize()
        {
            m_codeDomainOvsfBarGraphIPhase.Size = new System.Drawing.Size(this.Width, this.Height / 2);
            m_codeDomainOvsfBarGraphQPhase.Size = new System.Drawing.Size(this.Width, this.Height / 2);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Utility function for determining whether device selection is mobile.
        /// </summary>
        /// <returns>True if device selection is mobile</returns>
        private bool IsMobile()
        {
            // The Y-scale and code-span handlers do nothing unless the device selection is Mobile.
            return m_deviceSelection.Value == RadioDevice.Mobile;
        }

        private void SetupYScale()
        {
            // set up range first
            double yRangeValue = NUM_OF_DIVS * m_yScaleDiv.Value;
            double yRefValue = m_yScaleRef.Value;

            // set y ref for both graphs
            m_codeDomainOvsfBarGraphIPhase.SetUpYRange(yRefValue - yRangeValue, yRefValue);
            m_codeDomainOvsfBarGraphQPhase.SetUpYRange(yRefValue, yRefValue - yRangeValue);

            // determine ymin/ymax of i phase trace.
            m_codeDomainOvsfBarGraphIPhase.CScale.YMax = yRangeValue;
            m_codeDomainOvsfBarGraphIPhase.CScale.YMin = 0;
            m_codeDomainOvsfBarGraphIPhase.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;

            // for graph Q
            m_codeDomainOvsfBarGraphQPhase.CScale.YMax = 0;
            m_codeDomainOvsfBarGraphQPhase.CScale.YMin = -1 * yRangeValue;
            m_codeDomainOvsfBarGraphQPhase.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;

            // update y ref value annot
            m_codeDomainOvsfBarGraphIPhase.YRef.UnitType = YUnitType.Ratio;
            m_codeDomainOvsfBarGraphIPhase.YRef.Value = yRefValue;

            // setup y div annotations
            this.SetupYDivScale();
        }

        /// <summary>
        /// Applies the same code-span window to both graphs. With Start 0 and Stop 63, the X range
        /// is 0..64, so the last code still gets a bar one unit wide. Data index i maps to code i
        /// through XFirst 0 and XDelta 1.
        /// </summary>
        private void SetupXScale()
        {
            // left = start
            // right = stop
            // Get current start and stop settings
            double xMax = m_codeSpanStopCodeNumber.Value;
            double xMin = m_codeSpanStartCodeNumber.Value;

            double offset = 0;
            double delta = 1;
            double xLeftValue = xMin;
            double xRightValue = xMax;

            // two graphs need to set up the same range
            m_codeDomainOvsfBarGraphIPhase.SetUpXRange(xMin, xMax + delta);
            m_codeDomainOvsfBarGraphQPhase.SetUpXRange(xMin, xMax + delta);

            // adjust graph parameters
            m_codeDomainOvsfBarGraphIPhase.CScale.XStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            m_codeDomainOvsfBarGraphIPhase.CScale.LimitData = ScaleLimitType.Both;
            m_codeDomainOvsfBarGraphIPhase.CScale.XDataMax = xMax;
            m_codeDomainOvsfBarGraphIPhase.CScale.XDataMin = xMin;

            m_codeDomainOvsfBarGraphQPhase.CScale.XStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            m_codeDomainOvsfBarGraphQPhase.CScale.LimitData = ScaleLimitType.Both;
            m_codeDomainOvsfBarGraphQPhase.CScale.XDataMax = xMax;
            m_codeDomainOvsfBarGraphQPhase.CScale.XDataMin = xMin;

            // set up x range for both graphs
            m_codeDomainOvsfBarGraphIPhase.CData[0].XFirst = offset;
            m_codeDomainOvsfBarGraphIPhase.CData[0].XDelta = delta;
            m_codeDomainOvsfBarGraphQPhase.CData[0].XFirst = offset;
            m_codeDomainOvsfBarGraphQPhase.CData[0].XDelta = delta;

            m_codeDomainOvsfBarGraphIPhase.XLeftText.Value = xLeftValue;
            m_codeDomainOvsfBarGraphQPhase.XLeftText.Value = xLeftValue;
            m_codeDomainOvsfBarGraphIPhase.XRightText.Value = xRightValue;
            m_codeDomainOvsfBarGraphQPhase.XRightText.Value = xRightValue;

            // The midpoint is truncated to an integer code. For 0 and 63 the result is (int)31.5,
            // which is 31. Only the Q graph shows the centre label.
            double xMiddle = (int)((xLeftValue + xRightValue) / 2.0);
            m_codeDomainOvsfBarGraphQPhase.XCenterText.Value = xMiddle;
        }

        /// <summary>
        /// this method set up Y part of both IQ bargraphs
        /// </summary>
        private void SetupYDivScale()
        {
            double yRefValue = m_yScaleRef.Value;
            double yRangeValue = m_yScaleDiv.Value;

            // set up for graph I
            m_codeDomainOvsfBarGraphIPhase.Graticule.AnnotUnit = "";
            // The array length follows the graticule's own YDivision, while the Q formula below
            // uses NUM_OF_DIVS. Its labels therefore reach Ref exactly only when these two are
            // equal.
            double[] valuesI = new double[m_codeDomainOvsfBarGraphIPhase.Graticule.YDivision + 1];
            for (int i = 0; i < valuesI.Length; i++)
            {
                valuesI[i] = yRefValue - (yRangeValue * i);
            }

            m_codeDomainOvsfBarGraphIPhase.Graticule.YAnnotValues = valuesI;

            // set for graph Q
            m_codeDomainOvsfBarGraphQPhase.Graticule.AnnotUnit = "";
            double[] valuesQ = new double[m_codeDomainOvsfBarGraphQPhase.Graticule.YDivision + 1];
            for (int i = 0; i < valuesQ.Length; i++)
            {
                valuesQ[i] = yRefValue - (yRangeValue * (NUM_OF_DIVS - i));
            }

            m_codeDomainOvsfBarGraphQPhase.Graticule.YAnnotValues = valuesQ;
        }

        /// <summary>
        /// Turns interleaved power values into bar heights for one channel. isNormal selects the
        /// even (I) entries and a positive height; otherwise it selects the odd (Q) entries and
        /// negates the height. The height is range minus ClipAsPositive(ref minus value). For
        /// example, with Div 10, Ref 0 and a value of -30: 100 - 30 = 70 for I, or -70 for Q.
        /// </summary>
        private void TraceToDrawdata(SAListValue<double> traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef, bool isNormal)
        {
            // No usable data means a null vector, fewer than 512 entries, or a PRACH preamble EVM
            // setup. In that case, 256 points are filled with a sentinel whose sign is opposite to
            // the plotted range: -999 for I, 999 for Q.
            if (traceListValue == null || traceListValue.Length < CodeDomainBarGraphIqPhase.BASE_CODE_LENGTH_DOWNLINK || DisplayUtilities.IsPrachPreambleEVM(m_data))
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, CodeDomainBarGraphIqPhase.BASE_CODE_LENGTH_UPLINK);
                double drawValue = isNormal ? -999 : 999;
                for (int i = 0; i < CodeDomainBarGraphIqPhase.BASE_CODE_LENGTH_UPLINK; i++)
                    drawData[i] = drawValue;
                return;
            }

            int numOfDrawData = traceListValue.Length / 2;
            WcdmaCommonUtil.AllocateArray(ref drawData, numOfDrawData);

            if (isNormal)
            {
                for (int i = 0; i < numOfDrawData; i++)
                    drawData[i] = ((yDiv * numOfDivs) - WcdmaCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(traceListValue[2 * i])));
            }
            else
            {
                for (int i = 0; i < numOfDrawData; i++)
                    drawData[i] = -((yDiv * numOfDivs) - WcdmaCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(traceListValue[2 * i + 1])));
            }
        }

        /// <summary>
        /// Handler for new slot results. The work runs on the UI thread and does nothing if any
        /// result parameter or value is missing, or if any vector is shorter than 512.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (m_activeStatesVector == null || m_symbolWidthVector == null || m_cdpVector == null)
                    return;

                // validate the programming setting
                bool isNoError = true;

                // read in the data.
                SAListValue<double> cdpVector = this.m_cdpVector.Value;
                SAListValue<double> activeStatesVector = this.m_activeStatesVector.Value;
                SAListValue<double> symbolWidthVector = this.m_symbolWidthVector.Value;

                if (activeStatesVector == null || symbolWidthVector == null
                    || cdpVector == null
                    || activeStatesVector.Length < BASE_CODE_LENGTH_DOWNLINK
                    || symbolWidthVector.Length < BASE_CODE_LENGTH_DOWNLINK
                    || cdpVector.Length < BASE_CODE_LENGTH_DOWNLINK)
                    return;

                // update bar graph
                int barLength = activeStatesVector.Length / 2;
                WcdmaCommonUtil.AllocateArray(ref m_barsIPhase, barLength);
                WcdmaCommonUtil.AllocateArray(ref m_barsQPhase, barLength);
                WcdmaCommonUtil.AllocateArray(ref m_barToColorsI, barLength);
                WcdmaCommonUtil.AllocateArray(ref m_barToColorsQ, barLength);

                for (int i = 0; i < barLength; i++)
                {
                    // always using the continuous results.
                    m_barsIPhase[i] = WcdmaCommonUtil.CalcBarValue(CodeDomainBarGraphIqPhase.MAX_CODE_LEVEL_UPLINK, Convert.ToInt32(symbolWidthVector[2 * i]));
                    m_barsQPhase[i] = WcdmaCommonUtil.CalcBarValue(CodeDomainBarGraphIqPhase.MAX_CODE_LEVEL_UPLINK, Convert.ToInt32(symbolWidthVector[2 * i + 1]));
                    m_barToColorsI[i] = isNoError ? Convert.ToInt32(activeStatesVector[2 * i]) : 0;
                    m_barToColorsQ[i] = isNoError ? Convert.ToInt32(activeStatesVector[2 * i + 1]) : 0;
                }

                // setup draw data
                TraceToDrawdata(cdpVector, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true);
                TraceToDrawdata(cdpVector, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false);

                // setup y scale
                SetupYScale();

                // setup x scale
                SetupXScale();

                // set up draw engine data
                m_codeDomainOvsfBarGraphIPhase.CData.Bars = m_barsIPhase;
                m_codeDomainOvsfBarGraphQPhase.CData.Bars = m_barsQPhase;
                m_codeDomainOvsfBarGraphIPhase.CData.BarBase = (short)MAX_CODE_LEVEL_UPLINK;
                m_codeDomainOvsfBarGraphQPhase.CData.BarBase = (short)MAX_CODE_LEVEL_UPLINK;
                m_codeDomainOvsfBarGraphIPhase.CData.BarToColors = m_barToColorsI;
                m_codeDomainOvsfBarGraphQPhase.CData.BarToColors = m_barToColorsQ;
                m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length);
                m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length);

                m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Automatic);
                m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Automatic);

                // show slot number
                int dispSlotNum = m_sresFirstSlotNumber.Value + m_measOffset.Value;
                m_codeDomainOvsfBarGraphQPhase.SlotNumberText.UseExternalFormat = true;
                m_codeDomainOvsfBarGraphQPhase.SlotNumberText.FormatedString = "Slot# " + (dispSlotNum > -999 ? dispSlotNum.ToString() : INVALID_TEXT);

                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.UseExternalFormat = true;
                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Scramble Code " + m_scrambleCode.Value.ToString();

                // Resize runs after the texts are set, so the half-height layout is reapplied on
                // every update, before both graphs are invalidated.
                Resize();

                // invalidate graph
                m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
                m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
            }
            );
        }

        /// <summary>
        /// Restores the GreenYellow trace color on any graph using the default theme. It then runs
        /// a quick refresh followed by an automatic refresh on both graphs, and raises
        /// TraceRefreshed last, so subscribers see the refreshed graphs.
        /// </summary>
        private void RefreshAll()
        {
            if (m_codeDomainOvsfBarGraphIPhase.Themes.CurrentValue == ColorThemes.Type.Defaults)
            {
                m_codeDomainOvsfBarGraphIPhase.Traces[0].NormalColor = Color.GreenYellow;
            }

            if (m_codeDomainOvsfBarGraphQPhase.Themes.CurrentValue == ColorThemes.Type.Defaults)
            {
                m_codeDomainOvsfBarGraphQPhase.Traces[0].NormalColor = Color.GreenYellow;
            }

            m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Quick);
            m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Quick);
            m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Automatic);
            m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Automatic);

            if (TraceRefreshed != null)
            {
                this.TraceRefreshed(this, EventArgs.Empty);
            }
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            // Only a refresh of type TraceResults does anything; other refresh types are ignored.
            RefreshEventArgs rea = (RefreshEventArgs)e;
            if (rea != null)
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    switch (rea.RefreshType)
                    {
                        case "TraceResults":
                            this.RefreshAll();
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// On a Y scale change, the stored bars are kept, but the heights are recomputed from the
        /// CDP vector fetched fresh from the dictionary. The draw engine is reloaded before
        /// SetupYScale and RefreshAll, so the new scale never draws old heights.
        /// </summary>
        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            if (IsMobile())
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                    {
                        SAListParameter<double> cdpResult = m_data.SafeGet<SAListParameter<double>>("CDP Vector of Single Slot");

                        //First update the trace data and then refresh.
                        TraceToDrawdata(cdpResult.Value, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true);
                        TraceToDrawdata(cdpResult.Value, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false);
                        m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length);
                        m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length);

                        SetupYScale();
                        RefreshAll();
                    });
            }
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_codeDomainOvsfBarGraphIPhase.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
            });
        }

        /// <summary>
        /// A code-span change only moves the X window. Bars and heights are left as they are, and
        /// the graphs are then refreshed.
        /// </summary>
        public void CodeSpanRange_ValueChanged(object sender, EventArgs e)
        {
            if (IsMobile())
            {
                ControlsHelper.SafeBeginInvoke(this, delegate() { SetupXScale(); RefreshAll(); });
            }
        }

        /// <summary>
        /// Writes the same scramble-code label that OnTraceDataUpdate writes, without waiting for
        /// new trace data.
        /// </summary>
        public void ScrambleCode_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.UseExternalFormat = true;
                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Scramble Code " + m_scrambleCode.Value.ToString();
            });
        }

        /// <summary>
        /// Maps the selected theme to a bar color pair, a graph color theme and a dirty-marker text
        /// color, applied the same way to both graphs. Flat and FlatAlternate share one setting,
        /// and any unlisted value falls back to the default colors.
        /// </summary>
        private void Themes_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    switch ((Themes)m_themes.Value)
                    {
                        case Themes.Default:
                        default:
                            m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColors);
                            m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors);
                            m_codeDomainOvsfBarGraphIPhase.Themes.CurrentValue = ColorThemes.Type.Defaults;
                            m_codeDomainOvsfBarGraphQPhase.Themes.CurrentValue = ColorThemes.Type.Defaults;
                            m_codeDomainOvsfBarGraphIPhase.DirtyMarker.TextColor = Color.Yellow;
                            m_codeDomainOvsfBarGraphQPhase.DirtyMarker.TextColor = Color.Yellow;
                            break;

                        case Themes.ThreeDMetal:
                            m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColors3DM);
                            m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors3DM);
                            m_codeDomainOvsfBarGraphIPhase.Themes.CurrentValue = ColorThemes.Type.ThreeDMetal;
                            m_codeDomainOvsfBarGraphQPhase.Themes.CurrentValue = ColorThemes.Type.ThreeDMetal;
                            m_codeDomainOvsfBarGraphIPhase.DirtyMarker.TextColor = Color.White;
                            m_codeDomainOvsfBarGraphQPhase.DirtyMarker.TextColor = Color.White;
                            break;

                        case Themes.Flat:
                        case Themes.FlatAlternate:
                            m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColorsFlat);
                            m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColorsFlat);
                            m_codeDomainOvsfBarGraphIPhase.Themes.CurrentValue = ColorThemes.Type.Flat;
                            m_codeDomainOvsfBarGraphQPhase.Themes.CurrentValue = ColorThemes.Type.Flat;
                            m_codeDomainOvsfBarGraphIPhase.DirtyMarker.TextColor = Color.Orange;
                            m_codeDomainOvsfBarGraphQPhase.DirtyMarker.TextColor = Color.Orange;
                            break;

                        case Themes.FlatMono:
                            m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColorsFlatM);
                            m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColorsFlatM);
                            m_codeDomainOvsfBarGraphIPhase.Themes.CurrentValue = ColorThemes.Type.FlatMono;
                            m_codeDomainOvsfBarGraphQPhase.Themes.CurrentValue = ColorThemes.Type.FlatMono;
                            m_codeDomainOvsfBarGraphIPhase.DirtyMarker.TextColor = Color.Black;
                            m_codeDomainOvsfBarGraphQPhase.DirtyMarker.TextColor = Color.Black;
                            break;
                    }
                });
        }

        private delegate void TraceUpdateDel(object sender, EventArgs e);
        private delegate void ValueChangedDel(object sender, EventArgs e);
        #endregion

        #region IResourceManager Members

        /// <summary>
        /// Re-binds the three result vectors cleared by ReleaseResources. Until this runs,
        /// OnTraceDataUpdate returns early without drawing.
        /// </summary>
        public void PrepareResources()
        {
            m_cdpVector = m_data.SafeGet<SAListParameter<double>>("CDP Vector of Single Slot");
            m_symbolWidthVector = m_data.SafeGet<SAListParameter<double>>("Symbol Width of Single Slot");
            m_activeStatesVector = m_data.SafeGet<SAListParameter<double>>("Active State of Single Slot");
        }

        /// <summary>
        /// Drops all cached arrays and result bindings. The next update reallocates the arrays
        /// through AllocateArray, which receives the null references.
        /// </summary>
        public void ReleaseResources()
        {
            m_barsIPhase = null;
            m_barsQPhase = null;
            m_barToColorsI = null;
            m_barToColorsQ = null;
            m_drawDataI = null;
            m_drawDataQ = null;

            m_cdpVector = null;
            m_symbolWidthVector = null;
            m_activeStatesVector = null;

            m_codeDomainOvsfBarGraphIPhase.Traces.ReleaseResources();
            m_codeDomainOvsfBarGraphQPhase.Traces.ReleaseResources();
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised at the end of RefreshAll after both graphs have refreshed.
        /// </summary>
        public event EventHandler TraceRefreshed;

        #endregion

        public enum BarGraphTraceType
        {
            CodeDomainPower = 0,
            CodeDomainError,
        }
    }
}
