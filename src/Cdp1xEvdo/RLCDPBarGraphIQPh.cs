using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Graph;
using Keysight.Ccl.Core.Data;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Data;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [DesignerCategory("")]
    public class RLCDPBarGraphIQPh : ResultControl
    {
        #region Private Fields
        private Panel m_panelMain;
        /// <summary>
        /// The same colour arrays and draw order are handed to both graphs in InitializeGraph, so
        /// the two halves always match in colour.
        /// </summary>
        private Color[] m_drawColors = new Color[] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };
        private Color[] m_altColors = new Color[] { Color.Red, Color.Violet };
        /// <summary>
        /// Assigned as CDraw.Order on both graphs.
        /// </summary>
        private int[] m_drawOrder = new int[] { 1, 0 };
        private Color[] m_barColors = new Color[] { Color.Yellow, Color.Red, Color.Blue, Color.LightBlue };
        private Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_graphType = new Agilent.SA.Graph.DrawEngine.GraphDrawType[] { Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar };
        #endregion

        #region No user changes
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;
        public const int MAX_CODE_LEVEL_DOWNLINK = 9;
        /// <summary>
        /// GetBaseCodeLength picks 16 for subtype value 0 and for any unlisted value, and 32 for
        /// values 1 and 2. That length sets the X span and the minimum trace length of twice as
        /// many entries.
        /// </summary>
        public const int SUBTYPE01_BASE_CODE_LENGTH_UPLINK = 16;
        public const int SUBTYPE23_BASE_CODE_LENGTH_UPLINK = 32;
        public const int MAX_CODE_LEVEL_UPLINK = 5;
        public const int DEFAULT_CODE_RANGE = 64;
        /// <summary>
        /// The full bar height is NUM_OF_DIVS times the per-division scale; for example, 10 per
        /// division gives a full height of 100.
        /// </summary>
        public const int NUM_OF_DIVS = 10;

        /// <summary>
        /// DirtyFlag_ValueChanged mirrors this flag onto the DirtyMarker visibility of both graphs.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;

        /// <summary>
        /// Read only by IsMobile, which decides whether a code-span change rebuilds the X axis.
        /// </summary>
        protected IEnumParameter<RadioDevice> m_deviceSelection;

        // Active Channel
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;

        private IIntParameter m_codeSpanStartCodeNumber;
        private IIntParameter m_codeSpanStopCodeNumber;
        private IEnumParameter m_measType;
        private IEnumParameter m_SubType;
        /// <summary>
        /// Decides Walsh versus other ordering for bar widths and for marker group highlighting in
        /// DrawResults.
        /// </summary>
        private IEnumParameter m_codeOrder;

        private IIntParameter m_selectedMarker;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_consolidatedMarker;
        private IDoubleParameterArray m_markerAbsXArray;
        private IEnumParameterArray m_markerTraceArray;

        /// <summary>
        /// Per-bin bar widths and colour codes; they are resized through AllocateArray on each draw
        /// and nulled by ReleaseResources.
        /// </summary>
        private short[] m_barsIPhase = null;
        private short[] m_barsQPhase = null;
        /// <summary>
        /// Colour codes come from the L0Y list, and marker group highlighting can then overwrite
        /// some of them.
        /// </summary>
        private int[] m_barToColorsI = null;
        private int[] m_barToColorsQ = null;
        private double[] m_drawDataI = null;
        private double[] m_drawDataQ = null;
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphIPhase;
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphQPhase;

        private BarGraphTraceType m_barGraphTraceType;

        private IDataDictionary _data;

        /// <summary>
        /// DrawResults reads entries 2 or 13 (bar values), 3 (code numbers) and 4 (colour codes) of
        /// this array.
        /// </summary>
        SAListParameterArray<double> m_traceArray;
        IListParameter m_traceSymbolWidth;
        /// <summary>
        /// Added to m_TimeSlot to build the slot number shown on the Q graph.
        /// </summary>
        IDoubleParameter m_sresMeasOffsetSlotIndex;
        IIntParameter m_TimeSlot;
        /// <summary>
        /// Fetched under the same "CodeOrder" key as m_codeOrder; DrawResults uses it only to pick
        /// the Walsh/Ovsf label.
        /// </summary>
        IEnumParameter m_CodeOrder;
        #endregion
        #region add Event
        /// <summary>
        /// Raised from inside the posted RefreshAll delegate, after both graphs have flushed and
        /// redrawn.
        /// </summary>
        public event EventHandler TraceRefreshed;
        #endregion

        #region Public methods
        /// <summary>
        /// InitializeComponent has to run first, because setting the title and InitializeGraph both
        /// touch the graph fields it creates. Parameters are not fetched here; InitializeParameters
        /// has to be called separately.
        /// </summary>
        public RLCDPBarGraphIQPh(IDataDictionary data)
        {
            _data = data;
            InitializeComponent();
            m_barGraphTraceType = BarGraphTraceType.CodeDomainPower;
            m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Power";
            InitializeGraph();
        }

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

        /// <summary>
        /// Gives each graph one unscaled data series, so X positions come from XFirst/XDelta set in
        /// SetupXScale. Both graphs get identical colours, order, bar type and bar colours, and
        /// each is then told which phase it draws.
        /// </summary>
        public void InitializeGraph()
        {
            m_codeDomainOvsfBarGraphIPhase.CData.Count = 1;
            m_codeDomainOvsfBarGraphQPhase.CData.Count = 1;
            m_codeDomainOvsfBarGraphIPhase.CData[0].IsXScaled = false;
            m_codeDomainOvsfBarGraphQPhase.CData[0].IsXScaled = false;

            m_codeDomainOvsfBarGraphIPhase.CDraw.SetColor(m_drawColors);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetColor(m_drawColors);
            m_codeDomainOvsfBarGraphIPhase.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraphIPhase.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraphQPhase.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraphIPhase.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraphIPhase.CDraw.BarType = BarDrawType.Normal;
            m_codeDomainOvsfBarGraphQPhase.CDraw.BarType = BarDrawType.Normal;
            m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColors);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors);

            m_codeDomainOvsfBarGraphIPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.IPhaseGraph);
            m_codeDomainOvsfBarGraphQPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.QPhaseGraph);

            m_codeDomainOvsfBarGraphIPhase.Graticule.XDivision = 1;
            m_codeDomainOvsfBarGraphQPhase.Graticule.XDivision = 1;

            m_codeDomainOvsfBarGraphQPhase.YRef = null;
        }

        /// <summary>
        /// The name suffix selects the per-window scale parameters, for example YScaleDiv plus
        /// name. The other keys are shared. InitializeResultObjects runs last to fetch the result
        /// lists.
        /// </summary>
        public void InitializeParameters(string name)
        {   
            m_deviceSelection = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_yScaleDiv = _data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + name);
            m_yScaleRef = _data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + name);
            m_codeSpanStartCodeNumber = _data.SafeGet<IIntParameter>(NameStringDisplay.CodeSpan + NameStringDisplay.StartCodeNumber);
            m_codeSpanStopCodeNumber = _data.SafeGet<IIntParameter>(NameStringDisplay.CodeSpan + NameStringDisplay.StopCodeNumber);
            m_measType = _data.SafeGet<IEnumParameter>("MeasType");
            m_SubType = _data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            m_codeOrder = _data.SafeGet<IEnumParameter>("CodeOrder");
            m_selectedMarker = _data.SafeGet<IIntParameter>(RLNameStringMarker.SelectedMarker);
            m_markerStateArray = _data.SafeGet<IBooleanParameterArray>(RLNameStringMarker.MarkerState);
            m_consolidatedMarker = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.ConsolidatedMarker);
            m_markerAbsXArray = _data.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerAbsXPosition);
            m_markerTraceArray = _data.SafeGet<IEnumParameterArray>(RLNameStringMarker.MarkerTrace);
            m_dirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            InitializeResultObjects();
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Fetches the result lists DrawResults reads. m_traceSymbolWidth is fetched here and again
        /// in PrepareResources, because ReleaseResources nulls it.
        /// </summary>
        private void InitializeResultObjects()
        {
            m_traceArray = _data.SafeGet<SAListParameterArray<double>>(RLNameStringResults.TraceArray);
            m_traceSymbolWidth = _data.SafeGet<IListParameter>(RLNameStringResults.TraceSymbolWidth);
            m_sresMeasOffsetSlotIndex = _data.SafeGet<IDoubleParameter>("MeasOffset");
            m_TimeSlot = _data.SafeGet<IIntParameter>(RLNameStringResults.FirstPcgIndex);
            m_CodeOrder = _data.SafeGet<IEnumParameter>("CodeOrder");
        }

        /// <summary>
        /// Both Y parameters share one handler and both code-span parameters share another, so
        /// changing either value of a pair redoes the same work.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            EventConnectionManager.Add(m_yScaleDiv, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_codeSpanStartCodeNumber, CodeSpanRange_ValueChanged);
            EventConnectionManager.Add(m_codeSpanStopCodeNumber, CodeSpanRange_ValueChanged);
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
        }

        /// <summary>
        /// Detaches the same five parameters that InitializeEvents attached.
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            EventConnectionManager.Remove(m_yScaleDiv);
            EventConnectionManager.Remove(m_yScaleRef);
            EventConnectionManager.Remove(m_codeSpanStartCodeNumber);
            EventConnectionManager.Remove(m_codeSpanStopCodeNumber);
            EventConnectionManager.Remove(m_dirtyFlag);

        }

        /// <summary>
        /// Calls the three handlers directly with a null sender, so the graphs show the current
        /// scale, span and dirty state at once instead of waiting for the next value change.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            YScaleRange_ValueChanged(null, EventArgs.Empty);
            CodeSpanRange_ValueChanged(null, EventArgs.Empty);
            DirtyFlag_ValueChanged(null, EventArgs.Empty);
        }

        protected override void InActivate()
        {
            base.InActivate();
        }
        #endregion
        #region Init Component
        private void InitializeComponent()
        {
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_codeDomainOvsfBarGraphQPhase = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.m_codeDomainOvsfBarGraphIPhase = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(720, 432);
            // 
            // m_panelMain
            // 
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
            this.m_codeDomainOvsfBarGraphQPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Default;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Default;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphQPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_codeDomainOvsfBarGraphQPhase.DataAsStrings = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraphQPhase.DataCount = 6;
            this.m_codeDomainOvsfBarGraphQPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DebugMask = 0;
            this.m_codeDomainOvsfBarGraphQPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphQPhase.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_codeDomainOvsfBarGraphQPhase.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphQPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraphQPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_codeDomainOvsfBarGraphQPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Point;
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_codeDomainOvsfBarGraphQPhase.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphQPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphQPhase.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraphQPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_codeDomainOvsfBarGraphQPhase.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraphQPhase.GridXTicks = 10;
            this.m_codeDomainOvsfBarGraphQPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_codeDomainOvsfBarGraphQPhase.GridYTicks = 10;
            this.m_codeDomainOvsfBarGraphQPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphQPhase.Location = new System.Drawing.Point(0, 216);
            this.m_codeDomainOvsfBarGraphQPhase.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphQPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraphQPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Arrow;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphQPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.Name = "m_codeDomainOvsfBarGraphQPhase";
            this.m_codeDomainOvsfBarGraphQPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphQPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Default;
            this.m_codeDomainOvsfBarGraphQPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraphQPhase.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraphQPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Default;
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
            this.m_codeDomainOvsfBarGraphIPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Default;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Default;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphIPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_codeDomainOvsfBarGraphIPhase.DataAsStrings = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraphIPhase.DataCount = 6;
            this.m_codeDomainOvsfBarGraphIPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DebugMask = 0;
            this.m_codeDomainOvsfBarGraphIPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphIPhase.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_codeDomainOvsfBarGraphIPhase.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphIPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            this.m_codeDomainOvsfBarGraphIPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraphIPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_codeDomainOvsfBarGraphIPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Normal;
            this.m_codeDomainOvsfBarGraphIPhase.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Point;
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Normal;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Normal;
            this.m_codeDomainOvsfBarGraphIPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_codeDomainOvsfBarGraphIPhase.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphIPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphIPhase.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraphIPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_codeDomainOvsfBarGraphIPhase.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraphIPhase.GridXTicks = 10;
            this.m_codeDomainOvsfBarGraphIPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_codeDomainOvsfBarGraphIPhase.GridYTicks = 10;
            this.m_codeDomainOvsfBarGraphIPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphIPhase.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraphIPhase.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphIPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraphIPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Arrow;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphIPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.Name = "m_codeDomainOvsfBarGraphIPhase";
            this.m_codeDomainOvsfBarGraphIPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphIPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Normal;
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Default;
            this.m_codeDomainOvsfBarGraphIPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Normal;
            this.m_codeDomainOvsfBarGraphIPhase.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraphIPhase.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraphIPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Default;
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
        /// <summary>
        /// Exposes the I-phase graph so callers can reach its markers and settings.
        /// </summary>
        public CodeDomainOvsfBarGraph CdpOvsfGraphIPhase
        {
            get { return m_codeDomainOvsfBarGraphIPhase; }
        }

        /// <summary>
        /// Exposes the Q-phase graph, which carries the slot number and code-order labels.
        /// </summary>
        public CodeDomainOvsfBarGraph CdpOvsfGraphQPhase
        {
            get { return m_codeDomainOvsfBarGraphQPhase; }
        }

        /// <summary>
        /// Each graph gets half the control height by integer division, so an odd height loses a
        /// pixel; for example, 433 gives 216 for each graph.
        /// </summary>
        public void Resize()
        {
            m_codeDomainOvsfBarGraphIPhase.Size = new Size(Width, Height / 2);
            m_codeDomainOvsfBarGraphQPhase.Size = new Size(Width, Height / 2);
        }

        /// <summary>
        /// Converts the subtype enum value to an int before the switch. This length drives the X
        /// span and the minimum list length checked in DrawResults and TraceToDrawdata.
        /// </summary>
        private int GetBaseCodeLength()
        {
            int baseCodeLength = 0;

            switch (Convert.ToInt32(m_SubType.Value))
            {
                case 0:
                    baseCodeLength = SUBTYPE01_BASE_CODE_LENGTH_UPLINK;
                    break;
                case 1:
                case 2:
                    baseCodeLength = SUBTYPE23_BASE_CODE_LENGTH_UPLINK;
                    break;
                default:
                    baseCodeLength = SUBTYPE01_BASE_CODE_LENGTH_UPLINK;
                    break;
            }

            return baseCodeLength;
        }

        /// <summary>
        /// True only when the radio device value is BTSPath.
        /// </summary>
        private bool IsMobile()
        {
            if (m_deviceSelection.Value == RadioDevice.BTSPath)
                return true;
            return false;
        }

        /// <summary>
        /// True only for the BtsRelativeCdp measurement type, which switches the reference unit to
        /// dBc; every other type uses dBm.
        /// </summary>
        private bool IsRelative()
        {
            if ((RLMeasType)m_measType.Value == RLMeasType.BtsRelativeCdp)
                return true;
            return false;
        }

        private void SetupYRefUnit()
        {
            if (IsRelative())
            {
                m_codeDomainOvsfBarGraphIPhase.YRef.UnitType = YUnitType.dBc;
            }
            else
            {
                m_codeDomainOvsfBarGraphIPhase.YRef.UnitType = YUnitType.dBm;
            }
        }

        private void SetupYScale()
        {
            double division = NUM_OF_DIVS * m_yScaleDiv.Value;
            double refValue = m_yScaleRef.Value;

            //IPhase
            m_codeDomainOvsfBarGraphIPhase.SetUpYRange(refValue - division, refValue);

            //QPhase
            m_codeDomainOvsfBarGraphQPhase.SetUpYRange(refValue, refValue - division);


            //IPhase
            m_codeDomainOvsfBarGraphIPhase.CScale.YMax = division;
            m_codeDomainOvsfBarGraphIPhase.CScale.YMin = (double)0;
            m_codeDomainOvsfBarGraphIPhase.CScale.YStyle = YAxisType.Default;


            //QPhase
            m_codeDomainOvsfBarGraphQPhase.CScale.YMax = (double)0;
            m_codeDomainOvsfBarGraphQPhase.CScale.YMin = (double)(-1 * division);
            m_codeDomainOvsfBarGraphQPhase.CScale.YStyle = YAxisType.Default;

            m_codeDomainOvsfBarGraphIPhase.YRef.Value = refValue;

            SetupYRefUnit();

            SetupYDivScale();

        }

        /// <summary>
        /// The span always runs from 0 to baseCodeLength - 1, and the code-span parameters only
        /// trigger this method. For a length of 32, codes run 0..31, the range is set to 0..32 so
        /// the last bar has width, and each bin advances by 1. The centre label on the Q graph is
        /// (0+31)/2 = 15.5, truncated to 15.
        /// </summary>
        private void SetupXScale()
        {
            int baseCodeLength = GetBaseCodeLength();

            int codeSpanStart = 0;
            int codeSpanStop = (int)(baseCodeLength - 1);

            double startCodeNum = codeSpanStart;
            double stopCodeNum = codeSpanStop;

            double x0 = 0;
            double dx = 1;

            m_codeDomainOvsfBarGraphIPhase.SetUpXRange(codeSpanStart, codeSpanStop + 1);
            m_codeDomainOvsfBarGraphQPhase.SetUpXRange(codeSpanStart, codeSpanStop + 1);

            m_codeDomainOvsfBarGraphIPhase.CScale.XStyle = XAxisType.Default;
            m_codeDomainOvsfBarGraphIPhase.CScale.LimitData = ScaleLimitType.Disable;
            m_codeDomainOvsfBarGraphIPhase.CScale.XDataMax = (double)codeSpanStop;
            m_codeDomainOvsfBarGraphIPhase.CScale.XDataMin = (double)codeSpanStart;

            m_codeDomainOvsfBarGraphQPhase.CScale.XStyle = XAxisType.Default;
            m_codeDomainOvsfBarGraphQPhase.CScale.LimitData = ScaleLimitType.Disable;
            m_codeDomainOvsfBarGraphQPhase.CScale.XDataMax = (double)codeSpanStop;
            m_codeDomainOvsfBarGraphQPhase.CScale.XDataMin = (double)codeSpanStart;

            m_codeDomainOvsfBarGraphIPhase.CData[0].XFirst = x0;
            m_codeDomainOvsfBarGraphIPhase.CData[0].XDelta = dx;

            m_codeDomainOvsfBarGraphQPhase.CData[0].XFirst = x0;
            m_codeDomainOvsfBarGraphQPhase.CData[0].XDelta = dx;

            m_codeDomainOvsfBarGraphIPhase.XLeftText.Value = startCodeNum;
            m_codeDomainOvsfBarGraphQPhase.XLeftText.Value = startCodeNum;

            m_codeDomainOvsfBarGraphIPhase.XRightText.Value = stopCodeNum;
            m_codeDomainOvsfBarGraphQPhase.XRightText.Value = stopCodeNum;
            m_codeDomainOvsfBarGraphQPhase.XCenterText.Value = (int)((startCodeNum + stopCodeNum) / 2.0);
        }
        
        private void SetupYDivScale()
        {
            double refValue = m_yScaleRef.Value;
            double division = m_yScaleDiv.Value;

            //IPhase Graph
            m_codeDomainOvsfBarGraphIPhase.Graticule.AnnotUnit = "";
            double[] yAnnoValues = new double[m_codeDomainOvsfBarGraphIPhase.Graticule.YDivision + 1];
            for (int i = 0; i < yAnnoValues.Length; i++)
            {
                yAnnoValues[i] = refValue - division * i;
            }
            m_codeDomainOvsfBarGraphIPhase.Graticule.YAnnotValues = yAnnoValues;

            //QPhase Graph
            m_codeDomainOvsfBarGraphQPhase.Graticule.AnnotUnit = "";
            double[] yAnnoValuesQ = new double[m_codeDomainOvsfBarGraphQPhase.Graticule.YDivision + 1];
            for (int i = 0; i < yAnnoValuesQ.Length; i++)
            {
                yAnnoValuesQ[i] = refValue - (division) * (NUM_OF_DIVS - i);
            }
            m_codeDomainOvsfBarGraphQPhase.Graticule.YAnnotValues = yAnnoValuesQ;
        }

        private void TraceToDrawdata(Keysight.Ccl.Api.UI.ListValue traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef, bool isNormal)
        {
            int baseCodeLength = 0;

            baseCodeLength = GetBaseCodeLength();
            if (traceListValue == null || traceListValue.Length < baseCodeLength * 2)
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, baseCodeLength);
                for (int i = 0; i < baseCodeLength; i++)
                    drawData[i] = -999;

                return;
            }
            // There is one bin per pair, so the output can be longer than the base length when the
            // list is.
            int totalbins = traceListValue.Length / 2;
            WcdmaCommonUtil.AllocateArray(ref drawData, totalbins);
            if (isNormal)
            {
                for (int i = 0; i < totalbins; i++)
                {
                    drawData[i] = (yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - System.Convert.ToDouble(traceListValue[2 * i]))); //show postive values
                }
            }
            else
            {
                for (int i = 0; i < totalbins; i++)
                {
                    drawData[i] = -(yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - System.Convert.ToDouble(traceListValue[2 * i + 1]))); //show negative values
                }
            }
        }

        /// <summary>
        /// List 2 is used for code-domain power and list 13 for every other trace type.
        /// </summary>
        private Keysight.Ccl.Api.UI.ListValue GetCdxListValue()
        {
            Keysight.Ccl.Api.UI.ListValue cdp;

            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
                cdp = m_traceArray[2].Value;
            else
                cdp = m_traceArray[13].Value;
            return cdp;
        }

        /// <summary>
        /// Returns without touching the graphs if the symbol-width list is missing or any of the
        /// three lists has fewer than twice the base length of entries, so the previous picture
        /// stays. Otherwise it builds widths, colours and marker highlights, then heights and
        /// scales, and then pushes everything to both graphs.
        /// </summary>
        public void DrawResults()
        {
            if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null)
                return;
            Keysight.Ccl.Api.UI.ListValue cdpL0Y = m_traceArray[4].Value;
            Keysight.Ccl.Api.UI.ListValue cdpL0X = m_traceSymbolWidth.Value;
            Keysight.Ccl.Api.UI.ListValue cdp = GetCdxListValue();
            int baseCodeLength = GetBaseCodeLength();

            if ((cdpL0Y == null) ||
                (cdpL0X == null) ||
                (cdp == null) ||
                cdpL0Y.Length < baseCodeLength * 2 ||
                cdpL0X.Length < baseCodeLength * 2 ||
                cdp.Length < baseCodeLength * 2)
            {
                return;
            }
            // The bin count comes from the colour list, and each bin reads pair i of the other
            // lists.
            int totalBins = cdpL0Y.Length / 2;
            WcdmaCommonUtil.AllocateArray(ref m_barsIPhase, totalBins);
            WcdmaCommonUtil.AllocateArray(ref m_barsQPhase, totalBins);
            WcdmaCommonUtil.AllocateArray(ref m_barToColorsI, totalBins);
            WcdmaCommonUtil.AllocateArray(ref m_barToColorsQ, totalBins);
            // In Walsh order every bar gets CalcBarValue(5, 1). In any other order, each phase's
            // width comes from its own entry in the symbol-width pair.
            for (int i = 0; i < totalBins; i++)
            {
                //bars to show
                if (((CodeOrder)(m_codeOrder).Value) == CodeOrder.Walsh)
                {
                    m_barsIPhase[i] = WcdmaCommonUtil.CalcBarValue(5, 1);
                    m_barsQPhase[i] = WcdmaCommonUtil.CalcBarValue(5, 1);
                }
                else
                {
                    m_barsIPhase[i] = WcdmaCommonUtil.CalcBarValue(5, Convert.ToInt32(cdpL0X[2 * i]));
                    m_barsQPhase[i] = WcdmaCommonUtil.CalcBarValue(5, Convert.ToInt32(cdpL0X[2 * i + 1]));
                }

                //bar colors to show
                m_barToColorsI[i] = Convert.ToInt32(cdpL0Y[2 * i]);
                m_barToColorsQ[i] = Convert.ToInt32(cdpL0Y[2 * i + 1]);
            }
            // Marker highlighting needs all of the following: the graph's selected marker matches
            // the parameter, that marker is on (the arrays are zero-based, hence -1), the order is
            // Walsh, and consolidated markers are enabled.
            if (m_codeDomainOvsfBarGraphIPhase.Markers.SelectedMarkerNum == m_selectedMarker.Value &&
                m_markerStateArray[m_selectedMarker.Value - 1].Value &&
                ((CodeOrder)(m_codeOrder).Value) == CodeOrder.Walsh &&
                m_consolidatedMarker.Value)
            {
                RLMarkerTrace traceTypeValue = (RLMarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
                if (((m_codeDomainOvsfBarGraphIPhase.Name == RLNameStringDisplay.GraphCodeDomainPower) && (traceTypeValue == RLMarkerTrace.CdpIPhaseL0Y)) ||
                    ((m_codeDomainOvsfBarGraphIPhase.Name == RLNameStringDisplay.GraphCodeDomainError) && (traceTypeValue == RLMarkerTrace.CdeIPhaseL0Y)))
                {

                    int binIndex = (int)m_markerAbsXArray[m_selectedMarker.Value - 1].Value;
                    int codeIndex = (int)(m_markerAbsXArray[m_selectedMarker.Value - 1].Value * 2);
                    if (binIndex >= 0 && binIndex < totalBins)
                    {
                        // A width of 1 leaves the colours unchanged; wider codes mark their start
                        // bin and every related bin.
                        int width = Convert.ToInt32(cdpL0X[codeIndex]);
                        if (width > 1)
                        {
                            Keysight.Ccl.Api.UI.ListValue cdpL0CN = m_traceArray[3].Value;
                            //show all the begining indexes with bar colors alternating
                            int codeNumber = Convert.ToInt32(cdpL0CN[codeIndex]);
                            // Related bins sit codeLevel apart and wrap modulo the bin count. With
                            // bin 3, width 4, level 8 and 32 bins, bin 3 becomes SYM_POINT and
                            // bins 11, 19 and 27 become LIGHT.
                            int codeLevel = CalculateUtil.GetCodeLevel(codeNumber);
                            if ((codeIndex % 2) == 0)
                            {
                                m_barToColorsI[binIndex] = (int)CodeDomainOvsfBarGraph.BarType.SYM_POINT;
                                for (int i = 1; i < width; i++)
                                {
                                    int index = (binIndex + i * codeLevel) % totalBins;
                                    m_barToColorsI[index] = (int)CodeDomainOvsfBarGraph.BarType.LIGHT;
                                }
                            }
                            else
                            {
                                m_barToColorsQ[binIndex] = (int)CodeDomainOvsfBarGraph.BarType.SYM_POINT;
                                for (int i = 1; i < width; i++)
                                {
                                    int index = (binIndex + i * codeLevel) % totalBins;
                                    m_barToColorsQ[index] = (int)CodeDomainOvsfBarGraph.BarType.LIGHT;
                                }
                            }

                        }
                    }
                }

            }
            // Draw Graph 
            TraceToDrawdata(cdp, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true);
            TraceToDrawdata(cdp, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false);

            // Scales are set after the heights, and this call also refreshes the Y reference value
            // and the annotations.
            SetupYScale();

            SetupXScale();

            m_codeDomainOvsfBarGraphIPhase.CData.Bars = m_barsIPhase;
            m_codeDomainOvsfBarGraphQPhase.CData.Bars = m_barsQPhase;

            // Bars not overridden by a colour code are drawn as NORMAL.
            m_codeDomainOvsfBarGraphIPhase.CData.BarBase = (short)CodeDomainOvsfBarGraph.BarType.NORMAL;
            m_codeDomainOvsfBarGraphQPhase.CData.BarBase = (short)CodeDomainOvsfBarGraph.BarType.NORMAL;

            m_codeDomainOvsfBarGraphIPhase.CData.BarToColors = m_barToColorsI;
            m_codeDomainOvsfBarGraphQPhase.CData.BarToColors = m_barToColorsQ;

            // Hands each graph its whole height array; the length passed matches the array so no
            // stale tail is drawn.
            m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length, 0);
            m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length, 0);

            m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Normal);
            m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Normal);
            m_codeDomainOvsfBarGraphQPhase.SlotNumberText.UseExternalFormat = true;
            // The slot is the measurement offset plus the first PCG index, shown modulo 16; for
            // example, 3 + 14 = 17 shows "Slot#1".
            float slotNumber = (float)m_sresMeasOffsetSlotIndex.Value + m_TimeSlot.Value;
            m_codeDomainOvsfBarGraphQPhase.SlotNumberText.FormatedString = "Slot#" + (slotNumber%16f).ToString();
            m_codeDomainOvsfBarGraphQPhase.ScrambleCode.UseExternalFormat = true;
            // An Ovsf value shows "Ovsf " and any other value shows "Walsh".
            if ((Agilent.SA.Graph.DrawEngine.CodeOrderType)(m_CodeOrder.Value) == Agilent.SA.Graph.DrawEngine.CodeOrderType.Ovsf)
            {
                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Ovsf ";
            }
            else
            {
                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Walsh";
            }
            // Sizes are reapplied on every draw, so each graph keeps half of the current control
            // height.
            Resize();

            SetupYRefUnit();

            m_codeDomainOvsfBarGraphIPhase.Invalidate();
            m_codeDomainOvsfBarGraphQPhase.Invalidate();

            RefreshAll();
        }

        private delegate void RefreshAllDel();

        private void RefreshAll()
        {
            // Since we are running analyze from a worker thread
            // refreshes to the swept SA see that as from a worker thread 
            // and require the delegation
            ControlsHelper.SafeBeginInvoke(this.m_codeDomainOvsfBarGraphIPhase, new MethodInvoker(delegate
            {
                m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Flush);
                m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Flush);

                m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Normal);
                m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Normal);
                if (TraceRefreshed != null)
                    TraceRefreshed(this, EventArgs.Empty);
            }));
        }

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs rea = e as RefreshEventArgs;
            if (rea != null)
            {
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
                {
                    string refreshType = rea.RefreshType;
                    if (refreshType == "TraceResults")
                    {
                        RefreshAll();
                    }
                }));
            }
        }

        private delegate void ValueChangedDel(object sender, EventArgs e);

        /// <summary>
        /// Bar heights depend on the reference and the scale, so the heights are rebuilt from the
        /// current list, and then the scales and labels are rebuilt. Widths and colours are left as
        /// they were. A missing or short list gives base-length arrays of -999.
        /// </summary>
        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                Keysight.Ccl.Api.UI.ListValue cdp = GetCdxListValue();

                TraceToDrawdata(cdp, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true);
                TraceToDrawdata(cdp, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false);
                m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length, 0);
                m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length, 0);
                SetupYScale();
                RefreshAll();
            }));
        }

        /// <summary>
        /// The X axis is rebuilt only when IsMobile is true; for any other device the change is
        /// ignored.
        /// </summary>
        public void CodeSpanRange_ValueChanged(object sender, EventArgs e)
        {

            if (IsMobile())
            {
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
                {
                    SetupXScale();
                    RefreshAll();
                }));
            }

            return;
        }
        
        public void ScrambleCode_ValueChanged(object sender, EventArgs e)
        {
            
            return;
        }

        /// <summary>
        /// Mirrors the flag on both graphs and invalidates them; no trace data is touched.
        /// </summary>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                m_codeDomainOvsfBarGraphIPhase.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_codeDomainOvsfBarGraphIPhase.Invalidate();
                m_codeDomainOvsfBarGraphQPhase.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_codeDomainOvsfBarGraphQPhase.Invalidate();
            }));
        }

        /// <summary>
        /// ReleaseResources nulls this list, and DrawResults returns early while it is null, so
        /// this must run again before the next draw.
        /// </summary>
        public void PrepareResources()
        {
            m_traceSymbolWidth = _data.SafeGet<IListParameter>(RLNameStringResults.TraceSymbolWidth);
        }

        /// <summary>
        /// Drops the cached buffers and the symbol-width list, then releases both graphs' trace
        /// resources. AllocateArray re-creates the buffers on the next draw.
        /// </summary>
        public void ReleaseResources()
        {
            m_barsIPhase = null;
            m_barsQPhase = null;
            m_barToColorsI = null;
            m_barToColorsQ = null;
            m_drawDataI = null;
            m_drawDataQ = null;
            m_traceSymbolWidth = null;
            m_codeDomainOvsfBarGraphIPhase.Traces.ReleaseResources();
            m_codeDomainOvsfBarGraphQPhase.Traces.ReleaseResources();
        }

        public enum BarGraphTraceType
        {
            CodeDomainPower,
            CodeDomainError
        }

    }
}
