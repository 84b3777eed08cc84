/*
 * A two-panel code-domain bar display: the I-phase graph sits in the top panel of a fixed
 * horizontal split and the Q-phase graph in the bottom one, mirrored so that Q bars hang downward
 * from zero. InitializeParameters must run before InitializeEvents and Activate, because both
 * dereference the parameter fields it looks up by name in the data dictionary. OnResultsUpdated
 * runs auto-scaling, sets both axes, then fills the shared bar, color and height arrays from three
 * interleaved I/Q lists and hands them to both graphs. The Y-scale handlers rebuild only the
 * heights, and only when the radio device is Mobile. ReleaseResources drops the cached arrays, and
 * the next update rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Framework.Display;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Types;
using Keysight.SA.Data;
using ColorType = Xsa.Presentation.BaseColor.Color;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RhoCdma1xev {
    [System.ComponentModel.DesignerCategory("")]
    public class CodeDomainBarGraphIqPhase : ResultControl {
        #region constants
        public const int BASE_CODE_LENGTH_DOWNLINK = 128;
        public const int MAX_CODE_LEVEL_DOWNLINK = 7;
        public const int BASE_CODE_LENGTH_UPLINK = 256;
        public const int MAX_CODE_LEVEL_UPLINK = 7;
        public const int DEFAULT_CODE_RANGE = 64;
        /// <summary>
        /// Number of vertical divisions; the full Y span is NUM_OF_DIVS times the per-division
        /// value, so a division of 10 gives a span of 100.
        /// </summary>
        public const int NUM_OF_DIVS = 10;
        #endregion

        #region fields

        /// <summary>
        /// The four color arrays, the draw order and the graph type are given to the CDraw of both
        /// graphs in InitializeGraph, so the two panels look alike.
        /// </summary>
        private readonly Color[] m_drawColors = new Color[] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };
        private readonly Color[] m_altColors = new Color[] { Color.Red, Color.Violet };
        private readonly int[] m_drawOrder = new int[] { 1, 0 };
        private readonly Color[] m_barColors = new Color[] { Color.Yellow, Color.Red };
        private readonly GraphDrawType[] m_graphType = new GraphDrawType[] { GraphDrawType.Bar };

        private IDataDictionary _data;
        /// <summary>
        /// List that auto-scaling measures to find the trace's minimum and maximum power;
        /// GetCdxListValue reads the same key again on each call.
        /// </summary>
        private IListParameter m_trace;

        private IBooleanParameter m_dirtyFlag = null;
        protected IEnumParameter<RadioDevice> m_deviceSelection;
        private IDoubleParameter m_yScaleDiv = null;
        private IDoubleParameter m_yScaleRef = null;
        private IEnumParameter m_yScaleRefPos = null;
        private IBooleanParameter m_yScaleAuto = null;
        /// <summary>
        /// Cleared before each automatic write to the Y division or reference in UpdataYScale.
        /// </summary>
        private IBooleanParameter m_yScaleAutoChangeable;
        private IIntParameter m_xScaleDiv = null;
        private IIntParameter m_xScaleRef = null;
        private IEnumParameter m_xScaleRefPos = null;
        private IEnumParameter m_measType;
        private IEnumParameter m_CodeOrder;

        /// <summary>
        /// Per-code bar values from CalcBarValue, indexed like the active list; reused across
        /// updates and nulled by ReleaseResources.
        /// </summary>
        private short[] m_barsIPhase;
        private short[] m_barsQPhase;
        /// <summary>
        /// Per-code integers taken from the active list, truncated from double, given to the graphs
        /// as BarToColors.
        /// </summary>
        private int[] m_barToColorsI;
        private int[] m_barToColorsQ;
        private double[] m_drawDataI;
        private double[] m_drawDataQ;

        private System.Windows.Forms.SplitContainer m_splitContainer;
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphQPhase;
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphIPhase;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the controls and graph styling only; the parameter lookups happen later in
        /// InitializeParameters, so no parameter is touched here.
        /// </summary>
        public CodeDomainBarGraphIqPhase(IDataDictionary data)
            : base(data) {
            _data = data;

            this.InitializeComponent();

            this.m_codeDomainOvsfBarGraphIPhase.Graticule.XDivision = 1;
            this.m_codeDomainOvsfBarGraphQPhase.Graticule.XDivision = 1;

            // Only the top graph gets a title; the bottom graph keeps the empty title set in
            // InitializeComponent.
            this.m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Power";

            InitializeGraph();
        }
        public void InitializeGraph() {
            this.m_codeDomainOvsfBarGraphIPhase.CData.Count = 1;
            this.m_codeDomainOvsfBarGraphQPhase.CData.Count = 1;
            this.m_codeDomainOvsfBarGraphIPhase.CData[0].IsXScaled = false;
            this.m_codeDomainOvsfBarGraphQPhase.CData[0].IsXScaled = false;
            this.m_codeDomainOvsfBarGraphIPhase.CDraw.SetColor(this.m_drawColors);
            this.m_codeDomainOvsfBarGraphQPhase.CDraw.SetColor(this.m_drawColors);
            this.m_codeDomainOvsfBarGraphIPhase.CDraw.SetAltColors(this.m_altColors);
            this.m_codeDomainOvsfBarGraphQPhase.CDraw.SetAltColors(this.m_altColors);
            this.m_codeDomainOvsfBarGraphIPhase.CDraw.Order = this.m_drawOrder;
            this.m_codeDomainOvsfBarGraphQPhase.CDraw.Order = this.m_drawOrder;
            this.m_codeDomainOvsfBarGraphIPhase.CDraw.SetGraphType(this.m_graphType);
            this.m_codeDomainOvsfBarGraphQPhase.CDraw.SetGraphType(this.m_graphType);
            this.m_codeDomainOvsfBarGraphIPhase.CDraw.BarType = BarDrawType.Plain;
            this.m_codeDomainOvsfBarGraphQPhase.CDraw.BarType = BarDrawType.Plain;
            this.m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(this.m_barColors);
            this.m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(this.m_barColors);

            this.m_codeDomainOvsfBarGraphIPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.IPhase);
            this.m_codeDomainOvsfBarGraphQPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.QPhase);
            this.m_codeDomainOvsfBarGraphQPhase.YRef = null;
        }

        /// <summary>
        /// Resolves every parameter by its dictionary key; the name argument is not read. The
        /// bar-width list fetched here may be fetched again by PrepareResources and
        /// OnResultsUpdated.
        /// </summary>
        public void InitializeParameters(string name) {
            this.m_trace = this._data.SafeGet<IListParameter>(" SlotCDP_disp ");
            this.m_deviceSelection = this._data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            this.m_yScaleDiv = this._data.SafeGet<IDoubleParameter>("YScaleDivCDP");
            this.m_yScaleRef = this._data.SafeGet<IDoubleParameter>("YScaleRefCDP");
            this.m_yScaleRefPos = this._data.SafeGet<IEnumParameter>("YScaleRefPosCDP");
            this.m_yScaleAuto = this._data.SafeGet<IBooleanParameter>("YScaleAutoCDP");
            this.m_yScaleAutoChangeable = this._data.SafeGet<IBooleanParameter>("YScaleAutoChangeableCDP");
            this.m_xScaleDiv = this._data.SafeGet<IIntParameter>("XScaleDivCDP");
            this.m_xScaleRef = this._data.SafeGet<IIntParameter>("XScaleRefCDP");
            this.m_xScaleRefPos = this._data.SafeGet<IEnumParameter>("XScaleRefPosCDP");
            this.m_measType = this._data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
            this.m_CodeOrder = this._data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
            this.m_dirtyFlag = this._data.SafeGet<IBooleanParameter>("DirtyMarker");
            this.m_traceSymbolWidth = this._data.SafeGet<IListParameter>(" SlotCdpBarWidth_disp ");
        }

        /// <summary>
        /// Event connect.
        /// </summary>
        protected override void InitializeEvents() {
            // Division and reference changes both go to YScaleRangeValueChanged. The auto flag and
            // the reference position go to YScaleAutoChanged, so a change of position reruns
            // auto-scaling before the redraw.
            base.InitializeEvents();
            this.EventConnectionManager.Add(this.m_dirtyFlag, this.DirtyFlagValueChanged);
            this.EventConnectionManager.Add(this.m_yScaleDiv, this.YScaleRangeValueChanged);
            this.EventConnectionManager.Add(this.m_yScaleAuto, this.YScaleAutoChanged);
            this.EventConnectionManager.Add(this.m_yScaleRef, this.YScaleRangeValueChanged);
            this.EventConnectionManager.Add(this.m_yScaleRefPos, this.YScaleAutoChanged);
        }

        /// <summary>
        /// UnInitilize event connect.
        /// </summary>
        protected override void UnInitializeEvents() {
            // Removes exactly the five subscriptions added in InitializeEvents.
            base.UnInitializeEvents();
            this.EventConnectionManager.Remove(this.m_dirtyFlag);
            this.EventConnectionManager.Remove(this.m_yScaleDiv);
            this.EventConnectionManager.Remove(this.m_yScaleAuto);
            this.EventConnectionManager.Remove(this.m_yScaleRef);
            this.EventConnectionManager.Remove(this.m_yScaleRefPos);
        }

        /// <summary>
        /// Active this instance.
        /// </summary>
        protected override void Activate() {
            // Replays the handlers with a null sender so the display matches the current parameter
            // values at activation; the auto-scale handler runs last, after the range handler.
            base.Activate();
            this.DirtyFlagValueChanged(null, EventArgs.Empty);
            this.YScaleRangeValueChanged(null, EventArgs.Empty);
            this.YScaleAutoChanged(null, EventArgs.Empty);
        }

        #endregion

        #region InitializeComponent
        private void InitializeComponent() {
            Agilent.SA.Graph.UnitConversion unitConversionIPhase = new Agilent.SA.Graph.UnitConversion();
            Agilent.SA.Graph.UnitConversion unitConversionQPhase = new Agilent.SA.Graph.UnitConversion();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_codeDomainOvsfBarGraphIPhase = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.m_codeDomainOvsfBarGraphQPhase = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(800, 320);
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.ForeColor = System.Drawing.Color.Transparent;
            this.m_splitContainer.IsSplitterFixed = true;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_codeDomainOvsfBarGraphIPhase);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_codeDomainOvsfBarGraphQPhase);
            this.m_splitContainer.Size = new System.Drawing.Size(720, 432);
            this.m_splitContainer.SplitterDistance = 214;
            this.m_splitContainer.SplitterWidth = 1;
            this.m_splitContainer.TabIndex = 1;
            // 
            // m_codeDomainOvsfBarGraphIPhase
            // 
            this.m_codeDomainOvsfBarGraphIPhase.AllowDrop = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXColor = ((ColorType)(System.Drawing.Color.White));
            this.m_codeDomainOvsfBarGraphIPhase.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Unity));
            this.m_codeDomainOvsfBarGraphIPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYColor = ((ColorType)(System.Drawing.Color.White));
            this.m_codeDomainOvsfBarGraphIPhase.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Unity));
            this.m_codeDomainOvsfBarGraphIPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.BackColor = ((ColorType)(System.Drawing.Color.Black));
            this.m_codeDomainOvsfBarGraphIPhase.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Layout));
            this.m_codeDomainOvsfBarGraphIPhase.DataAsStrings = new string[] {
            ""};
            this.m_codeDomainOvsfBarGraphIPhase.DataCount = 18;
            this.m_codeDomainOvsfBarGraphIPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DebugMask = ((short)(0));
            this.m_codeDomainOvsfBarGraphIPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphIPhase.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_codeDomainOvsfBarGraphIPhase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_codeDomainOvsfBarGraphIPhase.DrawAltColor = ((ColorType)(System.Drawing.Color.Red));
            this.m_codeDomainOvsfBarGraphIPhase.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Plain));
            this.m_codeDomainOvsfBarGraphIPhase.DrawColor = ((ColorType)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_codeDomainOvsfBarGraphIPhase.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.ScatterPlot));
            this.m_codeDomainOvsfBarGraphIPhase.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.None));
            this.m_codeDomainOvsfBarGraphIPhase.DrawLineWidth = ((float)(0));
            this.m_codeDomainOvsfBarGraphIPhase.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Pixel));
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square));
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymColor = ((ColorType)(System.Drawing.Color.Lime));
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Normal));
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Normal));
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.None));
            this.m_codeDomainOvsfBarGraphIPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridBackColor = ((ColorType)(System.Drawing.Color.Black));
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderColor = ((ColorType)(System.Drawing.Color.Gray));
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Layout));
            this.m_codeDomainOvsfBarGraphIPhase.GridColor = ((ColorType)(System.Drawing.Color.Gray));
            this.m_codeDomainOvsfBarGraphIPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphIPhase.GridText = new string[] {
            ""};
            this.m_codeDomainOvsfBarGraphIPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
            this.m_codeDomainOvsfBarGraphIPhase.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraphIPhase.GridXTicks = ((short)(NUM_OF_DIVS));
            this.m_codeDomainOvsfBarGraphIPhase.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
            this.m_codeDomainOvsfBarGraphIPhase.GridYTicks = ((short)(NUM_OF_DIVS));
            this.m_codeDomainOvsfBarGraphIPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphIPhase.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraphIPhase.MkrColor = ((ColorType)(System.Drawing.Color.Red));
            this.m_codeDomainOvsfBarGraphIPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsCount = ((short)(0));
            this.m_codeDomainOvsfBarGraphIPhase.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle));
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.Name = "GraphCodeDomainPower";
            this.m_codeDomainOvsfBarGraphIPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphIPhase.NumOfTraces = 18;
            this.m_codeDomainOvsfBarGraphIPhase.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Normal));
            this.m_codeDomainOvsfBarGraphIPhase.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Linear));
            this.m_codeDomainOvsfBarGraphIPhase.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraphIPhase.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraphIPhase.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Normal));
            this.m_codeDomainOvsfBarGraphIPhase.SelectedMarker = ((short)(1));
            this.m_codeDomainOvsfBarGraphIPhase.SelectedTrace = ((short)(1));
            this.m_codeDomainOvsfBarGraphIPhase.Size = new System.Drawing.Size(720, 214);
            this.m_codeDomainOvsfBarGraphIPhase.TabIndex = 1;
            this.m_codeDomainOvsfBarGraphIPhase.Title = "";
            this.m_codeDomainOvsfBarGraphIPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_codeDomainOvsfBarGraphIPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_codeDomainOvsfBarGraphIPhase.YCenter = null;
            unitConversionIPhase.CurrentUnit = Agilent.SA.Types.YUnitType.Unity;
            this.m_codeDomainOvsfBarGraphIPhase.YUnitConversion = unitConversionIPhase;

            // 
            // m_codeDomainOvsfBarGraphQPhase
            // 
            this.m_codeDomainOvsfBarGraphQPhase.AllowDrop = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXColor = ((ColorType)(System.Drawing.Color.White));
            this.m_codeDomainOvsfBarGraphQPhase.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Unity));
            this.m_codeDomainOvsfBarGraphQPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYColor = ((ColorType)(System.Drawing.Color.White));
            this.m_codeDomainOvsfBarGraphQPhase.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Unity));
            this.m_codeDomainOvsfBarGraphQPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.BackColor = ((ColorType)(System.Drawing.Color.Black));
            this.m_codeDomainOvsfBarGraphQPhase.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Layout));
            this.m_codeDomainOvsfBarGraphQPhase.DataAsStrings = new string[] {
            ""};
            this.m_codeDomainOvsfBarGraphQPhase.DataCount = 18;
            this.m_codeDomainOvsfBarGraphQPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DebugMask = ((short)(0));
            this.m_codeDomainOvsfBarGraphQPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphQPhase.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_codeDomainOvsfBarGraphQPhase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_codeDomainOvsfBarGraphQPhase.DrawAltColor = ((ColorType)(System.Drawing.Color.Red));
            this.m_codeDomainOvsfBarGraphQPhase.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Plain));
            this.m_codeDomainOvsfBarGraphQPhase.DrawColor = ((ColorType)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_codeDomainOvsfBarGraphQPhase.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.ScatterPlot));
            this.m_codeDomainOvsfBarGraphQPhase.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.None));
            this.m_codeDomainOvsfBarGraphQPhase.DrawLineWidth = ((float)(0));
            this.m_codeDomainOvsfBarGraphQPhase.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Pixel));
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square));
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymColor = ((ColorType)(System.Drawing.Color.Lime));
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Normal));
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Normal));
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.None));
            this.m_codeDomainOvsfBarGraphQPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridBackColor = ((ColorType)(System.Drawing.Color.Black));
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderColor = ((ColorType)(System.Drawing.Color.Gray));
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Layout));
            this.m_codeDomainOvsfBarGraphQPhase.GridColor = ((ColorType)(System.Drawing.Color.Gray));
            this.m_codeDomainOvsfBarGraphQPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphQPhase.GridText = new string[] {
            ""};
            this.m_codeDomainOvsfBarGraphQPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
            this.m_codeDomainOvsfBarGraphQPhase.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraphQPhase.GridXTicks = ((short)(NUM_OF_DIVS));
            this.m_codeDomainOvsfBarGraphQPhase.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
            this.m_codeDomainOvsfBarGraphQPhase.GridYTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraphQPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphQPhase.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraphQPhase.MkrColor = ((ColorType)(System.Drawing.Color.Red));
            this.m_codeDomainOvsfBarGraphQPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsCount = ((short)(0));
            this.m_codeDomainOvsfBarGraphQPhase.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle));
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.Name = "GraphCodeDomainPower";
            this.m_codeDomainOvsfBarGraphQPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphQPhase.NumOfTraces = 18;
            this.m_codeDomainOvsfBarGraphQPhase.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Normal));
            this.m_codeDomainOvsfBarGraphQPhase.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Linear));
            this.m_codeDomainOvsfBarGraphQPhase.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraphQPhase.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraphQPhase.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Normal));
            this.m_codeDomainOvsfBarGraphQPhase.SelectedMarker = ((short)(1));
            this.m_codeDomainOvsfBarGraphQPhase.SelectedTrace = ((short)(1));
            this.m_codeDomainOvsfBarGraphQPhase.Size = new System.Drawing.Size(720, 217);
            this.m_codeDomainOvsfBarGraphQPhase.TabIndex = 0;
            this.m_codeDomainOvsfBarGraphQPhase.Title = "";
            this.m_codeDomainOvsfBarGraphQPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_codeDomainOvsfBarGraphQPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_codeDomainOvsfBarGraphQPhase.YCenter = null;
            unitConversionQPhase.CurrentUnit = Agilent.SA.Types.YUnitType.Unity;
            this.m_codeDomainOvsfBarGraphQPhase.YUnitConversion = unitConversionQPhase;

            // 
            // CodeDomainBarGraphIqPhase
            // 
            this.Controls.Add(this.m_splitContainer);
            this.Name = "CodeDomainBarGraphIqPhase";
            this.Size = new System.Drawing.Size(720, 432);
            this.Controls.SetChildIndex(this.m_splitContainer, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Exposes the top (I-phase) graph instance itself.
        /// </summary>
        public CodeDomainOvsfBarGraph CdpOvsfGraphIPhase {
            get {
                return this.m_codeDomainOvsfBarGraphIPhase;
            }
        }

        /// <summary>
        /// Exposes the bottom (Q-phase) graph instance itself.
        /// </summary>
        public CodeDomainOvsfBarGraph CdpOvsfGraphQPhase {
            get {
                return this.m_codeDomainOvsfBarGraphQPhase;
            }
        }

        /// <summary>
        /// Gives each graph the full width and half the height, using integer division: a height of
        /// 433 yields 216 for each, leaving one pixel over.
        /// </summary>
        public void Resize() {
            this.m_codeDomainOvsfBarGraphIPhase.Size = new Size(this.Width, this.Height / 2);
            this.m_codeDomainOvsfBarGraphQPhase.Size = new Size(this.Width, this.Height / 2);
        }

        #region
        /// <summary>
        /// Determines whether this instance is mobile.
        /// </summary>
        /// <returns></returns>
        private bool IsMobile() {
            // Every Y-scale and code-span handler checks this, so on any other device those
            // handlers do nothing and only OnResultsUpdated redraws.
            if (this.m_deviceSelection.Value == RadioDevice.Mobile) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Setup the unit of Y reference.
        /// </summary>
        private void SetupYRefUnit() {
            switch ((Enum_RhoCdma1xev_Meas_MeasType)this.m_measType.Value) {
                case Enum_RhoCdma1xev_Meas_MeasType.PCDE:
                    this.m_codeDomainOvsfBarGraphIPhase.YRef.Unit = "mW";
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.RCDE:
                    this.m_codeDomainOvsfBarGraphIPhase.YRef.Unit = "dBm";
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.PCDR:
                    this.m_codeDomainOvsfBarGraphIPhase.YRef.Unit = "0";
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.RCDR:
                    this.m_codeDomainOvsfBarGraphIPhase.YRef.Unit = "dB";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Setup the range of Y axis.
        /// </summary>
        private void SetupYScale() {
            // The starting values apply only when the position matches no case. Trace with ref 0
            // and division 10: Top gives max 0 and min -100, Center gives 50 and -50, Bottom gives
            // 100 and 0.
            double yScaleMax = NUM_OF_DIVS * this.m_yScaleDiv.Value;
            double yScaleMin = this.m_yScaleRef.Value;
            switch ((YRefPosition)this.m_yScaleRefPos.Value) {
                case YRefPosition.Top:
                    yScaleMax = this.m_yScaleRef.Value;
                    yScaleMin = yScaleMax - NUM_OF_DIVS * this.m_yScaleDiv.Value;
                    break;
                case YRefPosition.Center:
                    yScaleMax = this.m_yScaleRef.Value + NUM_OF_DIVS * this.m_yScaleDiv.Value / 2;
                    yScaleMin = yScaleMax - NUM_OF_DIVS * this.m_yScaleDiv.Value;
                    break;
                case YRefPosition.Bottom:
                    yScaleMax = this.m_yScaleRef.Value + NUM_OF_DIVS * this.m_yScaleDiv.Value;
                    yScaleMin = yScaleMax - NUM_OF_DIVS * this.m_yScaleDiv.Value;
                    break;
                default:
                    break;
            }
            // The Q graph receives the same bounds with the two arguments in the opposite order.
            this.m_codeDomainOvsfBarGraphIPhase.SetUpYRange(yScaleMin, yScaleMax);
            this.m_codeDomainOvsfBarGraphQPhase.SetUpYRange(yScaleMax, yScaleMin);

            this.m_codeDomainOvsfBarGraphIPhase.CScale.YMax = NUM_OF_DIVS * this.m_yScaleDiv.Value;
            this.m_codeDomainOvsfBarGraphIPhase.CScale.YMin = 0;
            this.m_codeDomainOvsfBarGraphIPhase.CScale.YStyle = YAxisType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.CScale.YMax = 0.0;
            this.m_codeDomainOvsfBarGraphQPhase.CScale.YMin = -NUM_OF_DIVS * this.m_yScaleDiv.Value;
            this.m_codeDomainOvsfBarGraphQPhase.CScale.YStyle = YAxisType.Normal;

            this.m_codeDomainOvsfBarGraphIPhase.YRef.Value = this.m_yScaleRef.Value;

            this.SetupYRefUnit();

            // Must follow the range setup; SetupYDivScale reads the same three parameters to label
            // the grid lines.
            this.SetupYDivScale();
        }

        /// <summary>
        /// Setup the range of X axis.
        /// </summary>
        private void SetupXScale() {
            // Works out the first visible code from the reference and its position, and shows a
            // window of m_xScaleDiv codes. With ref 0 and width 64: Left gives 0..63, Center gives
            // -32..31 (integer halving), Right gives -64..-1.
            int leftData;
            int rightData;
            double xBase = 0.0;
            double xSpacing = 1.0;
            switch ((XRefPosition)this.m_xScaleRefPos.Value) {
                case XRefPosition.Left:
                    leftData = this.m_xScaleRef.Value;
                    break;
                case XRefPosition.Center:
                    leftData = this.m_xScaleRef.Value - this.m_xScaleDiv.Value / 2;
                    break;
                case XRefPosition.Right:
                    leftData = this.m_xScaleRef.Value - this.m_xScaleDiv.Value;
                    break;
                default:
                    leftData = this.m_xScaleRef.Value;
                    break;
            }
            // The right edge is inclusive, so the window holds exactly m_xScaleDiv codes.
            rightData = leftData + this.m_xScaleDiv.Value - 1;

            double leftDataValue = leftData;
            double rightDataValue = rightData;
            // The graph range runs one past the last code so the last bar has room; the data
            // limits use the inclusive edges.
            this.m_codeDomainOvsfBarGraphIPhase.SetUpXRange(leftData, rightData + 1);
            this.m_codeDomainOvsfBarGraphIPhase.CScale.XStyle = XAxisType.Normal;
            this.m_codeDomainOvsfBarGraphIPhase.CScale.LimitData = ScaleLimitType.Data;
            this.m_codeDomainOvsfBarGraphIPhase.CScale.XDataMax = rightData;
            this.m_codeDomainOvsfBarGraphIPhase.CScale.XDataMin = leftData;

            this.m_codeDomainOvsfBarGraphQPhase.SetUpXRange(leftData, rightData + 1);
            this.m_codeDomainOvsfBarGraphQPhase.CScale.XStyle = XAxisType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.CScale.LimitData = ScaleLimitType.Data;
            this.m_codeDomainOvsfBarGraphQPhase.CScale.XDataMax = rightData;
            this.m_codeDomainOvsfBarGraphQPhase.CScale.XDataMin = leftData;

            // Sample n is placed at x = n, so code indices map directly onto the axis.
            this.m_codeDomainOvsfBarGraphIPhase.CData[0].XFirst = xBase;
            this.m_codeDomainOvsfBarGraphIPhase.CData[0].XDelta = xSpacing;
            this.m_codeDomainOvsfBarGraphQPhase.CData[0].XFirst = xBase;
            this.m_codeDomainOvsfBarGraphQPhase.CData[0].XDelta = xSpacing;

            this.m_codeDomainOvsfBarGraphIPhase.XLeftText.Value = leftDataValue;
            this.m_codeDomainOvsfBarGraphQPhase.XLeftText.Value = leftDataValue;
            this.m_codeDomainOvsfBarGraphIPhase.XRightText.Value = rightDataValue;
            this.m_codeDomainOvsfBarGraphQPhase.XRightText.Value = rightDataValue;
            // Only the bottom graph shows a center label: the truncated midpoint, 31 for the
            // window 0..63.
            this.m_codeDomainOvsfBarGraphQPhase.XCenterText.Value = (int)((leftDataValue + rightDataValue) / 2);
        }

        /// <summary>
        /// Setup the number of Y DIV.
        /// </summary>
        private void SetupYDivScale() {
            // Finds the value at the top grid line, then labels each line by stepping down one
            // division at a time.
            double refExpected = this.m_yScaleRef.Value;
            double scaleDiv = this.m_yScaleDiv.Value;

            double refValue = refExpected;
            YRefPosition refPosition = (YRefPosition)this.m_yScaleRefPos.Value;
            switch (refPosition) {
                case YRefPosition.Top:
                    refValue = refExpected;
                    break;
                case YRefPosition.Center:
                    // Center puts the reference five divisions below the top: ref -20 and division
                    // 10 give a top of 30.
                    refValue = refExpected + NUM_OF_DIVS * scaleDiv / 2;
                    break;
                case YRefPosition.Bottom:
                    refValue = refExpected + NUM_OF_DIVS * scaleDiv;
                    break;
                default:
                    break;
            }

            this.m_codeDomainOvsfBarGraphIPhase.Graticule.AnnotUnit = "";
            double[] yAnnotForIPhase = new double[this.m_codeDomainOvsfBarGraphIPhase.Graticule.YDivision + 1];
            for (int indx = 0; indx < yAnnotForIPhase.Length; indx++) {
                yAnnotForIPhase[indx] = refValue - scaleDiv * indx;
            }
            this.m_codeDomainOvsfBarGraphIPhase.Graticule.YAnnotValues = yAnnotForIPhase;

            this.m_codeDomainOvsfBarGraphQPhase.Graticule.AnnotUnit = "";
            double[] yAnnotForQPhase = new double[this.m_codeDomainOvsfBarGraphQPhase.Graticule.YDivision + 1];
            for (int indx = 0; indx < yAnnotForQPhase.Length; indx++) {
                // The Q labels run in the opposite order, starting at -70 for index 0 and reaching
                // 30 for index 10, because the Q graph is drawn upside down.
                yAnnotForQPhase[indx] = refValue - scaleDiv * (NUM_OF_DIVS - indx);
            }
            this.m_codeDomainOvsfBarGraphQPhase.Graticule.YAnnotValues = yAnnotForQPhase;
        }

        /// <summary>
        /// Traces to drawdata.
        /// </summary>
        /// <param name="traceListValue">The trace list value.</param>
        /// <param name="drawData">The draw data.</param>
        /// <param name="numOfDivs">The number of divs.</param>
        /// <param name="yDiv">The y div.</param>
        /// <param name="yRef">The y ref.</param>
        /// <param name="isNormal">if set to <c>true</c> [is normal].</param>
        private void TraceToDrawdata(IListParameter traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef, bool isNormal) {
            int dataCount = traceListValue.Value.Length / 2;

            WcdmaCommonUtil.AllocateArray<double>(ref drawData, dataCount);

            // Only the first element is tested for NaN. A NaN there, or an empty list, fills every
            // bar with infinity (negative for I, positive for Q) instead of converting any values.
            if (dataCount == 0 || double.IsNaN((double)traceListValue.Value[0])) {
                if (isNormal) {
                    for (int dataIndex = 0; dataIndex < dataCount; dataIndex++) {
                        drawData[dataIndex] = double.NegativeInfinity;
                    }
                }
                else {
                    for (int dataIndex = 0; dataIndex < dataCount; dataIndex++) {
                        drawData[dataIndex] = double.PositiveInfinity;
                    }
                }

                return;
            }

            if (isNormal) {
                for (int dataIndex = 0; dataIndex < dataCount; dataIndex++) {
                    // Each value is converted against the same division, reference and position
                    // that SetupYScale uses for the labels.
                    drawData[dataIndex] = this.GetYValue(yDiv, yRef, numOfDivs, (double)traceListValue.Value[2 * dataIndex], true);
                }
            }
            else {
                for (int dataIndex = 0; dataIndex < dataCount; dataIndex++) {
                    drawData[dataIndex] = this.GetYValue(yDiv, yRef, numOfDivs, (double)traceListValue.Value[2 * dataIndex + 1], false);
                }
            }
        }

        /// <summary>
        /// Gets the y value.
        /// </summary>
        /// <param name="yDiv">The y div.</param>
        /// <param name="yRef">The y ref.</param>
        /// <param name="numOfDivs">The number of divs.</param>
        /// <param name="yValue">The y value.</param>
        /// <param name="isNormal">if set to <c>true</c> [is normal].</param>
        /// <returns></returns>
        private double GetYValue(double yDiv, double yRef, int numOfDivs, double yValue, bool isNormal) {
            double result = 0.0;
            switch ((YRefPosition)this.m_yScaleRefPos.Value) {
                case YRefPosition.Center:
                    // For Center the top of the grid is ref plus half the span.
                    result = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs / 2 - yValue);
                    break;
                case YRefPosition.Bottom:
                    result = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs - yValue);
                    break;
                case YRefPosition.Top:
                default:
                    result = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - yValue);
                    break;
            }
            if (isNormal) {
                return result;
            }
            else {
                // Negating the height places Q bars in the minus-span-to-0 scale of the bottom
                // graph.
                return -result;
            }
        }

        /// <summary>
        /// Reads the list from the dictionary on every call rather than caching it.
        /// </summary>
        private IListParameter GetCdxListValue() {
            IListParameter listValue = this._data.SafeGet<IListParameter>(" SlotCDP_disp ");
            return listValue;
        }
        #endregion

        /// <summary>
        /// Order matters: auto-scaling may change the division and the reference, and both axes and
        /// all heights must then be computed from the updated values.
        /// </summary>
        public void OnResultsUpdated() {
            this.UpdataYScale();

            // Setup draw scale based on parameters
            this.SetupYScale();

            // Setup draw scale based on parameters
            this.SetupXScale();

            // The bar-width list is read again from the data dictionary when it has not been
            // resolved or holds no value yet.
            if (this.m_traceSymbolWidth == null || this.m_traceSymbolWidth.Value == null)
                this.m_traceSymbolWidth = this._data.SafeGet<IListParameter>(" SlotCdpBarWidth_disp ");

            // Cached data for performance
            IListParameter traceListValue = this._data.SafeGet<IListParameter>(" SlotCdpActive_disp ");
            IListParameter traceSymbolWidthListValue = this.m_traceSymbolWidth;
            IListParameter cdxListValue = this.GetCdxListValue();

            // If any list has no value, the update stops after the scales are set, leaving the
            // previous bars on screen.
            if (traceListValue.Value == null || traceSymbolWidthListValue.Value == null || cdxListValue.Value == null)
                return;

            // Prepare for trace data
            int dataCount = traceListValue.Value.Length / 2;
            // The number of codes comes from the active list; the width list must hold at least
            // twice that many entries, or indexing below runs past its end.
            if (dataCount == 0) {
                return;
            }

            // All four per-code arrays are sized to the same code count before filling.
            WcdmaCommonUtil.AllocateArray<short>(ref this.m_barsIPhase, dataCount);
            WcdmaCommonUtil.AllocateArray<short>(ref this.m_barsQPhase, dataCount);
            WcdmaCommonUtil.AllocateArray<int>(ref this.m_barToColorsI, dataCount);
            WcdmaCommonUtil.AllocateArray<int>(ref this.m_barToColorsQ, dataCount);

            double barValueI = 1.0;
            double barValueQ = 1.0;
            double barToColorIValue = 1.0;
            double barToColorQValue = 1.0;
            for (int dataIndex = 0; dataIndex < dataCount; dataIndex++) {
                barValueI = (double)traceSymbolWidthListValue.Value[2 * dataIndex];
                barValueQ = (double)traceSymbolWidthListValue.Value[2 * dataIndex + 1];
                barToColorIValue = (double)traceListValue.Value[2 * dataIndex];
                barToColorQValue = (double)traceListValue.Value[2 * dataIndex + 1];

                // The width value is truncated to int before CalcBarValue, so 3.9 becomes 3.
                this.m_barsIPhase[dataIndex] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_DOWNLINK, (int)barValueI);
                this.m_barsQPhase[dataIndex] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_DOWNLINK, (int)barValueQ);
                this.m_barToColorsI[dataIndex] = (int)barToColorIValue;
                this.m_barToColorsQ[dataIndex] = (int)barToColorQValue;
            }

            // The height arrays take their length from the power list, which may differ from the
            // code count of the active list.
            this.TraceToDrawdata(cdxListValue, ref this.m_drawDataI, NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, true);
            this.TraceToDrawdata(cdxListValue, ref this.m_drawDataQ, NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, false);

            this.m_codeDomainOvsfBarGraphIPhase.CData.Bars = this.m_barsIPhase;
            this.m_codeDomainOvsfBarGraphQPhase.CData.Bars = this.m_barsQPhase;
            // Both graphs get the same base, derived from the code count through CalcIntLog2.
            this.m_codeDomainOvsfBarGraphIPhase.CData.BarBase = (short)WcdmaCommonUtil.CalcIntLog2(dataCount);
            this.m_codeDomainOvsfBarGraphQPhase.CData.BarBase = (short)WcdmaCommonUtil.CalcIntLog2(dataCount);
            this.m_codeDomainOvsfBarGraphIPhase.CData.BarToColors = this.m_barToColorsI;
            this.m_codeDomainOvsfBarGraphQPhase.CData.BarToColors = this.m_barToColorsQ;
            // Hands each graph its full height array, sized by the array's own length.
            this.m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(this.m_drawDataI, false, false, this.m_drawDataI.Length);
            this.m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(this.m_drawDataQ, false, false, this.m_drawDataQ.Length);

            this.m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Data);
            this.m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Data);

            // Label changes to the Q graph are made after the data refresh and before the final
            // invalidate.
            this.m_codeDomainOvsfBarGraphQPhase.SlotNumberText.Visible = false;
            this.m_codeDomainOvsfBarGraphQPhase.ScrambleCode.UseExternalFormat = true;
            // The label text is chosen from the code-order setting; any value other than
            // Orthogonal takes the second string.
            if ((CodeOrderType)this.m_CodeOrder.Value == CodeOrderType.Orthogonal) {
                this.m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Ovfs";
            }
            else {
                this.m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Walsh";
            }
            // Re-splits the height on every update, so the graphs follow the control's current
            // size.
            this.Resize();

            this.m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
            this.m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
        }

        /// <summary>
        /// Does nothing unless auto-scaling is on. It first picks a division from the trace's power
        /// range, then a reference that fits the trace at that division.
        /// </summary>
        private void UpdataYScale() {
            if (this.m_yScaleAuto.Value) {
                double trMinPower;
                double trMaxPower;
                double trMaxMinDiff = YAutoScalingUtilities.CalculateRange(this.m_trace, this.m_yScaleRefPos, out trMinPower, out trMaxPower);
                // The minimum power is floored at -100 before the reference check: -130 becomes
                // -100.
                trMinPower = trMinPower < -100.0 ? -100.0 : trMinPower;
                //check if drawdata need adjust.Scaleref not change if drawdata ranges between MinPower&maxPower for better performance
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(trMaxMinDiff, this.m_yScaleDiv)) {
                    // The computed division is clamped to the parameter's limits; if 0.05 is
                    // computed and the minimum is 0.1, then 0.1 is written.
                    double ret = YAutoScalingUtilities.CalculateScaleDiv(trMaxMinDiff);
                    //range constrain
                    if (ret < this.m_yScaleDiv.MinValue) {
                        ret = this.m_yScaleDiv.MinValue;
                    }
                    else if (ret > this.m_yScaleDiv.MaxValue) {
                        ret = this.m_yScaleDiv.MaxValue;
                    }

                    // Writing only on a real change avoids raising a change event when the value
                    // already matches.
                    if (this.m_yScaleDiv.Value != ret) {
                        this.m_yScaleAutoChangeable.Value = false;
                        this.m_yScaleDiv.Value = ret;//Trigger YScaleRangeVlaChanged too
                    }
                }
                // Runs after the division update, so the reference check sees the new division.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(trMinPower, trMaxPower, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, (YRefPosition)this.m_yScaleRefPos.Value)) {
                    double sclRefValue = YAutoScalingUtilities.CalculateRefValue(this.m_yScaleDiv.Value, this.m_yScaleRefPos, this.m_trace);

                    // The computed reference is clamped to the parameter's own minimum and
                    // maximum, just like the division.
                    if (sclRefValue < this.m_yScaleRef.MinValue) {
                        sclRefValue = this.m_yScaleRef.MinValue;
                    }
                    else if (sclRefValue > this.m_yScaleRef.MaxValue) {
                        sclRefValue = this.m_yScaleRef.MaxValue;
                    }

                    if (this.m_yScaleRef.Value != sclRefValue) {
                        this.m_yScaleAutoChangeable.Value = false;
                        this.m_yScaleRef.Value = sclRefValue;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes settings before data on both graphs, then raises TraceRefreshed only when
        /// something has subscribed.
        /// </summary>
        private void RefreshAll() {
            this.m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Settings);
            this.m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Settings);
            this.m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Data);
            this.m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Data);

            if (this.TraceRefreshed != null) {
                this.TraceRefreshed(this, EventArgs.Empty);
            }
        }
        public void OnRefresh() {
            this.RefreshAll();
        }

        /// <summary>
        /// Queued through SafeBeginInvoke. It reruns auto-scaling, rebuilds only the heights and
        /// the Y scale, and leaves bars, colors and the X axis as they were. A null power list
        /// stops it; an empty list still passes through and yields empty height arrays.
        /// </summary>
        public void YScaleAutoChanged(object sender, EventArgs e) {
            if (this.IsMobile()) {
                this.SafeBeginInvoke(() => {
                    this.UpdataYScale();
                    IListParameter cdxListValue = this.GetCdxListValue();
                    if (cdxListValue.Value == null) {
                        return;
                    }
                    this.TraceToDrawdata(cdxListValue, ref this.m_drawDataI, NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, true);
                    this.TraceToDrawdata(cdxListValue, ref this.m_drawDataQ, NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, false);

                    this.m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(this.m_drawDataI, false, false, this.m_drawDataI.Length);
                    this.m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(this.m_drawDataQ, false, false, this.m_drawDataQ.Length);

                    this.SetupYScale();
                    this.RefreshAll();
                });
            }
        }

        /// <summary>
        /// Like YScaleAutoChanged but without auto-scaling. It also stops on an empty power list.
        /// </summary>
        public void YScaleRangeValueChanged(object sender, EventArgs e) {
            if (this.IsMobile()) {
                this.SafeBeginInvoke(() => {
                    IListParameter cdxListValue = this.GetCdxListValue();
                    if (cdxListValue.Value == null || cdxListValue.Value.Length == 0) {
                        return;
                    }
                    this.TraceToDrawdata(cdxListValue, ref this.m_drawDataI, NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, true);
                    this.TraceToDrawdata(cdxListValue, ref this.m_drawDataQ, NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, false);

                    this.m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(this.m_drawDataI, false, false, this.m_drawDataI.Length);
                    this.m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(this.m_drawDataQ, false, false, this.m_drawDataQ.Length);

                    this.SetupYScale();
                    this.RefreshAll();
                });
            }
        }

        /// <summary>
        /// Recomputes only the X window and refreshes; the heights are left as they are.
        /// </summary>
        public void CodeSpanRangeValueChanged(object sender, EventArgs e) {
            if (this.IsMobile()) {
                this.SafeBeginInvoke(() => {
                    this.SetupXScale();
                    this.RefreshAll();
                });
            }
        }

        /// <summary>
        /// Not gated by IsMobile: both graphs' dirty markers follow the flag on every device.
        /// </summary>
        private void DirtyFlagValueChanged(object sender, EventArgs e) {
            this.SafeBeginInvoke(() => {
            this.m_codeDomainOvsfBarGraphIPhase.DirtyMarker.Visible = this.m_dirtyFlag.Value;
            this.m_codeDomainOvsfBarGraphIPhase.Invalidate(false);

            this.m_codeDomainOvsfBarGraphQPhase.DirtyMarker.Visible = this.m_dirtyFlag.Value;
            this.m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
            });
        }

        /// <summary>
        /// Cached bar-width list, set by InitializeParameters and PrepareResources and fetched
        /// again in OnResultsUpdated whenever it or its value is null.
        /// </summary>
        IListParameter m_traceSymbolWidth = null;

        #region IResultsDisplayable Members
        /// <summary>
        /// Raised at the end of each RefreshAll.
        /// </summary>
        public event EventHandler TraceRefreshed;
        /// <summary>
        /// Resolves the bar-width list ahead of the next OnResultsUpdated.
        /// </summary>
        public void PrepareResources() {
            this.m_traceSymbolWidth = this._data.SafeGet<IListParameter>(" SlotCdpBarWidth_disp ");
        }

        /// <summary>
        /// Nulls every cached array and the width list. The next OnResultsUpdated fetches the list
        /// again and reallocates the arrays, and both graphs release their trace resources.
        /// </summary>
        public void ReleaseResources() {
            this.m_barsIPhase = null;
            this.m_barsQPhase = null;
            this.m_barToColorsI = null;
            this.m_barToColorsQ = null;
            this.m_drawDataI = null;
            this.m_drawDataQ = null;
            this.m_traceSymbolWidth = null;

            this.m_codeDomainOvsfBarGraphIPhase.Traces.ReleaseResources();
            this.m_codeDomainOvsfBarGraphQPhase.Traces.ReleaseResources();
        }
        #endregion
    }
}
