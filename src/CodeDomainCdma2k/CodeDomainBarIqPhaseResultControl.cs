using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Presentation.Utils;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    [DesignerCategory("")]
    public class CodeDomainBarIqPhaseResultControl : ResultControl
    {

        public enum BarGraphTraceType
        {
            CodeDomainPower,
            CodeDomainError
        }


        public const int MAX_CODE_LEVEL_DOWNLINK = 7;
        public const int BASE_CODE_LENGTH_UPLINK = 32;
        public const int MAX_CODE_LEVEL_UPLINK = 5;
        public const int DEFAULT_CODE_RANGE = 2 * BASE_CODE_LENGTH_UPLINK;
        /// <summary>
        /// Number of Y divisions. The Y span is this count times the per-division scale, so a scale
        /// of 10 per division gives a span of 100.
        /// </summary>
        public const int NUM_OF_DIVS = 10;
        private delegate void TraceUpdateDel(Object sender, EventArgs e);
        private delegate void ValueChangedDel(Object sender, EventArgs e);
        /// <summary>
        /// Source of every parameter below. InitializeParameters sets it, and that call must come
        /// before any handler or trace update runs, because until then all parameter fields are
        /// null.
        /// </summary>
        private IDataDictionary m_data;
        private IBooleanParameter m_dirtyFlag;
        private System.Windows.Forms.Panel m_panelMain;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The Y-scale and code-span handlers act only while this reads RadioDevice.MS.
        /// </summary>
        protected IEnumParameter<RadioDevice> m_deviceSelection;

        // relative absolute scales ref value
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;

        /// <summary>
        /// Inclusive code span. SetupXScale extends the graph range one past the stop code.
        /// </summary>
        private IIntParameter m_codeSpanStartCodeNumber;
        private IIntParameter m_codeSpanStopCodeNumber;


        // measurement type
        private IEnumParameter m_measType;

        /// <summary>
        /// When set to WalshLength, every bar gets unit width and marker highlighting is allowed.
        /// </summary>
        private IEnumParameter m_codeOrder;
        /// <summary>
        /// One-based marker number; the marker arrays are indexed with this value minus 1.
        /// </summary>
        private IIntParameter m_selectedMarker;

        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_consolidatedMarker;
        /// <summary>
        /// The integer part is the bar index. The value doubled is the interleaved list index, so a
        /// half step (for example 3.5) selects the Q entry of bar 3.
        /// </summary>
        private IDoubleParameterArray m_markerAbsXArray;
        private IEnumParameterArray m_markerTraceArray;


        //Traces
        private SAListParameterArray<float> m_traceArray;
        /// <summary>
        /// Per-code widths, interleaved I/Q. It is null between ReleaseResources and
        /// PrepareResources, and while null, trace updates return without drawing.
        /// </summary>
        private IListParameter m_traceSymbolWidth;

        private IBooleanParameter m_sresCodeDomainComposite;

        /// <summary>
        /// Bar width values, one per code. AllocateArray reuses these buffers across updates.
        /// </summary>
        private short[] m_barsIPhase;
        private short[] m_barsQPhase;
        /// <summary>
        /// Per-bar color indices, taken from antenna numbers and then overwritten where a marker
        /// highlights a wide code.
        /// </summary>
        private int[] m_barToColorsI;
        private int[] m_barToColorsQ;

        private double[] m_drawDataI;
        private double[] m_drawDataQ;

        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphIPhase;
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphQPhase;

        // colors in drawing

        private BarGraphTraceType m_barGraphTraceType;

        /// <summary>
        /// Copied into CDraw.Color slots 0 to 3 of both graphs.
        /// </summary>
        private Color[] m_drawColors = new Color[] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };

        // Alt colors, these are examined/used in order given
        private Color[] m_altColors = new Color[] { Color.Red, Color.Violet };

        private Color[] m_barColors = new Color[] { Color.Yellow, Color.Red, Color.Blue, Color.LightBlue };

        /// <summary>
        /// Passed unchanged to CDraw.Order of both graphs.
        /// </summary>
        private int[] m_drawOrder = new int[] { 1, 0 };
        private GraphDrawType[] m_graphType = new GraphDrawType[] { GraphDrawType.GraphBar };

        /// <summary>
        /// InitializeComponent must run first, because it creates the two graphs that the following
        /// lines configure. The default trace type is code domain power.
        /// </summary>
        public CodeDomainBarIqPhaseResultControl()
        {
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
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        public void InitializeGraph()
        {
            // Each graph holds a single data set, index 0, which is the only one SetupXScale and
            // the update code write to.
            m_codeDomainOvsfBarGraphIPhase.CData.Count = 1;
            m_codeDomainOvsfBarGraphQPhase.CData.Count = 1;
            m_codeDomainOvsfBarGraphIPhase.CData[0].IsXScaled = false;
            m_codeDomainOvsfBarGraphQPhase.CData[0].IsXScaled = false;
            for (int h = 0; h < m_drawColors.Length; h++)
            {
                m_codeDomainOvsfBarGraphIPhase.CDraw.Color[h] = m_drawColors[h];
                m_codeDomainOvsfBarGraphQPhase.CDraw.Color[h] = m_drawColors[h];
            }

            m_codeDomainOvsfBarGraphIPhase.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraphIPhase.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraphQPhase.CDraw.Order = m_drawOrder;

            m_codeDomainOvsfBarGraphIPhase.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetGraphType(m_graphType);

            m_codeDomainOvsfBarGraphIPhase.CDraw.BarType = BarDrawType.BarSameColor;
            m_codeDomainOvsfBarGraphQPhase.CDraw.BarType = BarDrawType.BarSameColor;
            m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColors);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors);
            m_codeDomainOvsfBarGraphIPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.IGraph);
            m_codeDomainOvsfBarGraphQPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.QGraph);
            m_codeDomainOvsfBarGraphQPhase.YRef = null;
            m_codeDomainOvsfBarGraphQPhase.SlotNumberText.Visible = false;
            m_codeDomainOvsfBarGraphQPhase.ScrambleCode.Visible = false;
        }
        /// <summary>
        /// The name suffix selects window-specific Y scale parameters; all other parameters are
        /// looked up by fixed names. Event connections are made last, so no handler is subscribed
        /// before the fields it reads are bound.
        /// </summary>
        public void InitializeParameters(string name, IDataDictionary data, EventConnectionManager eventConnectionMgr)
        {
            // initialize data
            m_data = data;
            m_deviceSelection = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + name);
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + name);
            m_codeSpanStartCodeNumber = m_data.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber);
            m_codeSpanStopCodeNumber = m_data.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber);
            m_measType = m_data.SafeGet<IEnumParameter>(NameStrings.MeasType);
            m_codeOrder = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.CodeOrder);
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_consolidatedMarker = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.ConsolidatedMarker);
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            InitializeResultObjects();
            ConnectEventsToMgr(eventConnectionMgr);
        }
        private void InitializeResultObjects()
        {
            m_traceArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceArray);
            m_traceSymbolWidth = m_data.SafeGet<IListParameter>(NameStrings.TraceSymbolWidth);
            m_sresCodeDomainComposite = m_data.SafeGet<IBooleanParameter>(NameStrings.SresCodeDomainComposite);
        }

        /// <summary>
        /// Only scale, span and dirty-marker changes are connected here. OnTraceDataUpdate and
        /// OnRefresh are not subscribed in this method.
        /// </summary>
        private void ConnectEventsToMgr(EventConnectionManager eventConnectionMgr)
        {

            eventConnectionMgr.Add(m_yScaleDiv, YScaleRange_ValueChanged);
            eventConnectionMgr.Add(m_yScaleRef, YScaleRange_ValueChanged);
            eventConnectionMgr.Add(m_codeSpanStartCodeNumber, CodeSpanRange_ValueChanged);
            eventConnectionMgr.Add(m_codeSpanStopCodeNumber, CodeSpanRange_ValueChanged);
            eventConnectionMgr.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.m_codeDomainOvsfBarGraphQPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ValueType;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ValueType;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphQPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderNone;
            this.m_codeDomainOvsfBarGraphQPhase.DataAsStrings = new string[] { "" };
            this.m_codeDomainOvsfBarGraphQPhase.DataCount = 6;
            this.m_codeDomainOvsfBarGraphQPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DebugMask = 0;
            this.m_codeDomainOvsfBarGraphQPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphQPhase.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_codeDomainOvsfBarGraphQPhase.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphQPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarSameColor;
            this.m_codeDomainOvsfBarGraphQPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraphQPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.GraphPower;
            this.m_codeDomainOvsfBarGraphQPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitTypeNone;
            this.m_codeDomainOvsfBarGraphQPhase.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.PointCircle;
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeCircle;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.StateCircle;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.StateCircle;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymDiscrete;
            this.m_codeDomainOvsfBarGraphQPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderNone;
            this.m_codeDomainOvsfBarGraphQPhase.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphQPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphQPhase.GridText = new string[] { "" };
            this.m_codeDomainOvsfBarGraphQPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridLine;
            this.m_codeDomainOvsfBarGraphQPhase.GridXMaxDecades = 10;
            this.m_codeDomainOvsfBarGraphQPhase.GridXTicks = NUM_OF_DIVS;
            this.m_codeDomainOvsfBarGraphQPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridLine;
            this.m_codeDomainOvsfBarGraphQPhase.GridYTicks = NUM_OF_DIVS;
            this.m_codeDomainOvsfBarGraphQPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphQPhase.Location = new System.Drawing.Point(0, 216);
            this.m_codeDomainOvsfBarGraphQPhase.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphQPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraphQPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrShapeNormal;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphQPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.Name = "m_codeDomainOvsfBarGraphQPhase";
            this.m_codeDomainOvsfBarGraphQPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphQPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.XGenericCoord;
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_codeDomainOvsfBarGraphQPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.YGenericCoord;
            this.m_codeDomainOvsfBarGraphQPhase.SclYMax = 0;
            this.m_codeDomainOvsfBarGraphQPhase.SclYMin = -120;
            this.m_codeDomainOvsfBarGraphQPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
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
            this.m_codeDomainOvsfBarGraphIPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ValueType;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.ValueType;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphIPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderNone;
            this.m_codeDomainOvsfBarGraphIPhase.DataAsStrings = new string[] { "" };
            this.m_codeDomainOvsfBarGraphIPhase.DataCount = 6;
            this.m_codeDomainOvsfBarGraphIPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DebugMask = 0;
            this.m_codeDomainOvsfBarGraphIPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphIPhase.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_codeDomainOvsfBarGraphIPhase.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphIPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarSameColor;
            this.m_codeDomainOvsfBarGraphIPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraphIPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.GraphPower;
            this.m_codeDomainOvsfBarGraphIPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitTypeNone;
            this.m_codeDomainOvsfBarGraphIPhase.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.PointCircle;
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeCircle;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.StateCircle;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.StateCircle;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymDiscrete;
            this.m_codeDomainOvsfBarGraphIPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderNone;
            this.m_codeDomainOvsfBarGraphIPhase.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphIPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphIPhase.GridText = new string[] { "" };
            this.m_codeDomainOvsfBarGraphIPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridLine;
            this.m_codeDomainOvsfBarGraphIPhase.GridXMaxDecades = 10;
            this.m_codeDomainOvsfBarGraphIPhase.GridXTicks = NUM_OF_DIVS;
            this.m_codeDomainOvsfBarGraphIPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridLine;
            this.m_codeDomainOvsfBarGraphIPhase.GridYTicks = NUM_OF_DIVS;
            this.m_codeDomainOvsfBarGraphIPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphIPhase.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraphIPhase.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphIPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraphIPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrShapeNormal;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphIPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.Name = "m_codeDomainOvsfBarGraphIPhase";
            this.m_codeDomainOvsfBarGraphIPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphIPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.XGenericCoord;
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_codeDomainOvsfBarGraphIPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.YGenericCoord;
            this.m_codeDomainOvsfBarGraphIPhase.SclYMax = 0;
            this.m_codeDomainOvsfBarGraphIPhase.SclYMin = -120;
            this.m_codeDomainOvsfBarGraphIPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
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
        public CodeDomainOvsfBarGraph CdpOvsfGraphIPhase
        {  
            get {return m_codeDomainOvsfBarGraphIPhase;}
        }
        public CodeDomainOvsfBarGraph CdpOvsfGraphQPhase
        {  
            get {return m_codeDomainOvsfBarGraphQPhase;}
        }
        /// <summary>
        /// Splits the control's current height evenly between the two graphs. With integer division
        /// an odd height loses a pixel, for example 433 gives 216 each.
        /// </summary>
        public void Resize()
        {
            m_codeDomainOvsfBarGraphIPhase.Size = new Size(Width, Height / 2);
            m_codeDomainOvsfBarGraphQPhase.Size = new Size(Width, Height / 2);
        }
        /// <summary>
        /// Only the MS device enables live rescaling in the Y-scale and code-span handlers.
        /// </summary>
        private bool IsMobile()
        {
            if (m_deviceSelection.Value == RadioDevice.MS) return true;
            else return false;
        }
        private bool IsRelative()
        {
            if ((MeasResultsType)m_measType.Value == MeasResultsType.Relative) return true;
            else return false;
        }
        private void SetupYRefUnit()
        {
            if (IsRelative())
                m_codeDomainOvsfBarGraphIPhase.YRef.UnitType = YUnitType.Decibels;
            else
                m_codeDomainOvsfBarGraphIPhase.YRef.UnitType = YUnitType.dBm;
        }
        private void SetupYScale()
        {

            double divSize = NUM_OF_DIVS * m_yScaleDiv.Value;
            double refLevel = m_yScaleRef.Value;

            m_codeDomainOvsfBarGraphIPhase.SetUpYRange(refLevel - divSize, refLevel);
            m_codeDomainOvsfBarGraphQPhase.SetUpYRange(refLevel, refLevel - divSize);

            m_codeDomainOvsfBarGraphIPhase.CScale.YMax = divSize;
            m_codeDomainOvsfBarGraphIPhase.CScale.YMin = 0.0;
            m_codeDomainOvsfBarGraphIPhase.CScale.YStyle = YAxisType.Normal;
            m_codeDomainOvsfBarGraphQPhase.CScale.YMax = 0.0;
            m_codeDomainOvsfBarGraphQPhase.CScale.YMin = -divSize;
            m_codeDomainOvsfBarGraphQPhase.CScale.YStyle = YAxisType.Normal;

            m_codeDomainOvsfBarGraphIPhase.YRef.Value = refLevel;
            SetupYRefUnit();
            SetupYDivScale();
        }
        /// <summary>
        /// The graph range and edge labels follow the code span. The data set always starts at 0
        /// with a step of 1, whatever the start code is.
        /// </summary>
        private void SetupXScale()
        {
            double stopCodeNum = m_codeSpanStopCodeNumber.Value;
            double startCodeNumber = m_codeSpanStartCodeNumber.Value;

            double xFirst = 0.0;
            double xDelta = 1.0;
            double dataXMinLabel = startCodeNumber;
            double dataXMaxLabel = stopCodeNum;

            // The range runs one past the stop code: a span of 0 to 63 gives 0 to 64, which is 64
            // slots for 64 codes.
            m_codeDomainOvsfBarGraphIPhase.SetUpXRange(startCodeNumber, stopCodeNum + 1);
            m_codeDomainOvsfBarGraphQPhase.SetUpXRange(startCodeNumber, stopCodeNum + 1);

            m_codeDomainOvsfBarGraphIPhase.CScale.XStyle = XAxisType.Normal;
            m_codeDomainOvsfBarGraphIPhase.CScale.LimitData = ScaleLimitType.LimitDataMinMax;
            m_codeDomainOvsfBarGraphIPhase.CScale.XDataMax = stopCodeNum;
            m_codeDomainOvsfBarGraphIPhase.CScale.XDataMin = startCodeNumber;
            m_codeDomainOvsfBarGraphQPhase.CScale.XStyle = XAxisType.Normal;
            m_codeDomainOvsfBarGraphQPhase.CScale.LimitData = ScaleLimitType.LimitDataMinMax;
            m_codeDomainOvsfBarGraphQPhase.CScale.XDataMax = stopCodeNum;
            m_codeDomainOvsfBarGraphQPhase.CScale.XDataMin = startCodeNumber;

            m_codeDomainOvsfBarGraphIPhase.CData[0].XFirst = xFirst;
            m_codeDomainOvsfBarGraphIPhase.CData[0].XDelta = xDelta;

            m_codeDomainOvsfBarGraphQPhase.CData[0].XFirst = xFirst;
            m_codeDomainOvsfBarGraphQPhase.CData[0].XDelta = xDelta;

            m_codeDomainOvsfBarGraphIPhase.XLeftText.Value = dataXMinLabel;
            m_codeDomainOvsfBarGraphQPhase.XLeftText.Value = dataXMinLabel;
            m_codeDomainOvsfBarGraphIPhase.XRightText.Value = dataXMaxLabel;
            m_codeDomainOvsfBarGraphQPhase.XRightText.Value = dataXMaxLabel;
            // Only the Q graph gets a centre label. For a span of 0 to 63 it is (int)31.5 + 1 =
            // 32.
            m_codeDomainOvsfBarGraphQPhase.XCenterText.Value = (int)((dataXMinLabel + dataXMaxLabel) / 2.0) + 1;
        }
        private void SetupYDivScale()
        {

            double refVal = m_yScaleRef.Value;
            double divVal = m_yScaleDiv.Value;


            m_codeDomainOvsfBarGraphIPhase.Graticule.AnnotUnit = "";
            double[] annotValues = new double[m_codeDomainOvsfBarGraphIPhase.Graticule.YDivision + 1];
            for (int i = 0; i < annotValues.Length; i++)
            {
                annotValues[i] = refVal - (divVal * i);
            }

            m_codeDomainOvsfBarGraphIPhase.Graticule.YAnnotValues = annotValues;


            m_codeDomainOvsfBarGraphQPhase.Graticule.AnnotUnit = "";
            double[] annotValues2 = new double[m_codeDomainOvsfBarGraphQPhase.Graticule.YDivision + 1];
            for (int i = 0; i < annotValues2.Length; i++)
            {
                // Reversed relative to I, because the Q axis is flipped: the same example gives
                // -100, -90, …, 0.
                annotValues2[i] = refVal - (divVal * (NUM_OF_DIVS - i));
            }

            m_codeDomainOvsfBarGraphQPhase.Graticule.YAnnotValues = annotValues2;
        }
        /// <summary>
        /// Converts a trace into bar heights measured from the far end of the span. The height is
        /// yDiv × numOfDivs minus the clipped drop of the value below yRef. isNormal reads even (I)
        /// entries as positive heights; otherwise odd (Q) entries are read and negated.
        /// </summary>
        private void TraceToDrawdata(ListValue traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef, bool isNormal)
        {
            // A null list, or one shorter than 64 entries, skips conversion and takes the fallback
            // branch.
            if (traceListValue != null && traceListValue.Length >= DEFAULT_CODE_RANGE)
            {
                int length = traceListValue.Length / 2;
                Cdma2kCommonUtil.AllocateArray(ref drawData, length);
                if (isNormal)
                {
                    for (int i = 0; i < length; i++)
                    {
                        drawData[i] = yDiv * numOfDivs - Cdma2kCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(traceListValue[2 * i]));
                    }
                }
                else
                {
                    for (int i = 0; i < length; i++)
                    {
                        drawData[i] = -(yDiv * numOfDivs - Cdma2kCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(traceListValue[2 * i + 1])));
                    }
                }
            }
            else
            {
                // The fallback always produces 32 points, each set to -999.0.
                Cdma2kCommonUtil.AllocateArray(ref drawData, BASE_CODE_LENGTH_UPLINK);
                for (int i = 0; i < BASE_CODE_LENGTH_UPLINK; i++)
                {
                    drawData[i] = -999.0;
                }
            }
        }
        /// <summary>
        /// Returns trace 2 for code domain power and trace 12 for code domain error. The result can
        /// be null, which callers check for.
        /// </summary>
        private ListValue GetCdxListValue()
        {
            ListValue list = null;
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                list = m_traceArray[2].Value;
            }
            else
            {
                list = m_traceArray[12].Value;
            }
            return list;
        }
        /// <summary>
        /// Rebuilds both graphs from the latest traces. The work runs inside the SafeBeginInvoke
        /// delegate, so the fields it checks are read when the delegate runs, not when the event
        /// fires.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate ()
            {
                // Covers the period after ReleaseResources, when the symbol-width list is dropped.
                if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null)
                {
                    return;
                }
                bool sresCodeDomainComposite = m_sresCodeDomainComposite.Value;
                ListValue listAntennaNumber = m_traceArray[4].Value;
                ListValue listIQWidth = m_traceSymbolWidth.Value;
                ListValue listCdxValues = GetCdxListValue();

                // All three lists must exist and have at least 64 entries. Otherwise nothing is
                // changed and the previous drawing stays on screen.
                if (listAntennaNumber != null && listIQWidth != null && listCdxValues != null)
                {
                    if (listAntennaNumber.Length >= DEFAULT_CODE_RANGE && listIQWidth.Length >= DEFAULT_CODE_RANGE && listCdxValues.Length >= DEFAULT_CODE_RANGE)
                    {
                        // The bar count is half the antenna list length; the width and value lists
                        // are read at the same interleaved indices.
                        int length = listAntennaNumber.Length / 2;

                        Cdma2kCommonUtil.AllocateArray(ref m_barsIPhase, length);
                        Cdma2kCommonUtil.AllocateArray(ref m_barsQPhase, length);
                        for (int i = 0; i < length; i++)
                        {
                            if ((CodeOrderType)m_codeOrder.Value == CodeOrderType.WalshLength)
                            {
                                m_barsIPhase[i] = Cdma2kCommonUtil.CalcBarValue(NUM_OF_DIVS / 2, 1);
                                m_barsQPhase[i] = Cdma2kCommonUtil.CalcBarValue(NUM_OF_DIVS / 2, 1);
                            }
                            else
                            {
                                m_barsIPhase[i] = Cdma2kCommonUtil.CalcBarValue(NUM_OF_DIVS / 2, Convert.ToInt32(listIQWidth[2 * i]));
                                m_barsQPhase[i] = Cdma2kCommonUtil.CalcBarValue(NUM_OF_DIVS / 2, Convert.ToInt32(listIQWidth[2 * i + 1]));
                            }
                        }

                        // setup colors for graphs based on antena number;
                        Cdma2kCommonUtil.AllocateArray(ref m_barToColorsI, length);
                        Cdma2kCommonUtil.AllocateArray(ref m_barToColorsQ, length);
                        for (int i = 0; i < length; i++)
                        {
                            m_barToColorsQ[i] = Convert.ToInt32(listAntennaNumber[2 * i + 1]);
                            m_barToColorsI[i] = Convert.ToInt32(listAntennaNumber[2 * i]);
                        }

                        // check to display markers
                        if (m_codeDomainOvsfBarGraphIPhase.Markers.SelectedMarkerNum == m_selectedMarker.Value &&
                            m_markerStateArray[m_selectedMarker.Value - 1].Value &&
                            (CodeOrderType)m_codeOrder.Value == CodeOrderType.WalshLength &&
                            m_consolidatedMarker.Value)
                        {

                            // Highlighting applies only when the marker's trace kind matches this
                            // graph's name: power for a power graph, error for an error graph.
                            MarkerTrace markerTrace = (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
                            if ((m_codeDomainOvsfBarGraphIPhase.Name == NameStrings.GraphCodeDomainPower && markerTrace == MarkerTrace.CdpWith3GppWidth)
                                || (m_codeDomainOvsfBarGraphIPhase.Name == NameStrings.GraphCodeDomainError && markerTrace == MarkerTrace.CdeWith3GppWidth))
                            {
                                // locate the beginning of bar.
                                int j = (int)m_markerAbsXArray[m_selectedMarker.Value - 1].Value;
                                int pointIndex = (int)(m_markerAbsXArray[m_selectedMarker.Value - 1].Value * 2);
                                if (j >= 0 && j < length)
                                {
                                    int sf = Convert.ToInt32(listIQWidth[pointIndex]);
                                    // A width of 1 is a single bar, so only wider codes get a
                                    // beginning-and-continue run.
                                    if (sf > 1)
                                    {
                                        // get walsh code number from lower.
                                        ListValue listCodeNumber = m_traceArray[3].Value;
                                        int codeNumber = Convert.ToInt32(listCodeNumber[pointIndex]);
                                        // The code level is the spacing between the bars that
                                        // belong to one wide code.
                                        int codeLevel = CalculateUtil.GetCodeLevel(codeNumber);

                                        if (pointIndex % 2 == 0)
                                        {
                                            m_barToColorsI[j] = (int)AntennaColorIndex.Beginning;
                                            // With j = 3, sf = 4, a code level of 8 and 32 bars,
                                            // the Continue bars are 11, 19 and 27. The modulo
                                            // wraps indices past the end, so j = 30 gives (30 + 8)
                                            // % 32 = 6.
                                            for (int i = 1; i < sf; i++)
                                            {
                                                int index = (j + i * codeLevel) % length;
                                                m_barToColorsI[index] = (int)AntennaColorIndex.Continue;
                                            }
                                        }
                                        else
                                        {
                                            m_barToColorsQ[j] = (int)AntennaColorIndex.Beginning;
                                            for (int i = 1; i < sf; i++)
                                            {
                                                int index = (j + i * codeLevel) % length;
                                                m_barToColorsQ[index] = (int)AntennaColorIndex.Continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Colors are attached before the data and scale are set, so the refresh
                        // below uses them.
                        m_codeDomainOvsfBarGraphIPhase.CData.BarToColors = m_barToColorsI;
                        m_codeDomainOvsfBarGraphQPhase.CData.BarToColors = m_barToColorsQ;

                        TraceToDrawdata(listCdxValues, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true);
                        TraceToDrawdata(listCdxValues, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false);


                        // Scales are recomputed on every update, so changes made while the control
                        // was idle still take effect.
                        SetupYScale();
                        SetupXScale();

                        m_codeDomainOvsfBarGraphIPhase.CData.Bars = m_barsIPhase;
                        m_codeDomainOvsfBarGraphQPhase.CData.Bars = m_barsQPhase;
                        // 5 matches the NUM_OF_DIVS / 2 passed to CalcBarValue above.
                        m_codeDomainOvsfBarGraphIPhase.CData.BarBase = 5;
                        m_codeDomainOvsfBarGraphQPhase.CData.BarBase = 5;
                        m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length, 0);
                        m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length, 0);

                        m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.RefreshDisplay);
                        m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.RefreshDisplay);
                        // Resizing follows the refresh so both graphs take half of the current
                        // height.
                        Resize();
                        SetupYRefUnit();

                        m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
                        m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
                    }
                }
            });
        }
        /// <summary>
        /// Refreshes each graph with RefreshAll and then RefreshDisplay, and only afterwards raises
        /// TraceRefreshed, so listeners see the redrawn graphs. The null-conditional call allows
        /// the event to have no subscribers.
        /// </summary>
        private void RefreshAll()
        {
            m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.RefreshAll);
            m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.RefreshAll);
            m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.RefreshDisplay);
            m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.RefreshDisplay);
            TraceRefreshed?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Arguments that are not RefreshEventArgs, and refresh types other than "TraceResults",
        /// are ignored.
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs args = e as RefreshEventArgs;
            if (args != null)
            {
                ControlsHelper.SafeBeginInvoke(this, delegate ()
                {
                    switch (args.RefreshType)
                    {
                        case "TraceResults":
                            RefreshAll();
                            break;
                    }
                });
            }
        }

        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Rescales from the current trace without rebuilding bar widths or colors. If the trace is
        /// missing or short, TraceToDrawdata's 32-point fallback is drawn.
        /// </summary>
        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            if (IsMobile())              
            {
                ControlsHelper.SafeBeginInvoke(this, delegate ()
                {
                    ListValue traceListValue = GetCdxListValue();

                    TraceToDrawdata(traceListValue, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true);
                    TraceToDrawdata(traceListValue, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false);

                    m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length, 0);
                    m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length, 0);

                    SetupYScale();
                    RefreshAll();
                }
                );
            }
        }
        /// <summary>
        /// Only the X axis and its labels change; the bar data is left as it is.
        /// </summary>
        public void CodeSpanRange_ValueChanged(object sender, EventArgs e)
        {
            if (IsMobile())
            {
                ControlsHelper.SafeBeginInvoke(this, delegate ()
                {
                    SetupXScale();
                    RefreshAll();
                }
                );
            }
        }
        /// <summary>
        /// Unlike the scale handlers, this one runs for every device setting. Both graphs show the
        /// same dirty-marker state.
        /// </summary>
        void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate ()
            {
                m_codeDomainOvsfBarGraphIPhase.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
                m_codeDomainOvsfBarGraphQPhase.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
            }
            );
        }
        /// <summary>
        /// Restores the symbol-width list that ReleaseResources cleared, which lets trace updates
        /// draw again.
        /// </summary>
        public void PrepareResources()
        {
            m_traceSymbolWidth = m_data.SafeGet<IListParameter>(NameStrings.TraceSymbolWidth);
        }
        /// <summary>
        /// Drops the cached arrays. AllocateArray rebuilds them on the next update that passes the
        /// length checks.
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
    }
}
