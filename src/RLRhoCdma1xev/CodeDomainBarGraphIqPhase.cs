namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Drawing;
   using System.Windows.Forms;

   using Agilent.SA.AppFramework;
   using Agilent.SA.Types;
   using Agilent.SA.Utils;

   using Keysight.SA.Data;

   using Xsa.Presentation.LayoutBase;
   using Xsa.Presentation.DrawEngineBase;
   using Agilent.SA.Application.Controls;
   using Agilent.SA.UIXPresentation;
   using Agilent.SA.Graph;
   using Agilent.SA.InstInterfaces;
   using Agilent.SA.Measurements.DemodMeasUtil;
   using Keysight.Ccl.Api.UI;
   using Drawing = System.Drawing;



    [DesignerCategory("")]
    public class CodeDomainBarGraphIqPhase : ResultControl
    {
      #region Private Variables

      /// <summary>
      /// Passed as the first argument of every CalcBarValue call and set as BarBase on both graphs,
      /// so bar heights and the bar base share one reference level.
      /// </summary>
      public const int MAX_CODE_LEVEL_UPLINK = 5;
      public const int DEFAULT_CODE_RANGE = 64;
      /// <summary>
      /// Number of vertical divisions, so the full Y span is NUM_OF_DIVS times the per-division
      /// value; for example, 10 dB/div gives a 100 dB span.
      /// </summary>
      public const int NUM_OF_DIVS = 10;


      /// <summary>
      /// All parameter fields from here to m_markerTraceArray are looked up by name in
      /// InitializeParameters and stay null until it runs.
      /// </summary>
      private IBooleanParameter m_dirtyFlag;
      protected IEnumParameter<RadioDevice> m_deviceSelection;
      private IDoubleParameter m_yScaleDiv;
      private IDoubleParameter m_yScaleRef;
      private IEnumParameter m_yScaleRefPos;
      private IIntParameter m_xScaleDiv;
      private IIntParameter m_xScaleRef;
      private IEnumParameter m_xScaleRefPos;
      private IIntParameter m_codeSpanStartCodeNumber;
      private IIntParameter m_codeSpanStopCodeNumber;
      private IEnumParameter m_CodeOrder;
      private IIntParameter m_selectedMarker;
      private IBooleanParameterArray m_markerStateArray;
      private IOnOffParameter m_consolidatedMarker;
      private IDoubleParameterArray m_markerAbsXArray;
      IEnumParameterArray m_markerTraceArray;

      /// <summary>
      /// Bar value per code index, one per I/Q pair in the active-state list, rebuilt on each
      /// result update.
      /// </summary>
      private short[] m_barsIPhase;
      private short[] m_barsQPhase;
      /// <summary>
      /// Color index per bar, copied from the active-state list; marker highlighting overwrites the
      /// selected code with 2 and the other codes of the same channel with 3.
      /// </summary>
      private int[] m_barToColorsI;
      private int[] m_barToColorsQ;
      /// <summary>
      /// Screen-offset values produced by TraceToDrawdata; the Q copy holds negated values so it
      /// plots downward.
      /// </summary>
      private double[] m_drawDataI;
      private double[] m_drawDataQ;

      private Color[] m_drawColors = new Color[] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };

      private Color[] m_altColors = new Color[] { Color.Red, Color.Violet };
      private int[] m_drawOrder = new int[] { 1, 0 };

      private Color[] m_barColors = new Color[] { Color.Yellow, Color.Red, Color.Blue, Color.LightBlue };
      Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_graphType = { Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar };

      private SplitContainer m_splitContainer;
      private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphQPhase;
      private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphIPhase;
      /// <summary>
      /// Cached symbol-width list; OnResultsUpdated fetches it again when it or its value is null,
      /// and ReleaseResources clears it.
      /// </summary>
      private IListParameter m_traceSymbolWidth;
      private IDataDictionary _data;



      /// <summary>
      /// Raised inside the UI-thread delegate of RefreshAll after both graphs are redrawn; the
      /// synchronous refresh at the end of OnResultsUpdated does not raise it.
      /// </summary>
      public event EventHandler TraceRefreshed = null;




      #endregion


      #region Constructors

      public CodeDomainBarGraphIqPhase(IDataDictionary data)
         : base(data)
      {
         _data = data;
         this.InitializeComponent();

         this.m_codeDomainOvsfBarGraphIPhase.Graticule.XDivision = 1;
         this.m_codeDomainOvsfBarGraphQPhase.Graticule.XDivision = 1;

         m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Power";
         InitializeGraph();
      }

      #endregion

      #region Public Methods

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

         m_codeDomainOvsfBarGraphIPhase.CDraw.BarType = BarDrawType.Uniform;
         m_codeDomainOvsfBarGraphQPhase.CDraw.BarType = BarDrawType.Uniform;

         m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColors);
         m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors);

         m_codeDomainOvsfBarGraphIPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.IGraph);
         m_codeDomainOvsfBarGraphQPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.QGraph);


         m_codeDomainOvsfBarGraphQPhase.YRef = null;
      }

      /// <summary>
      /// Description:
      /// This function initialize the system and personality parameters.
      ///
      /// Inputs:  parameter-optional modemstate name
      /// Output:  none
      /// returnValue = none
      ///
      /// </summary>
      /// <param name="name"></param>
      public void InitializeParameters(string name)
      {
         // Each field is fetched by a fixed key; the two code-span keys are built by joining two
         // name constants.
         m_deviceSelection = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
         m_yScaleDiv = _data.SafeGet<IDoubleParameter>("YScaleDivCDP");
         m_yScaleRef = _data.SafeGet<IDoubleParameter>("YScaleRefCDP");
         m_yScaleRefPos = _data.SafeGet<IEnumParameter>("YScaleRefPosCDP");
         m_xScaleDiv = _data.SafeGet<IIntParameter>("XScaleDivCDP");
         m_xScaleRef = _data.SafeGet<IIntParameter>("XScaleRefCDP");
         m_xScaleRefPos = _data.SafeGet<IEnumParameter>("XScaleRefPosCDP");
         m_codeSpanStartCodeNumber = _data.SafeGet<IIntParameter>(NameStringDisplay.CodeSpan + NameStringDisplay.StartCodeNumber);
         m_codeSpanStopCodeNumber = _data.SafeGet<IIntParameter>(NameStringDisplay.CodeSpan + NameStringDisplay.StopCodeNumber);
         m_CodeOrder = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
         m_selectedMarker = _data.SafeGet<IIntParameter>("SelectedMarker");
         m_markerStateArray = _data.SafeGet<IBooleanParameterArray>("MarkerState");
         m_consolidatedMarker = _data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp Consolidated Marker");
         m_markerAbsXArray = _data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
         m_markerTraceArray = _data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
         m_dirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
         m_traceSymbolWidth = _data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_WIDTH");
      }

      #endregion

      #region Protect Member Methods

      /// <summary>
      /// Both Y-scale parameters share one handler, and both span ends share another, so a change
      /// to either end rebuilds the whole axis.
      /// </summary>
      protected override void InitializeEvents()
      {
         base.InitializeEvents();
         this.EventConnectionManager.Add(m_yScaleDiv, YScaleRange_ValueChanged);
         this.EventConnectionManager.Add(m_yScaleRef, YScaleRange_ValueChanged);
         this.EventConnectionManager.Add(m_codeSpanStartCodeNumber, CodeSpanRange_ValueChanged);
         this.EventConnectionManager.Add(m_codeSpanStopCodeNumber, CodeSpanRange_ValueChanged);
         this.EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
      }

      /// <summary>
      /// Removes exactly the five connections that InitializeEvents added.
      /// </summary>
      protected override void UnInitializeEvents()
      {
         base.UnInitializeEvents();
         this.EventConnectionManager.Remove(m_yScaleDiv);
         this.EventConnectionManager.Remove(m_yScaleRef);
         this.EventConnectionManager.Remove(m_codeSpanStartCodeNumber);
         this.EventConnectionManager.Remove(m_codeSpanStopCodeNumber);
         this.EventConnectionManager.Remove(m_dirtyFlag);
      }

      /// <summary>
      /// Calls each handler once with a null sender so the graphs match current parameter values
      /// before any change event arrives.
      /// </summary>
      protected override void Activate()
      {
         base.Activate();
         YScaleRange_ValueChanged(null, EventArgs.Empty);
         CodeSpanRange_ValueChanged(null, EventArgs.Empty);
         DirtyFlag_ValueChanged(null, EventArgs.Empty);
      }

      #endregion

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
           UnitConversion unitConversion1 = new UnitConversion();
           UnitConversion unitConversion2 = new UnitConversion();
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
         this.m_codeDomainOvsfBarGraphIPhase.AnnXColor = ((System.Drawing.Color)(System.Drawing.Color.White));
         this.m_codeDomainOvsfBarGraphIPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.FixedNoUnit;
         this.m_codeDomainOvsfBarGraphIPhase.AnnXTitle = "";
         this.m_codeDomainOvsfBarGraphIPhase.AnnXVisible = false;
         this.m_codeDomainOvsfBarGraphIPhase.AnnXYIsForeColor = true;
         this.m_codeDomainOvsfBarGraphIPhase.AnnYColor = ((System.Drawing.Color)(System.Drawing.Color.White));
         this.m_codeDomainOvsfBarGraphIPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.FixedNoUnit;
         this.m_codeDomainOvsfBarGraphIPhase.AnnYTitle = "";
         this.m_codeDomainOvsfBarGraphIPhase.AnnYVisible = false;
         this.m_codeDomainOvsfBarGraphIPhase.BackColor = ((System.Drawing.Color)(System.Drawing.Color.Black));
         this.m_codeDomainOvsfBarGraphIPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Box;
         this.m_codeDomainOvsfBarGraphIPhase.DataAsStrings = new string[] {
                "22",
                "",
                "18",
                "1",
                "-2.17366170692444",
                "0",
                "0",
                "-2.73681807518005",
                "0",
                "0",
                "-0.315682321786881",
                "0",
                "0",
                "-2.17366170692444",
                "0",
                "0",
                "-0.0156884900480509",
                "0",
                "0",
                "-2.13517022132874",
                "0",
                "0",
                "-0.00231273448467255",
                "0",
                "0",
                "-2.25058341026306",
                "0",
                "0",
                "-0.0182902216911316",
                "0",
                "0",
                "-0.569632875919342",
                "0",
                "0",
                "-0.586030006408691",
                "0",
                "0",
                "-0.0913326963782311",
                "0",
                "0",
                "-1.66804027557373",
                "0",
                "0",
                "-0.077378423511982",
                "0"};
         this.m_codeDomainOvsfBarGraphIPhase.DataCount = 18;
         this.m_codeDomainOvsfBarGraphIPhase.DataXUnit = "";
         this.m_codeDomainOvsfBarGraphIPhase.DataYUnit = "";
         this.m_codeDomainOvsfBarGraphIPhase.DebugMask = 0;
         this.m_codeDomainOvsfBarGraphIPhase.DebugName = "";
         this.m_codeDomainOvsfBarGraphIPhase.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
         this.m_codeDomainOvsfBarGraphIPhase.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_codeDomainOvsfBarGraphIPhase.DrawAltColor = ((System.Drawing.Color)(System.Drawing.Color.Red));
         this.m_codeDomainOvsfBarGraphIPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Uniform;
         this.m_codeDomainOvsfBarGraphIPhase.DrawColor = ((System.Drawing.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
         this.m_codeDomainOvsfBarGraphIPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LineOn;
         this.m_codeDomainOvsfBarGraphIPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.YOnly;
         this.m_codeDomainOvsfBarGraphIPhase.DrawLineWidth = 0F;
         this.m_codeDomainOvsfBarGraphIPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
         this.m_codeDomainOvsfBarGraphIPhase.DrawShapeSize = 180;
         this.m_codeDomainOvsfBarGraphIPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DataMark;
         this.m_codeDomainOvsfBarGraphIPhase.DrawSymColor = ((System.Drawing.Color)(System.Drawing.Color.Lime));
         this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
         this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotSize = 15F;
         this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
         this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateSize = 15F;
         this.m_codeDomainOvsfBarGraphIPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Line;
         this.m_codeDomainOvsfBarGraphIPhase.GraticuleOn = true;
         this.m_codeDomainOvsfBarGraphIPhase.GridBackColor = ((System.Drawing.Color)(System.Drawing.Color.Black));
         this.m_codeDomainOvsfBarGraphIPhase.GridBorderColor = ((System.Drawing.Color)(System.Drawing.Color.Gray));
         this.m_codeDomainOvsfBarGraphIPhase.GridBorderLineWidth = 2F;
         this.m_codeDomainOvsfBarGraphIPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Box;
         this.m_codeDomainOvsfBarGraphIPhase.GridColor = ((System.Drawing.Color)(System.Drawing.Color.Gray));
         this.m_codeDomainOvsfBarGraphIPhase.GridLineWidth = 1F;
         this.m_codeDomainOvsfBarGraphIPhase.GridText = new string[] {
                "Walsh Code 22"};
         this.m_codeDomainOvsfBarGraphIPhase.GridVisible = true;
         this.m_codeDomainOvsfBarGraphIPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.MinorLine;
         this.m_codeDomainOvsfBarGraphIPhase.GridXMaxDecades = 10;
         this.m_codeDomainOvsfBarGraphIPhase.GridXTicks = 10;
         this.m_codeDomainOvsfBarGraphIPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.MinorLine;
         this.m_codeDomainOvsfBarGraphIPhase.GridYTicks = 10;
         this.m_codeDomainOvsfBarGraphIPhase.IsChanged = false;
         this.m_codeDomainOvsfBarGraphIPhase.IsCustomerMarker = false;
         this.m_codeDomainOvsfBarGraphIPhase.IsKeyTranslateEnable = false;
         this.m_codeDomainOvsfBarGraphIPhase.IsRefreshOnChanged = true;
         this.m_codeDomainOvsfBarGraphIPhase.Location = new System.Drawing.Point(0, 0);
         this.m_codeDomainOvsfBarGraphIPhase.MkrColor = ((System.Drawing.Color)(System.Drawing.Color.Red));
         this.m_codeDomainOvsfBarGraphIPhase.MkrIsOnDataPoint = true;
         this.m_codeDomainOvsfBarGraphIPhase.MkrsCount = 0;
         this.m_codeDomainOvsfBarGraphIPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
         this.m_codeDomainOvsfBarGraphIPhase.MkrsIsCustom = true;
         this.m_codeDomainOvsfBarGraphIPhase.MkrVisible = false;
         this.m_codeDomainOvsfBarGraphIPhase.Name = NameStringMarker.GraphCodeDomainPower;
         this.m_codeDomainOvsfBarGraphIPhase.NumHDisplayLines = 2;
         this.m_codeDomainOvsfBarGraphIPhase.NumOfTraces = 18;
         this.m_codeDomainOvsfBarGraphIPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
         this.m_codeDomainOvsfBarGraphIPhase.SclXDataMax = 10000000;
         this.m_codeDomainOvsfBarGraphIPhase.SclXDataMin = 1000000;
         this.m_codeDomainOvsfBarGraphIPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
         this.m_codeDomainOvsfBarGraphIPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Lineardb;
         this.m_codeDomainOvsfBarGraphIPhase.SclYMax = 0;
         this.m_codeDomainOvsfBarGraphIPhase.SclYMin = -120;
         this.m_codeDomainOvsfBarGraphIPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
         this.m_codeDomainOvsfBarGraphIPhase.SelectedMarker = 1;
         this.m_codeDomainOvsfBarGraphIPhase.SelectedTrace = 1;
         this.m_codeDomainOvsfBarGraphIPhase.Size = new System.Drawing.Size(720, 214);
         this.m_codeDomainOvsfBarGraphIPhase.TabIndex = 1;
         this.m_codeDomainOvsfBarGraphIPhase.Title = "";
         this.m_codeDomainOvsfBarGraphIPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
         this.m_codeDomainOvsfBarGraphIPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
         this.m_codeDomainOvsfBarGraphIPhase.YCenter = null;
         unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Lineardb;
         this.m_codeDomainOvsfBarGraphIPhase.YUnitConversion = unitConversion1;
         // 
         // m_codeDomainOvsfBarGraphQPhase
         // 
         this.m_codeDomainOvsfBarGraphQPhase.AllowDrop = true;
         this.m_codeDomainOvsfBarGraphQPhase.AnnIsLinesTopAuto = true;
         this.m_codeDomainOvsfBarGraphQPhase.AnnotationOn = true;
         this.m_codeDomainOvsfBarGraphQPhase.AnnXColor = ((System.Drawing.Color)(System.Drawing.Color.White));
         this.m_codeDomainOvsfBarGraphQPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.FixedNoUnit;
         this.m_codeDomainOvsfBarGraphQPhase.AnnXTitle = "";
         this.m_codeDomainOvsfBarGraphQPhase.AnnXVisible = false;
         this.m_codeDomainOvsfBarGraphQPhase.AnnXYIsForeColor = true;
         this.m_codeDomainOvsfBarGraphQPhase.AnnYColor = ((System.Drawing.Color)(System.Drawing.Color.White));
         this.m_codeDomainOvsfBarGraphQPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.FixedNoUnit;
         this.m_codeDomainOvsfBarGraphQPhase.AnnYTitle = "";
         this.m_codeDomainOvsfBarGraphQPhase.AnnYVisible = false;
         this.m_codeDomainOvsfBarGraphQPhase.BackColor = ((System.Drawing.Color)(System.Drawing.Color.Black));
         this.m_codeDomainOvsfBarGraphQPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Box;
         this.m_codeDomainOvsfBarGraphQPhase.DataAsStrings = new string[] {
                "22",
                "",
                "18",
                "1",
                "-2.17366170692444",
                "0",
                "0",
                "-2.73681807518005",
                "0",
                "0",
                "-0.315682321786881",
                "0",
                "0",
                "-2.17366170692444",
                "0",
                "0",
                "-0.0156884900480509",
                "0",
                "0",
                "-2.13517022132874",
                "0",
                "0",
                "-0.00231273448467255",
                "0",
                "0",
                "-2.25058341026306",
                "0",
                "0",
                "-0.0182902216911316",
                "0",
                "0",
                "-0.569632875919342",
                "0",
                "0",
                "-0.586030006408691",
                "0",
                "0",
                "-0.0913326963782311",
                "0",
                "0",
                "-1.66804027557373",
                "0",
                "0",
                "-0.077378423511982",
                "0"};
         this.m_codeDomainOvsfBarGraphQPhase.DataCount = 18;
         this.m_codeDomainOvsfBarGraphQPhase.DataXUnit = "";
         this.m_codeDomainOvsfBarGraphQPhase.DataYUnit = "";
         this.m_codeDomainOvsfBarGraphQPhase.DebugMask = 0;
         this.m_codeDomainOvsfBarGraphQPhase.DebugName = "";
         this.m_codeDomainOvsfBarGraphQPhase.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
         this.m_codeDomainOvsfBarGraphQPhase.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_codeDomainOvsfBarGraphQPhase.DrawAltColor = ((System.Drawing.Color)(System.Drawing.Color.Red));
         this.m_codeDomainOvsfBarGraphQPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Uniform;
         this.m_codeDomainOvsfBarGraphQPhase.DrawColor = ((System.Drawing.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
         this.m_codeDomainOvsfBarGraphQPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LineOn;
         this.m_codeDomainOvsfBarGraphQPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.YOnly;
         this.m_codeDomainOvsfBarGraphQPhase.DrawLineWidth = 0F;
         this.m_codeDomainOvsfBarGraphQPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
         this.m_codeDomainOvsfBarGraphQPhase.DrawShapeSize = 180;
         this.m_codeDomainOvsfBarGraphQPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DataMark;
         this.m_codeDomainOvsfBarGraphQPhase.DrawSymColor = ((System.Drawing.Color)(System.Drawing.Color.Lime));
         this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
         this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotSize = 15F;
         this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
         this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateSize = 15F;
         this.m_codeDomainOvsfBarGraphQPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Line;
         this.m_codeDomainOvsfBarGraphQPhase.GraticuleOn = true;
         this.m_codeDomainOvsfBarGraphQPhase.GridBackColor = ((System.Drawing.Color)(System.Drawing.Color.Black));
         this.m_codeDomainOvsfBarGraphQPhase.GridBorderColor = ((System.Drawing.Color)(System.Drawing.Color.Gray));
         this.m_codeDomainOvsfBarGraphQPhase.GridBorderLineWidth = 2F;
         this.m_codeDomainOvsfBarGraphQPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Box;
         this.m_codeDomainOvsfBarGraphQPhase.GridColor = ((System.Drawing.Color)(System.Drawing.Color.Gray));
         this.m_codeDomainOvsfBarGraphQPhase.GridLineWidth = 1F;
         this.m_codeDomainOvsfBarGraphQPhase.GridText = new string[] {
                "Walsh Code 22"};
         this.m_codeDomainOvsfBarGraphQPhase.GridVisible = true;
         this.m_codeDomainOvsfBarGraphQPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.MinorLine;
         this.m_codeDomainOvsfBarGraphQPhase.GridXMaxDecades = 10;
         this.m_codeDomainOvsfBarGraphQPhase.GridXTicks = 10;
         this.m_codeDomainOvsfBarGraphQPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.MinorLine;
         this.m_codeDomainOvsfBarGraphQPhase.GridYTicks = 10;
         this.m_codeDomainOvsfBarGraphQPhase.IsChanged = false;
         this.m_codeDomainOvsfBarGraphQPhase.IsCustomerMarker = false;
         this.m_codeDomainOvsfBarGraphQPhase.IsKeyTranslateEnable = false;
         this.m_codeDomainOvsfBarGraphQPhase.IsRefreshOnChanged = true;
         this.m_codeDomainOvsfBarGraphQPhase.Location = new System.Drawing.Point(0, 0);
         this.m_codeDomainOvsfBarGraphQPhase.MkrColor = ((System.Drawing.Color)(System.Drawing.Color.Red));
         this.m_codeDomainOvsfBarGraphQPhase.MkrIsOnDataPoint = true;
         this.m_codeDomainOvsfBarGraphQPhase.MkrsCount = 0;
         this.m_codeDomainOvsfBarGraphQPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
         this.m_codeDomainOvsfBarGraphQPhase.MkrsIsCustom = true;
         this.m_codeDomainOvsfBarGraphQPhase.MkrVisible = false;
         this.m_codeDomainOvsfBarGraphQPhase.Name = NameStringMarker.GraphCodeDomainPower;
         this.m_codeDomainOvsfBarGraphQPhase.NumHDisplayLines = 2;
         this.m_codeDomainOvsfBarGraphQPhase.NumOfTraces = 18;
         this.m_codeDomainOvsfBarGraphQPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
         this.m_codeDomainOvsfBarGraphQPhase.SclXDataMax = 10000000;
         this.m_codeDomainOvsfBarGraphQPhase.SclXDataMin = 1000000;
         this.m_codeDomainOvsfBarGraphQPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
         this.m_codeDomainOvsfBarGraphQPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Lineardb;
         this.m_codeDomainOvsfBarGraphQPhase.SclYMax = 0;
         this.m_codeDomainOvsfBarGraphQPhase.SclYMin = -120;
         this.m_codeDomainOvsfBarGraphQPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
         this.m_codeDomainOvsfBarGraphQPhase.SelectedMarker = 1;
         this.m_codeDomainOvsfBarGraphQPhase.SelectedTrace = 1;
         this.m_codeDomainOvsfBarGraphQPhase.Size = new System.Drawing.Size(720, 217);
         this.m_codeDomainOvsfBarGraphQPhase.TabIndex = 0;
         this.m_codeDomainOvsfBarGraphQPhase.Title = "";
         this.m_codeDomainOvsfBarGraphQPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
         this.m_codeDomainOvsfBarGraphQPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
         this.m_codeDomainOvsfBarGraphQPhase.YCenter = null;
         unitConversion2.CurrentUnit = Agilent.SA.Types.YUnitType.Lineardb;
         this.m_codeDomainOvsfBarGraphQPhase.YUnitConversion = unitConversion2;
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

      public  CodeDomainOvsfBarGraph CdpOvsfGraphIPhase
      { get { return m_codeDomainOvsfBarGraphIPhase; } }

      public CodeDomainOvsfBarGraph CdpOvsfGraphQPhase
      { get { return m_codeDomainOvsfBarGraphQPhase; } }

      /// <summary>
      /// Splits the control height evenly by integer division; for example, 432 gives 216 per
      /// graph, and an odd height loses one pixel.
      /// </summary>
      public void Resize()
      {
         m_codeDomainOvsfBarGraphIPhase.Size = new System.Drawing.Size(this.Width, this.Height / 2);
         m_codeDomainOvsfBarGraphQPhase.Size = new System.Drawing.Size(this.Width, this.Height / 2);
      }



      #region private function

      /// <summary>
      /// True only for the MS device; CodeSpanRange_ValueChanged ignores changes otherwise.
      /// </summary>
      private bool IsMobile()
      {
         if (m_deviceSelection.Value == RadioDevice.MS)
            return true;
         else
            return false;
      }

      private void SetupYRefUnit()
      {
         m_codeDomainOvsfBarGraphIPhase.YRef.Unit = "dB";
      }


      /// <summary>
      /// The switch sets the real dB window. With a reference of -10 and 10 dB/div, TOP gives -10
      /// to -110, CENTER gives 40 to -60, and BOTTOM gives 90 to -10; any other position keeps the
      /// initial values. The Q graph receives the pair in reverse order.
      /// </summary>
      private void SetupYScale()
      {
         double yRangeMax = NUM_OF_DIVS * m_yScaleDiv.Value;
         double yRangeMin = m_yScaleRef.Value;

         switch ((YRefPosition)m_yScaleRefPos.Value)
         {
            case YRefPosition.TOP:
               yRangeMax = m_yScaleRef.Value;
               yRangeMin = yRangeMax - NUM_OF_DIVS * m_yScaleDiv.Value;
               break;
            case YRefPosition.CENTER:
               yRangeMax = m_yScaleRef.Value + NUM_OF_DIVS * m_yScaleDiv.Value / 2.0;
               yRangeMin = yRangeMax - NUM_OF_DIVS * m_yScaleDiv.Value;
               break;
            case YRefPosition.BOTTOM:
               yRangeMax = m_yScaleRef.Value + NUM_OF_DIVS * m_yScaleDiv.Value;
               yRangeMin = yRangeMax - NUM_OF_DIVS * m_yScaleDiv.Value;
               break;
         }

         m_codeDomainOvsfBarGraphIPhase.SetUpYRange(yRangeMin, yRangeMax);
         m_codeDomainOvsfBarGraphQPhase.SetUpYRange(yRangeMax, yRangeMin);
         m_codeDomainOvsfBarGraphIPhase.CScale.YMax = NUM_OF_DIVS * m_yScaleDiv.Value;
         m_codeDomainOvsfBarGraphIPhase.CScale.YMin = 0;
         m_codeDomainOvsfBarGraphIPhase.CScale.YStyle = YAxisType.Linear;
         m_codeDomainOvsfBarGraphQPhase.CScale.YMax = 0;
         m_codeDomainOvsfBarGraphQPhase.CScale.YMin = -NUM_OF_DIVS * m_yScaleDiv.Value;
         m_codeDomainOvsfBarGraphQPhase.CScale.YStyle = YAxisType.Linear;

         // The reference value is written before SetupYRefUnit sets its unit, and SetupYDivScale
         // then rebuilds the labels from the same parameters.
         m_codeDomainOvsfBarGraphIPhase.YRef.Value = m_yScaleRef.Value;

         SetupYRefUnit();
         SetupYDivScale();

      }

      /// <summary>
      /// The X division parameter is used as a count of codes. With reference 0, LEFT and 64 codes,
      /// the range is 0 to 63; CENTER with reference 32 also starts at 0; RIGHT starts at the
      /// reference minus the count.
      /// </summary>
      private void SetupXScale()
      {
         int codeRangeMax;
         int codeRangeMin;
         switch ((XRefPosition)m_xScaleRefPos.Value)
         {
            case XRefPosition.LEFT:
               codeRangeMin = m_xScaleRef.Value;
               break;
            case XRefPosition.CENTER:
               codeRangeMin = m_xScaleRef.Value - m_xScaleDiv.Value / 2;
               break;
            case XRefPosition.RIGHT:
               codeRangeMin = m_xScaleRef.Value - m_xScaleDiv.Value;
               break;
            default:
               codeRangeMin = m_xScaleRef.Value;
               break;
         }
         codeRangeMax = codeRangeMin + m_xScaleDiv.Value - 1;

         double leftCode = (double)codeRangeMin;
         double rightCode = (double)codeRangeMax;

         // The range is given as max + 1 so the last code's bar gets a full slot, for example 0 to
         // 64 for codes 0 to 63.
         m_codeDomainOvsfBarGraphIPhase.SetUpXRange((double)codeRangeMin, (double)(codeRangeMax + 1));
         m_codeDomainOvsfBarGraphIPhase.CScale.XStyle = XAxisType.Linear;
         m_codeDomainOvsfBarGraphIPhase.CScale.LimitData = ScaleLimitType.CdmaTrace;
         m_codeDomainOvsfBarGraphIPhase.CScale.XDataMax = (double)codeRangeMax;
         m_codeDomainOvsfBarGraphIPhase.CScale.XDataMin = (double)codeRangeMin;

         m_codeDomainOvsfBarGraphQPhase.SetUpXRange((double)codeRangeMin, (double)(codeRangeMax + 1));
         m_codeDomainOvsfBarGraphQPhase.CScale.XStyle = XAxisType.Linear;
         m_codeDomainOvsfBarGraphQPhase.CScale.LimitData = ScaleLimitType.CdmaTrace;
         m_codeDomainOvsfBarGraphQPhase.CScale.XDataMax = (double)codeRangeMax;
         m_codeDomainOvsfBarGraphQPhase.CScale.XDataMin = (double)codeRangeMin;

         // Data x starts at 0 with step 1, so bar index equals code number regardless of the
         // visible range.
         m_codeDomainOvsfBarGraphIPhase.CData[0].XFirst = 0;
         m_codeDomainOvsfBarGraphIPhase.CData[0].XDelta = 1;
         m_codeDomainOvsfBarGraphQPhase.CData[0].XFirst = 0;
         m_codeDomainOvsfBarGraphQPhase.CData[0].XDelta = 1;

         m_codeDomainOvsfBarGraphIPhase.XLeftText.Value = leftCode;
         m_codeDomainOvsfBarGraphQPhase.XLeftText.Value = leftCode;
         m_codeDomainOvsfBarGraphIPhase.XRightText.Value = rightCode;
         m_codeDomainOvsfBarGraphQPhase.XRightText.Value = rightCode;
         // Only the Q graph shows a center label, truncated to an integer; for example, (0 + 63) /
         // 2 gives 31.
         m_codeDomainOvsfBarGraphQPhase.XCenterText.Value = (int)((leftCode + rightCode) / 2);
      }

      /// <summary>
      /// Builds dB labels for the graticule lines. In this method yRangeMax holds the per-division
      /// value, and yMaxValue is the dB value at the top of the screen, found the same way as in
      /// SetupYScale.
      /// </summary>
      private void SetupYDivScale()
      {
         double yRangeMax;
         double yRangeMin;
         double yMaxValue;
         YRefPosition yScaleType = (YRefPosition)m_yScaleRefPos.Value;

         yRangeMin = m_yScaleRef.Value;
         yRangeMax = m_yScaleDiv.Value;
         yMaxValue = yRangeMin;

         switch (yScaleType)
         {
            case YRefPosition.TOP:
               yMaxValue = yRangeMin;
               break;
            case YRefPosition.CENTER:
               yMaxValue = yRangeMin + (NUM_OF_DIVS * yRangeMax) / 2;
               break;
            case YRefPosition.BOTTOM:
               yMaxValue = yRangeMin + NUM_OF_DIVS * yRangeMax;
               break;
         }

         m_codeDomainOvsfBarGraphIPhase.Graticule.AnnotUnit = "";
         double[] yscaleValue = new double[m_codeDomainOvsfBarGraphIPhase.Graticule.YDivision + 1];
         for (int i = 0; i < yscaleValue.Length; i++)
         {
            yscaleValue[i] = yMaxValue - (yRangeMax * i);
         }
         m_codeDomainOvsfBarGraphIPhase.Graticule.YAnnotValues = yscaleValue;

         m_codeDomainOvsfBarGraphQPhase.Graticule.AnnotUnit = "";
         double[] yscaleValue1 = new double[m_codeDomainOvsfBarGraphQPhase.Graticule.YDivision + 1];
         for (int i = 0; i <yscaleValue1.Length; i++)
         {
            // Counted from the other end because the Q axis is mirrored: i = 0 gives -110 and i =
            // 10 gives -10 in the same example.
            yscaleValue1[i] = yMaxValue - (yRangeMax * (NUM_OF_DIVS - i));
         }
         m_codeDomainOvsfBarGraphQPhase.Graticule.YAnnotValues = yscaleValue1;
      }

      /// <summary>
      /// Picks the even (I) entries when isNormal and the odd (Q) entries otherwise, then converts
      /// each to a screen offset; the output length is the number of pairs, so a trailing unpaired
      /// entry is dropped.
      /// </summary>
      private void TraceToDrawdata(IListParameter traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef, bool isNormal)
      {
         int arrySize = traceListValue.Value.Length / 2;
         if (arrySize == 0 || double.IsNaN((double)traceListValue.Value[0]))
         {
            WcdmaCommonUtil.AllocateArray(ref drawData, 2);
            if (isNormal)
            {
               for (int i = 0; i < 2; i++)
                  drawData[i] = double.NegativeInfinity;
            }
            else
            {
               for (int i = 0; i < 2; i++)
                  drawData[i] = double.PositiveInfinity;
            }
         }
         else
         {
            WcdmaCommonUtil.AllocateArray(ref drawData, arrySize);
            if (isNormal)
            {
               for (int i = 0; i < arrySize; i++)

                  drawData[i] = GetYValue(yDiv, yRef, numOfDivs, (double)traceListValue.Value[2 * i], true);
            }
            else
            {
               for (int i = 0; i < arrySize; i++)
                  drawData[i] = GetYValue(yDiv, yRef, numOfDivs, (double)traceListValue.Value[2 * i + 1], false);
            }
         }
      }

      /// <summary>
      /// Returns the height above the screen bottom: the span minus the distance from the screen
      /// top, where the top is the reference (TOP), the reference plus half a span (CENTER) or the
      /// reference plus a span (BOTTOM). With TOP, reference -10 and 10 dB/div, a value of -30
      /// gives 100 - 20 = 80.
      /// </summary>
      private double GetYValue(double yDiv, double yRef, int numOfDivs, double yValue, bool isNormal)
      {
         double yValInFirstScreen;
         switch ((YRefPosition)m_yScaleRefPos.Value)
         {
            case YRefPosition.TOP:
               yValInFirstScreen = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - yValue);
               break;
            case YRefPosition.CENTER:
               yValInFirstScreen = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs / 2.0 - yValue);
               break;
            case YRefPosition.BOTTOM:
               yValInFirstScreen = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs - yValue);
               break;
            default:
               yValInFirstScreen = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - yValue);
               break;
         }

         // The Q caller passes false, and the negated result lands on the minus-span-to-0 Q scale.
         if (isNormal)
            return (yValInFirstScreen);
         else
            return (-yValInFirstScreen);
      }

      /// <summary>
      /// Looked up again on every call, so callers always see the list currently in the dictionary.
      /// </summary>
      private IListParameter GetCdxListValue()
      {
         IListParameter CdxListValue = _data.SafeGet<IListParameter>("RLRHO_CODE_POWERS");
         return CdxListValue;
      }


      #endregion



      #region Event handlers

      /// <summary>
      /// Axes are set up first, so even an early return leaves the scales matching current
      /// parameters; if any of the three lists has a null value, the method returns before drawing
      /// any data.
      /// </summary>
      public void OnResultsUpdated()
      {
         SetupYScale();
         SetupXScale();

         if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null)
         {
            m_traceSymbolWidth = _data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_WIDTH");
         }

         IListParameter activeStates = _data.SafeGet<IListParameter>("RLRHO_CODE_ACTIVE_STATES");
         IListParameter cSymbolWidth = m_traceSymbolWidth;
         IListParameter currCdpValue = GetCdxListValue();

         if (activeStates.Value == null || cSymbolWidth.Value == null || currCdpValue.Value == null)
         {
            return;
         }

         // With no active states, only the power data is pushed and refreshed; bars and color
         // indices keep their previous contents.
         int arrySize = activeStates.Value.Length / 2;
         if (arrySize == 0 || double.IsNaN((double)activeStates.Value[0]))
         {
            TraceToDrawdata(currCdpValue, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true);
            TraceToDrawdata(currCdpValue, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false);
            m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length, 0);
            m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length, 0);
            RefreshAll();
            return;
         }

         WcdmaCommonUtil.AllocateArray(ref m_barsIPhase, arrySize);
         WcdmaCommonUtil.AllocateArray(ref m_barsQPhase, arrySize);
         WcdmaCommonUtil.AllocateArray(ref m_barToColorsI, arrySize);
         WcdmaCommonUtil.AllocateArray(ref m_barToColorsQ, arrySize);
         double codeLevelI = 1;
         double codeLevelQ = 1;
         double stateCodeI=1;
         double stateCodeQ=1;
         for (int i = 0; i < arrySize; i++)
         {
            codeLevelI = (double)cSymbolWidth.Value[2 * i];
            codeLevelQ = (double)cSymbolWidth.Value[2 * i + 1];
            stateCodeI = (double)activeStates.Value[2 * i];
            stateCodeQ = (double)activeStates.Value[2 * i + 1];

            // In Ovfs order every bar gets level 1; otherwise each branch's symbol width sets its
            // bar level.
            if ((Enum_RhoCdma1xev_Disp_CodeOrder)m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.Ovfs)
            {
               m_barsIPhase[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_UPLINK, 1);
               m_barsQPhase[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_UPLINK, 1);
            }
            else
            {
               m_barsIPhase[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_UPLINK, (int)codeLevelI);
               m_barsQPhase[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_UPLINK, (int)codeLevelQ);
            }

            //normal
            m_barToColorsI[i] = (int)stateCodeI;
            // The active-state value itself serves as the color index.
            m_barToColorsQ[i] = (int)stateCodeQ;


         }


         //mark single physical (+/- P codes) by changing normal drawColor to alternate drawColor
         if (m_codeDomainOvsfBarGraphIPhase.Markers.SelectedMarkerNum == m_selectedMarker.Value
             && m_markerStateArray[m_selectedMarker.Value - 1].Value
             && (Enum_RhoCdma1xev_Disp_CodeOrder)m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.Ovfs
             && m_consolidatedMarker.Value == OnOffValue.OFF)
         {
            // This highlighting runs only when the graph's selected marker equals the parameter,
            // that marker is on, Ovfs order is active and consolidated marker is off, and then
            // only for a marker on the code-domain power trace.
            MarkerTrace curTraceMode = (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
            if (m_codeDomainOvsfBarGraphIPhase.Name == NameStringMarker.GraphCodeDomainPower
               && (curTraceMode == MarkerTrace.MeasurementTraceCodeDomainPower))
            {
               // The integer part of the marker X is the code, and twice X selects the list entry.
               // X = 5.0 gives entry 10 (even, so I), while X = 5.5 gives entry 11 (odd, so the Q
               // branch of code 5).
               int baseCode = (int)m_markerAbsXArray[m_selectedMarker.Value - 1].Value;
               int offsetCode = (int)(m_markerAbsXArray[m_selectedMarker.Value - 1].Value * 2);

               if ((baseCode >= 0) && (baseCode < arrySize))
               {
                  // Only a branch whose symbol width is above 1 has sibling codes to highlight.
                  int curCodeLevel = Convert.ToInt32(cSymbolWidth.Value[offsetCode]);

                  if (curCodeLevel > 1)
                  {
                     IListParameter symbolRates = _data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_RATE");

                     int symbolSampleRate = Convert.ToInt32(symbolRates.Value[offsetCode]);
                     // The step between sibling codes is 2 to the code level. A rate of 76800
                     // doubles four times to reach 1228800, which gives level 4 and step 16; with
                     // width 4 and base code 3 out of 64, codes 19, 35 and 51 get color 3.
                     int codeLevel = SymbolRateToCodeLevel(symbolSampleRate);

                     int step = (int)Math.Pow(2.0, (double)codeLevel);

                     if ((offsetCode % 2) == 0)
                     {
                        m_barToColorsI[baseCode] = 2;
                        for (int restCode = 1; restCode < curCodeLevel; restCode++)
                        {
                           // The modulo wraps siblings that run past the last code back to the
                           // start of the bar arrays.
                           int code = (baseCode + (restCode * step)) % arrySize;
                           m_barToColorsI[code] = 3;
                        }
                     }
                     else
                     {
                        m_barToColorsQ[baseCode] = 2;
                        for (int restCode = 1; restCode < curCodeLevel; restCode++)
                        {
                           int code = (baseCode + (restCode * step)) % arrySize;
                           m_barToColorsQ[code] = 3;
                        }
                     }
                  }
               }

            }
         }

         // Bars, bar base and color indices are set before the trace data, and both graphs are
         // then refreshed directly on this thread.
         TraceToDrawdata(currCdpValue, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true);
         TraceToDrawdata(currCdpValue, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false);
         m_codeDomainOvsfBarGraphIPhase.CData.Bars = m_barsIPhase;
         m_codeDomainOvsfBarGraphQPhase.CData.Bars = m_barsQPhase;
         m_codeDomainOvsfBarGraphIPhase.CData.BarBase = MAX_CODE_LEVEL_UPLINK;
         m_codeDomainOvsfBarGraphQPhase.CData.BarBase = MAX_CODE_LEVEL_UPLINK;
         m_codeDomainOvsfBarGraphIPhase.CData.BarToColors = m_barToColorsI;
         m_codeDomainOvsfBarGraphQPhase.CData.BarToColors = m_barToColorsQ;
         m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length, 0);
         m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length, 0);
         
         m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Default);
         m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Default);
         m_codeDomainOvsfBarGraphQPhase.SlotNumberText.Visible = false;

         // The label text comes from the external string selected by the current code order, not
         // from the graph's own formatting.
         m_codeDomainOvsfBarGraphQPhase.ScrambleCode.UseExternalFormat = true;
         if ((Enum_RhoCdma1xev_Disp_CodeOrder)m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.Walsh)
         {
            m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Ovfs Code";
         }
         else
         {
            m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Walsh Code";
         }

         // The graphs are resized to half height each, then invalidated without their children so
         // they repaint at the new size.
         Resize();
         m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
         m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
      }

      /// <summary>
      /// Convert the symbol rate to a code level
      /// </summary>
      /// <param name="symbolRate"></param>
      /// <returns> Code level of the conversion</returns>
      public int SymbolRateToCodeLevel(int symbolRate)
      {
         // Counts how many doublings take the rate up to 1228800. For example, 153600 gives 3, any
         // rate at or above the maximum gives 0, and a rate that is not a power-of-two fraction
         // rounds up, so 1000000 gives 1. A rate below 1 returns int.MinValue.
         int maxSymbol = 1228800;

         if (symbolRate < 1)
         {
            return int.MinValue;
         }

         int codeLevel = 0;
         while (symbolRate < maxSymbol)
         {
            symbolRate = symbolRate * 2;
            codeLevel++;
         }

         return codeLevel;
      }

      /// <summary>
      /// Posts to the UI thread a measure-data refresh followed by a default refresh of each graph,
      /// then raises TraceRefreshed.
      /// </summary>
      void RefreshAll()
      {
         m_codeDomainOvsfBarGraphIPhase.SafeBeginInvoke(new MethodInvoker(delegate
         {
            m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.MeasureData);
            m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.MeasureData);
            m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Default);
            m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Default);

            if (this.TraceRefreshed != null)
            {
               this.TraceRefreshed(this, EventArgs.Empty);
            }
         }));
      }

      public void OnRefresh()
      {
         RefreshAll();
      }


      /// <summary>
      /// Runs on the UI thread, rebuilding the axis and then the draw data; when there is no power
      /// data, it stops after the axis update without refreshing.
      /// </summary>
      public void YScaleRange_ValueChanged(object sender, EventArgs e)
      {
         this.SafeBeginInvoke(new MethodInvoker(delegate()
         {

            SetupYScale();
            IListParameter currCdpValue = GetCdxListValue();

            if (currCdpValue.Value == null || currCdpValue.Value.Length == 0)
               return;
            TraceToDrawdata(currCdpValue, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true);
            TraceToDrawdata(currCdpValue, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false);
            m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length, 0);
            m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length, 0);
            RefreshAll();
         }));

      }

      /// <summary>
      /// Rebuilds only the X axis, from the X-scale parameters rather than the span values
      /// themselves, and only for the MS device.
      /// </summary>
      public void CodeSpanRange_ValueChanged(object sender, EventArgs e)
      {
         if (IsMobile())
         {
            this.SafeBeginInvoke(new MethodInvoker(delegate()
            {
               SetupXScale();
               RefreshAll();
            }));
         }
      }

      public void ScrambleCode_ValueChanged(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// Shows or hides the dirty marker on both graphs from the flag and repaints them on the UI
      /// thread.
      /// </summary>
      void DirtyFlag_ValueChanged(object sender, EventArgs e)
      {
         this.SafeBeginInvoke(new MethodInvoker(delegate()
         {
            m_codeDomainOvsfBarGraphIPhase.DirtyMarker.Visible = m_dirtyFlag.Value;
            m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
            m_codeDomainOvsfBarGraphQPhase.DirtyMarker.Visible = m_dirtyFlag.Value;
            m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
         }));
      }
      #endregion

      /// <summary>
      /// Refreshes the cached symbol-width list from the dictionary.
      /// </summary>
      public void PrepareResources()
      {
         m_traceSymbolWidth = _data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_WIDTH"); ;
      }

      /// <summary>
      /// Drops the cached arrays and the symbol-width list; the next OnResultsUpdated fetches the
      /// list again because of its null check.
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
