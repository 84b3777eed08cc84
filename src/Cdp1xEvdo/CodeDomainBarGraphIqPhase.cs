using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
	/// <summary>
	/// Displays the Code Bar Graph I,Q Phase results.
	/// </summary>
	[DesignerCategory("")]
	public class CodeDomainBarGraphIqPhase : ResultControl
	{
		#region Public definitions

		public enum BarGraphTraceType
		{
			CodeDomainPower,
			CodeDomainError
		}

		public const int BASE_CODE_LENGTH_DOWNLINK = 512;
		/// <summary>
		/// DrawResults passes this level to CalcBarValue for every code of both phases.
		/// </summary>
		public const int MAX_CODE_LEVEL_DOWNLINK = 7;
		public const int BASE_CODE_LENGTH_UPLINK = 256;
		public const int MAX_CODE_LEVEL_UPLINK = 7;
		public const int DEFAULT_CODE_RANGE = 64;
		/// <summary>
		/// Number of vertical divisions, so the full Y span is NUM_OF_DIVS times scale/div; for
		/// example, 10 divisions at 10 per division gives 100.
		/// </summary>
		public const int NUM_OF_DIVS = 10;

		#endregion

		#region Local definitions

		// local variables for display parameters
		private IBooleanParameter m_dirtyFlag;
        /// <summary>
        /// YScaleRangeValueChanged and CodeSpanRangeValueChanged act only when this parameter reads
        /// Mobile.
        /// </summary>
        private IEnumParameter<RadioDevice> m_deviceSelection;

        // local variables for scale
		private IBooleanParameter m_YScaleAutoChangeable;
		/// <summary>
		/// Scale/div and reference level, both read at every conversion, so changing either needs
		/// new draw data and not just a new axis.
		/// </summary>
		private IDoubleParameter m_yScaleDiv;
		private IDoubleParameter m_yScaleRef;
		private IBooleanParameter m_yScaleAuto;
		/// <summary>
		/// Reference position passed to the auto-scaling helpers in UpdateXyScale and
		/// AdjustYRefValue.
		/// </summary>
		private IEnumParameter m_yScaleRefPos;

		// local variables for draw UI
		private IIntParameter m_codeSpanStartCodeNumber;
		/// <summary>
		/// DrawResults overwrites this with the last code index before SetupXScale reads it.
		/// </summary>
		private IIntParameter m_codeSpanStopCodeNumber;
		private IEnumParameter m_measType;
		/// <summary>
		/// Per-code bar widths and color indices for each phase, plus the converted draw data. They
		/// are reused across draws through AllocateArray and set to null by ReleaseResources.
		/// </summary>
		private short[] m_barsIPhase = null;
		private short[] m_barsQPhase = null;
		private int[] m_barToColorsI = null;
		private int[] m_barToColorsQ = null;
		private double[] m_drawDataI = null;
		private double[] m_drawDataQ = null;
		private SplitContainer m_splitContainer;
		private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphQPhase;
		private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphIPhase;
		private BarGraphTraceType m_barGraphTraceType;

		// global data dictionary
		private IDataDictionary _data;

		// local variables for result objects
		private SAListParameterArray<double> m_traceArray;
		private IListParameter m_traceSymbolWidth;
	    /// <summary>
	    /// Added to m_TimeSlot, modulo 16, to build the slot label.
	    /// </summary>
	    private IIntParameter m_sresMeasOffsetSlotIndex;
	    private IIntParameter m_TimeSlot;
        /// <summary>
        /// Decides whether the graph label reads Ovsf or Walsh.
        /// </summary>
        private IEnumParameter m_CodeOrder;

        #endregion

        #region Display Resources

        /// <summary>
        /// Colors handed to both graphs' draw engines in InitializeGraph, together with the
        /// alternate colors, bar colors, draw order and graph type below.
        /// </summary>
        private System.Drawing.Color[] m_drawColors = new System.Drawing.Color[] {
                System.Drawing.Color.GreenYellow,
                System.Drawing.Color.Cyan,
                System.Drawing.Color.LightSalmon,
                System.Drawing.Color.Beige
        };

        private System.Drawing.Color[] m_altColors = new System.Drawing.Color[] {
                System.Drawing.Color.Red,
                System.Drawing.Color.Violet
        };

        private System.Drawing.Color[] m_barColors = new System.Drawing.Color[] {
                System.Drawing.Color.Yellow,
                System.Drawing.Color.Red
        };

        /// <summary>
        /// Draw order shared by both graphs.
        /// </summary>
        private int[] m_drawOrder = new int[] { 1, 0 };

		private GraphDrawType[] m_graphType = new GraphDrawType[] { GraphDrawType.Bar };

        #endregion

        #region Construction

        /// <summary>
		/// Initializes a new instance of the CodeDomainBarGraphIqPhase class.
		/// </summary>
		/// <param name="data">The data dictionary this class refers to.</param>
		public CodeDomainBarGraphIqPhase(IDataDictionary data)
		{
			// The dictionary is stored first, then the child graphs are built, because the title
			// and InitializeGraph below need graphs that already exist.
			this._data = data;
			this.InitializeComponent();
			this.m_barGraphTraceType = BarGraphTraceType.CodeDomainPower;
            this.m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Power";
			// Graph setup only; parameters and result objects are still unset until
			// InitializeParameters is called.
			this.InitializeGraph();
		}

		#endregion

		#region Users methods
        /// <summary>
        /// Changes the graph title based on which trace to display. This method should be called soon after creating
        /// the control.
        /// </summary>
        /// <param name="barGraphTraceType">The type of trace to display</param>
        public void SetTraceType(BarGraphTraceType barGraphTraceType)
        {
            this.m_barGraphTraceType = barGraphTraceType;
            if (BarGraphTraceType.CodeDomainPower == barGraphTraceType)
                this.m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Power";
            else
                this.m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Error";
        }
		/// <summary>
		/// This method initialize display parameters and graph condfigurations.
		/// </summary>
		public void InitializeGraph()
		{
            // One data trace per graph. With IsXScaled off, point positions come from the XFirst
            // and XDelta values set in SetupXScale.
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
            this.m_codeDomainOvsfBarGraphIPhase.CDraw.BarType = BarDrawType.Rectangular;
            this.m_codeDomainOvsfBarGraphQPhase.CDraw.BarType = BarDrawType.Rectangular;
            this.m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(this.m_barColors);
            this.m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors);
			// Phase-specific setup runs after the shared draw settings above, and the X division
			// is set after it.
			this.m_codeDomainOvsfBarGraphIPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.Inphase);
			this.m_codeDomainOvsfBarGraphQPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.Quadrature);
			this.m_codeDomainOvsfBarGraphIPhase.Graticule.XDivision = 1;
			this.m_codeDomainOvsfBarGraphQPhase.Graticule.XDivision = 1;
            this.m_codeDomainOvsfBarGraphQPhase.YRef = null;
        }

		/// <summary>
		/// This method initialize all the datum-it-wants.
		/// </summary>
		public void InitializeParameters(string name)
		{
            // The name suffix selects per-window scale parameters, while code span, measurement
            // type and the dirty marker are looked up without the suffix.
            this.m_deviceSelection = this._data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			this.m_YScaleAutoChangeable = this._data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAutoChangeable + name);
			this.m_yScaleDiv = this._data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + name);
			this.m_yScaleRef = this._data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + name);
			this.m_yScaleAuto = this._data.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + name);
			this.m_yScaleRefPos = this._data.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + name);
			this.m_codeSpanStartCodeNumber = this._data.SafeGet<IIntParameter>(NameStringDisplay.CodeSpan + NameStringDisplay.StartCodeNumber);
			this.m_codeSpanStopCodeNumber = this._data.SafeGet<IIntParameter>(NameStringDisplay.CodeSpan + NameStringDisplay.StopCodeNumber);
			this.m_measType = this._data.SafeGet<IEnumParameter>("MeasType");
			this.m_dirtyFlag = this._data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Result objects are linked last, after the display parameters.
            this.InitializeResultObjects();
        }

        /// <summary>
        /// Initializes result object links
        /// </summary>
        private void InitializeResultObjects()
        {
            // DrawResults and the scaling code read entries 2 (power, also used for the
            // reference), 4 (code levels used as colors), 7 (auto range) and 8 (error).
            this.m_traceArray = this._data.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
            this.m_traceSymbolWidth = this._data.SafeGet<IListParameter>(NameStringResults.TraceSymbolWidth);
            this.m_sresMeasOffsetSlotIndex = this._data.SafeGet<IIntParameter>("MeasOffset");
            this.m_TimeSlot = this._data.SafeGet<IIntParameter>("FirstSlotNum");
            this.m_CodeOrder = this._data.SafeGet<IEnumParameter>("CodeOrder");
        }
		/// <summary>
		/// This method sets up events for parameters.
		/// </summary>
		protected override void InitializeEvents()
		{
			base.InitializeEvents();
			// Changes to scale/div and to the reference both go to the same handler, which
			// rebuilds draw data and the Y scale.
			this.EventConnectionManager.Add(this.m_yScaleDiv, new EventHandler(YScaleRangeValueChanged));
			this.EventConnectionManager.Add(this.m_yScaleRef, new EventHandler(YScaleRangeValueChanged));
			this.EventConnectionManager.Add(this.m_yScaleAuto, new EventHandler(YScaleAutoValueChanged));
			this.EventConnectionManager.Add(this.m_dirtyFlag, new EventHandler(DirtyFlagValueChanged));
		}

		/// <summary>
		/// This method remove event beings assinged for parameters.
		/// </summary>
		protected override void UnInitializeEvents()
		{
			// Removes exactly the four parameters added in InitializeEvents; any handler added
			// there needs a matching Remove here.
			base.UnInitializeEvents();
			this.EventConnectionManager.Remove(this.m_yScaleDiv);
			this.EventConnectionManager.Remove(this.m_yScaleRef);
			this.EventConnectionManager.Remove(this.m_yScaleAuto);
			this.EventConnectionManager.Remove(this.m_dirtyFlag);
		}

		/// <summary>
		/// This metghod defines procedures taken place when control is activated.
		/// </summary>
		protected override void Activate()
		{
			base.Activate();
			// Calls the handlers directly with a null sender so the display matches the current
			// parameter values without waiting for a change event.
			this.YScaleRangeValueChanged(null, EventArgs.Empty);
			this.YScaleAutoValueChanged(null, EventArgs.Empty);
			this.DirtyFlagValueChanged(null, EventArgs.Empty);
		}

		/// <summary>
		/// This metghod defines procedures taken place when control is inactivated.
		/// </summary>
		protected override void InActivate()
		{
			base.InActivate();
		}

		/// <summary>
		/// This method initializes all the UI componenet used in this user control.
		/// </summary>
		private void InitializeComponent()
		{
			Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
			Agilent.SA.Graph.UnitConversion unitConversion2 = new Agilent.SA.Graph.UnitConversion();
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
			this._border.Size = new System.Drawing.Size(720, 432);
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
			this.m_codeDomainOvsfBarGraphIPhase.AnnXColor = System.Drawing.Color.White;
			this.m_codeDomainOvsfBarGraphIPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SciNumber;
			this.m_codeDomainOvsfBarGraphIPhase.AnnXTitle = "";
			this.m_codeDomainOvsfBarGraphIPhase.AnnXVisible = false;
			this.m_codeDomainOvsfBarGraphIPhase.AnnXYIsForeColor = true;
			this.m_codeDomainOvsfBarGraphIPhase.AnnYColor = System.Drawing.Color.White;
			this.m_codeDomainOvsfBarGraphIPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SciNumber;
			this.m_codeDomainOvsfBarGraphIPhase.AnnYTitle = "";
			this.m_codeDomainOvsfBarGraphIPhase.AnnYVisible = false;
			this.m_codeDomainOvsfBarGraphIPhase.BackColor = System.Drawing.Color.Black;
			this.m_codeDomainOvsfBarGraphIPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
			this.m_codeDomainOvsfBarGraphIPhase.DataAsStrings = new string[] {
        ""};
			this.m_codeDomainOvsfBarGraphIPhase.DataCount = 18;
			this.m_codeDomainOvsfBarGraphIPhase.DataXUnit = "";
			this.m_codeDomainOvsfBarGraphIPhase.DataYUnit = "";
			this.m_codeDomainOvsfBarGraphIPhase.DebugMask = 0;
			this.m_codeDomainOvsfBarGraphIPhase.DebugName = "";
			this.m_codeDomainOvsfBarGraphIPhase.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_codeDomainOvsfBarGraphIPhase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_codeDomainOvsfBarGraphIPhase.DrawAltColor = System.Drawing.Color.Red;
			this.m_codeDomainOvsfBarGraphIPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Rectangular;
			this.m_codeDomainOvsfBarGraphIPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0))))); ;
			this.m_codeDomainOvsfBarGraphIPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.SymbolLinesInterpolation;
			this.m_codeDomainOvsfBarGraphIPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
			this.m_codeDomainOvsfBarGraphIPhase.DrawLineWidth = 0F;
			this.m_codeDomainOvsfBarGraphIPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Lines;
			this.m_codeDomainOvsfBarGraphIPhase.DrawShapeSize = 180;
			this.m_codeDomainOvsfBarGraphIPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square;
			this.m_codeDomainOvsfBarGraphIPhase.DrawSymColor = System.Drawing.Color.Lime;
			this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Custom0;
			this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotSize = 15F;
			this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Custom0;
			this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateSize = 15F;
			this.m_codeDomainOvsfBarGraphIPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Standard;
			this.m_codeDomainOvsfBarGraphIPhase.GraticuleOn = true;
			this.m_codeDomainOvsfBarGraphIPhase.GridBackColor = System.Drawing.Color.Black;
			this.m_codeDomainOvsfBarGraphIPhase.GridBorderColor = System.Drawing.Color.Gray;
			this.m_codeDomainOvsfBarGraphIPhase.GridBorderLineWidth = 2F;
			this.m_codeDomainOvsfBarGraphIPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
			this.m_codeDomainOvsfBarGraphIPhase.GridColor = System.Drawing.Color.Gray;
			this.m_codeDomainOvsfBarGraphIPhase.GridLineWidth = 1F;
			this.m_codeDomainOvsfBarGraphIPhase.GridText = new string[] {
        ""};
			this.m_codeDomainOvsfBarGraphIPhase.GridVisible = true;
			this.m_codeDomainOvsfBarGraphIPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
			this.m_codeDomainOvsfBarGraphIPhase.GridXMaxDecades = 10D;
			this.m_codeDomainOvsfBarGraphIPhase.GridXTicks = ((short)(10));
			this.m_codeDomainOvsfBarGraphIPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
			this.m_codeDomainOvsfBarGraphIPhase.GridYTicks = ((short)(10));
			this.m_codeDomainOvsfBarGraphIPhase.IsChanged = false;
			this.m_codeDomainOvsfBarGraphIPhase.IsCustomerMarker = false;
			this.m_codeDomainOvsfBarGraphIPhase.IsKeyTranslateEnable = false;
			this.m_codeDomainOvsfBarGraphIPhase.IsRefreshOnChanged = true;
			this.m_codeDomainOvsfBarGraphIPhase.Location = new System.Drawing.Point(0, 0);
			this.m_codeDomainOvsfBarGraphIPhase.MkrColor = System.Drawing.Color.Red;
			this.m_codeDomainOvsfBarGraphIPhase.MkrIsOnDataPoint = true;
			this.m_codeDomainOvsfBarGraphIPhase.MkrsCount = 0;
			this.m_codeDomainOvsfBarGraphIPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.CrossLine;
			this.m_codeDomainOvsfBarGraphIPhase.MkrsIsCustom = true;
			this.m_codeDomainOvsfBarGraphIPhase.MkrVisible = false;
			this.m_codeDomainOvsfBarGraphIPhase.Name = "m_codeDomainOvsfBarGraphIPhase";
			this.m_codeDomainOvsfBarGraphIPhase.NumHDisplayLines = 2;
			this.m_codeDomainOvsfBarGraphIPhase.NumOfTraces = 18;
			this.m_codeDomainOvsfBarGraphIPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LIN;
			this.m_codeDomainOvsfBarGraphIPhase.SclXDataMax = 10000000D;
			this.m_codeDomainOvsfBarGraphIPhase.SclXDataMin = 1000000D;
			this.m_codeDomainOvsfBarGraphIPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LinearType;
			this.m_codeDomainOvsfBarGraphIPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LIN;
			this.m_codeDomainOvsfBarGraphIPhase.SclYMax = 0D;
			this.m_codeDomainOvsfBarGraphIPhase.SclYMin = -120D;
			this.m_codeDomainOvsfBarGraphIPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.LinearType;
			this.m_codeDomainOvsfBarGraphIPhase.SelectedMarker = 1;
			this.m_codeDomainOvsfBarGraphIPhase.SelectedTrace = 1;
			this.m_codeDomainOvsfBarGraphIPhase.Size = new System.Drawing.Size(720, 214);
			this.m_codeDomainOvsfBarGraphIPhase.TabIndex = 1;
			this.m_codeDomainOvsfBarGraphIPhase.Title = "";
			this.m_codeDomainOvsfBarGraphIPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.m_codeDomainOvsfBarGraphIPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
			this.m_codeDomainOvsfBarGraphIPhase.YCenter = null;
			unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
			this.m_codeDomainOvsfBarGraphIPhase.YUnitConversion = unitConversion1;
			// 
			// m_codeDomainOvsfBarGraphQPhase
			// 
			this.m_codeDomainOvsfBarGraphQPhase.AllowDrop = true;
			this.m_codeDomainOvsfBarGraphQPhase.AnnIsLinesTopAuto = true;
			this.m_codeDomainOvsfBarGraphQPhase.AnnotationOn = true;
			this.m_codeDomainOvsfBarGraphQPhase.AnnXColor = System.Drawing.Color.White;
			this.m_codeDomainOvsfBarGraphQPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SciNumber;
			this.m_codeDomainOvsfBarGraphQPhase.AnnXTitle = "";
			this.m_codeDomainOvsfBarGraphQPhase.AnnXVisible = false;
			this.m_codeDomainOvsfBarGraphQPhase.AnnXYIsForeColor = true;
			this.m_codeDomainOvsfBarGraphQPhase.AnnYColor = System.Drawing.Color.White;
			this.m_codeDomainOvsfBarGraphQPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.SciNumber;
			this.m_codeDomainOvsfBarGraphQPhase.AnnYTitle = "";
			this.m_codeDomainOvsfBarGraphQPhase.AnnYVisible = false;
			this.m_codeDomainOvsfBarGraphQPhase.BackColor = System.Drawing.Color.Black;
			this.m_codeDomainOvsfBarGraphQPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
			this.m_codeDomainOvsfBarGraphQPhase.DataAsStrings = new string[] {
        ""};
			this.m_codeDomainOvsfBarGraphQPhase.DataCount = 18;
			this.m_codeDomainOvsfBarGraphQPhase.DataXUnit = "";
			this.m_codeDomainOvsfBarGraphQPhase.DataYUnit = "";
			this.m_codeDomainOvsfBarGraphQPhase.DebugMask = 0;
			this.m_codeDomainOvsfBarGraphQPhase.DebugName = "";
			this.m_codeDomainOvsfBarGraphQPhase.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_codeDomainOvsfBarGraphQPhase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_codeDomainOvsfBarGraphQPhase.DrawAltColor = System.Drawing.Color.Red;
			this.m_codeDomainOvsfBarGraphQPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Rectangular;
			this.m_codeDomainOvsfBarGraphQPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.m_codeDomainOvsfBarGraphQPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.SymbolLinesInterpolation;
			this.m_codeDomainOvsfBarGraphQPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
			this.m_codeDomainOvsfBarGraphQPhase.DrawLineWidth = 0F;
			this.m_codeDomainOvsfBarGraphQPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Lines;
			this.m_codeDomainOvsfBarGraphQPhase.DrawShapeSize = 180;
			this.m_codeDomainOvsfBarGraphQPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square;
			this.m_codeDomainOvsfBarGraphQPhase.DrawSymColor = System.Drawing.Color.Lime;
			this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Custom0;
			this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotSize = 15F;
			this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Custom0;
			this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateSize = 15F;
			this.m_codeDomainOvsfBarGraphQPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Standard;
			this.m_codeDomainOvsfBarGraphQPhase.GraticuleOn = true;
			this.m_codeDomainOvsfBarGraphQPhase.GridBackColor = System.Drawing.Color.Black;
			this.m_codeDomainOvsfBarGraphQPhase.GridBorderColor = System.Drawing.Color.Gray;
			this.m_codeDomainOvsfBarGraphQPhase.GridBorderLineWidth = 2F;
			this.m_codeDomainOvsfBarGraphQPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
			this.m_codeDomainOvsfBarGraphQPhase.GridColor = System.Drawing.Color.Gray;
			this.m_codeDomainOvsfBarGraphQPhase.GridLineWidth = 1F;
			this.m_codeDomainOvsfBarGraphQPhase.GridText = new string[] {
        ""};
			this.m_codeDomainOvsfBarGraphQPhase.GridVisible = true;
			this.m_codeDomainOvsfBarGraphQPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
			this.m_codeDomainOvsfBarGraphQPhase.GridXMaxDecades = 10D;
			this.m_codeDomainOvsfBarGraphQPhase.GridXTicks = ((short)(10));
			this.m_codeDomainOvsfBarGraphQPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Line;
            this.m_codeDomainOvsfBarGraphQPhase.GridYTicks = ((short)(10));
			this.m_codeDomainOvsfBarGraphQPhase.IsChanged = false;
			this.m_codeDomainOvsfBarGraphQPhase.IsCustomerMarker = false;
			this.m_codeDomainOvsfBarGraphQPhase.IsKeyTranslateEnable = false;
			this.m_codeDomainOvsfBarGraphQPhase.IsRefreshOnChanged = true;
			this.m_codeDomainOvsfBarGraphQPhase.Location = new System.Drawing.Point(0, 0);
			this.m_codeDomainOvsfBarGraphQPhase.MkrColor = System.Drawing.Color.Red;
			this.m_codeDomainOvsfBarGraphQPhase.MkrIsOnDataPoint = true;
			this.m_codeDomainOvsfBarGraphQPhase.MkrsCount = 0;
			this.m_codeDomainOvsfBarGraphQPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.CrossLine;
			this.m_codeDomainOvsfBarGraphQPhase.MkrsIsCustom = true;
			this.m_codeDomainOvsfBarGraphQPhase.MkrVisible = false;
			this.m_codeDomainOvsfBarGraphQPhase.Name = "m_codeDomainOvsfBarGraphQPhase";
			this.m_codeDomainOvsfBarGraphQPhase.NumHDisplayLines = 2;
			this.m_codeDomainOvsfBarGraphQPhase.NumOfTraces = 18;
			this.m_codeDomainOvsfBarGraphQPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LIN;
			this.m_codeDomainOvsfBarGraphQPhase.SclXDataMax = 10000000D;
			this.m_codeDomainOvsfBarGraphQPhase.SclXDataMin = 1000000D;
			this.m_codeDomainOvsfBarGraphQPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LinearType;
			this.m_codeDomainOvsfBarGraphQPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LIN;
			this.m_codeDomainOvsfBarGraphQPhase.SclYMax = 0D;
			this.m_codeDomainOvsfBarGraphQPhase.SclYMin = -120D;
			this.m_codeDomainOvsfBarGraphQPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.LinearType;
			this.m_codeDomainOvsfBarGraphQPhase.SelectedMarker = 1;
			this.m_codeDomainOvsfBarGraphQPhase.SelectedTrace = 1;
			this.m_codeDomainOvsfBarGraphQPhase.Size = new System.Drawing.Size(720, 217);
			this.m_codeDomainOvsfBarGraphQPhase.TabIndex = 0;
			this.m_codeDomainOvsfBarGraphQPhase.Title = "";
			this.m_codeDomainOvsfBarGraphQPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.m_codeDomainOvsfBarGraphQPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
			this.m_codeDomainOvsfBarGraphQPhase.YCenter = null;
			unitConversion2.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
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

		/// <summary>
		/// This method returns the property of code bar graph I phase.
		/// </summary>
		public CodeDomainOvsfBarGraph CdpOvsfGraphIPhase
		{
			get
			{
				return this.m_codeDomainOvsfBarGraphIPhase;
			}
		}

		/// <summary>
		/// This method returns the property of code bar graph Q phase.
		/// </summary>
		public CodeDomainOvsfBarGraph CdpOvsfGraphQPhase
		{
			get
			{
				return this.m_codeDomainOvsfBarGraphQPhase;
			}
		}

		/// <summary>
		/// This method resize control.
		/// </summary>
		public void Resize()
		{
			// Gives each graph half the control height; for example, 432 becomes 216 each,
			// replacing the 214 and 217 set at design time.
			this.m_codeDomainOvsfBarGraphIPhase.Size = new System.Drawing.Size(this.Width, this.Height/2);
			this.m_codeDomainOvsfBarGraphQPhase.Size = new System.Drawing.Size(this.Width, this.Height/2);
        }

        /// <summary>
        /// This method returns a value indicates if selected device is Mobile.
        /// </summary>
        /// <returns></returns>
        private bool IsMobile()
        {
            return (this.m_deviceSelection.Value == RadioDevice.Mobile);
        }

        /// <summary>
        /// This method sets up units in yref.
        /// </summary>
        private void SetupYRefUnit()
        {
            // Sets the reference unit from the measurement type; any type not listed leaves the
            // previous unit in place.
            if ((MeasResultsType)this.m_measType.Value == MeasResultsType.Linear)
                this.m_codeDomainOvsfBarGraphIPhase.YRef.Unit = "mW";
            else if ((MeasResultsType)this.m_measType.Value == MeasResultsType.Log)
                this.m_codeDomainOvsfBarGraphIPhase.YRef.Unit = "dBm";
            else
            {
                if ((MeasResultsType)this.m_measType.Value == MeasResultsType.AbsRatio)
                    this.m_codeDomainOvsfBarGraphIPhase.YRef.Unit = "dB";
                else if ((MeasResultsType)this.m_measType.Value == MeasResultsType.AbsRatioNoUnit)
                    this.m_codeDomainOvsfBarGraphIPhase.YRef.Unit = "";
            }
        }

		/// <summary>
		/// This method sets up graphs for vertical scale.
		/// </summary>
		private void SetupYScale()
		{
			// Calc the scale, set it up
			double scaledivsettingTotal = NUM_OF_DIVS * this.m_yScaleDiv.Value;

			// top and bottom of the display total range.
			double topValue = this.m_yScaleRef.Value;
			this.m_codeDomainOvsfBarGraphIPhase.SetUpYRange(topValue - scaledivsettingTotal, topValue);

			// bottom
			this.m_codeDomainOvsfBarGraphQPhase.SetUpYRange(topValue, topValue - scaledivsettingTotal);

			// Scale Setup
			this.m_codeDomainOvsfBarGraphIPhase.CScale.YMax = scaledivsettingTotal;
			this.m_codeDomainOvsfBarGraphIPhase.CScale.YMin = 0;
			this.m_codeDomainOvsfBarGraphIPhase.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.LinearType;

			// The Q graph scale runs from minus the full span to 0, matching the negated Q draw
			// data.
			this.m_codeDomainOvsfBarGraphQPhase.CScale.YMax = 0;
			this.m_codeDomainOvsfBarGraphQPhase.CScale.YMin = -1 * scaledivsettingTotal;
			this.m_codeDomainOvsfBarGraphQPhase.CScale.YStyle = Agilent.SA.Graph.DrawEngine.YAxisType.LinearType;

			// text field setup
			this.m_codeDomainOvsfBarGraphIPhase.YRef.Value = topValue;
            this.SetupYRefUnit();

			// The annotation labels depend on the same reference and division values, so they are
			// rebuilt on every Y setup.
			this.SetupYDivScale();
		}

		/// <summary>
		/// This method sets up graphs for horizontal scale.
		/// </summary>
		private void SetupXScale()
		{
			// Get values from parameter
			double maxScaleValue = this.m_codeSpanStopCodeNumber.Value;
			// Code span bounds, which are also shown as the left and right axis text.
			double minScaleValue = this.m_codeSpanStartCodeNumber.Value;

			double diffScaleValue = 0;
			double barCount = 1;
			double xLeftTextValue = minScaleValue;
			double xRightTextValue = maxScaleValue;

			// scale setup
			this.m_codeDomainOvsfBarGraphIPhase.SetUpXRange(minScaleValue, maxScaleValue + 1);
			// The range ends at stop plus 1 so the last code still gets a full bar width; for
			// example, codes 0 to 15 give a range of 0 to 16.
			this.m_codeDomainOvsfBarGraphQPhase.SetUpXRange(minScaleValue, maxScaleValue + 1);

			this.m_codeDomainOvsfBarGraphIPhase.CScale.XStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LinearType;
			this.m_codeDomainOvsfBarGraphIPhase.CScale.LimitData = Agilent.SA.Graph.DrawEngine.ScaleLimitType.NoLimit;
			this.m_codeDomainOvsfBarGraphIPhase.CScale.XDataMax = maxScaleValue;
			this.m_codeDomainOvsfBarGraphIPhase.CScale.XDataMin = minScaleValue;

			this.m_codeDomainOvsfBarGraphQPhase.CScale.XStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LinearType;
			this.m_codeDomainOvsfBarGraphQPhase.CScale.LimitData = Agilent.SA.Graph.DrawEngine.ScaleLimitType.NoLimit;
			this.m_codeDomainOvsfBarGraphQPhase.CScale.XDataMax = maxScaleValue;
			this.m_codeDomainOvsfBarGraphQPhase.CScale.XDataMin = minScaleValue;

			// With XFirst 0 and XDelta 1, draw point i sits at x equal to i.
			this.m_codeDomainOvsfBarGraphIPhase.CData[0].XFirst = diffScaleValue;
			this.m_codeDomainOvsfBarGraphIPhase.CData[0].XDelta = barCount;

			this.m_codeDomainOvsfBarGraphQPhase.CData[0].XFirst = diffScaleValue;
			this.m_codeDomainOvsfBarGraphQPhase.CData[0].XDelta = barCount;

			// text field setup
			this.m_codeDomainOvsfBarGraphIPhase.XLeftText.Value = xLeftTextValue;
			this.m_codeDomainOvsfBarGraphQPhase.XLeftText.Value = xLeftTextValue;

			this.m_codeDomainOvsfBarGraphIPhase.XRightText.Value = xRightTextValue;
			this.m_codeDomainOvsfBarGraphQPhase.XRightText.Value = xRightTextValue;

			// center value
            this.m_codeDomainOvsfBarGraphQPhase.XCenterText.Value = (int)((xLeftTextValue + xRightTextValue) / 2);
		}

		/// <summary>
		/// This method sets up setting of y divisions.
		/// </summary>
		private void SetupYDivScale()
		{
			// Scale Setup
			double refdata = this.m_yScaleRef.Value;
			double yDivData = this.m_yScaleDiv.Value;

			// Replaces the axis labels with explicit values and clears the unit text.
			this.m_codeDomainOvsfBarGraphIPhase.Graticule.AnnotUnit = "";

			// for i-phase
			double[] a1 = new double[this.m_codeDomainOvsfBarGraphIPhase.Graticule.YDivision + 1];
			for (int i = 0; i < a1.Length; i++)
			{
				a1[i] = refdata - yDivData * i;
			}
			this.m_codeDomainOvsfBarGraphIPhase.Graticule.YAnnotValues = a1;

			this.m_codeDomainOvsfBarGraphQPhase.Graticule.AnnotUnit = "";

			// for q-phase
			double[] a2 = new double[this.m_codeDomainOvsfBarGraphQPhase.Graticule.YDivision + 1];
			for (int i = 0; i < a2.Length; i++)
			{
				a2[i] = refdata - yDivData * (CodeDomainBarGraphIqPhase.NUM_OF_DIVS - i);
			}
			this.m_codeDomainOvsfBarGraphQPhase.Graticule.YAnnotValues = a2;
		}

		/// <summary>
		/// This method converts trace data to draw data.
		/// </summary>
		/// <param name="traceListValue">a trace data</param>
		/// <param name="drawData">a draw data</param>
		/// <param name="numOfDivs">number of divisions</param>
		/// <param name="yDiv">y scale div</param>
		/// <param name="yRef">y ref value</param>
		/// <param name="isNormal">flag indicates if I phase data is converted (otherwise Q phase)</param>
		private void TraceToDrawdata(Keysight.Ccl.Api.UI.ListValue traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef, bool isNormal)
		{
			if ((traceListValue == null) || (traceListValue.Length < 32))
			{
				WcdmaCommonUtil.AllocateArray(ref drawData, 16);
				for (int i = 0; i < 16; i++)
				{
					if (isNormal)
						drawData[i] = -999;
					else
						drawData[i] = 0;
				}
			}
			else
			{
				// Entries alternate I, Q, I, Q, so there is one draw point for every two entries.
				int temp_len = traceListValue.Length / 2;
				WcdmaCommonUtil.AllocateArray(ref drawData, temp_len);
				if (isNormal)
				{
					for (int i = 0; i < temp_len; i++)
					{
						// Height above the bottom line equals the full span minus the distance
						// below the reference. For example, with 10 per division, 10 divisions,
						// reference 0 and value -30: 100 - 30 = 70.
						drawData[i] = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - (double)Convert.ToDouble(traceListValue[2 * i])); 
					}
				}
				else
				{
					for (int i = 0; i < temp_len; i++)
					{
						// Uses the same formula on the odd (Q) entries and negates the result, so
						// bars hang downward on the Q graph's scale of minus the span to 0.
						drawData[i] = -1 * (yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - (double)Convert.ToDouble(traceListValue[2 * i + 1])));
					}
				}
			}
		}

		/// <summary>
		/// This method returns trace results based on the current selected bar graph display trace type.
		/// </summary>
		/// <returns></returns>
		private Keysight.Ccl.Api.UI.ListValue GetCdxListValue()
		{
            Keysight.Ccl.Api.UI.ListValue result;
			// Reads the array entry for the current trace type each time, so a SetTraceType call
			// takes effect on the next conversion.
			if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
				result = this.m_traceArray[2].Value;
			else
				result = this.m_traceArray[8].Value;
			return result;
		}

		/// <summary>
		/// This method draws results on the screen.
		/// </summary>
		public void DrawResults()
		{
			// Nothing is drawn until the symbol-width list is available; after ReleaseResources
			// this stays true until PrepareResources runs.
			if (this.m_traceSymbolWidth == null || this.m_traceSymbolWidth.Value == null) return;
			Keysight.Ccl.Api.UI.ListValue codeLevelListValue = this.m_traceArray[4].Value;
			Keysight.Ccl.Api.UI.ListValue cdtListValue = this.m_traceSymbolWidth.Value;
			Keysight.Ccl.Api.UI.ListValue cdxListValue = GetCdxListValue();

			int numOfCodes = codeLevelListValue.Length / 2;

			// Each of the three lists must have more entries than the code count, or the draw is
			// skipped.
			if ((codeLevelListValue.Length <= numOfCodes) || (cdtListValue.Length <= numOfCodes)
				|| (cdxListValue.Length <= numOfCodes)) return;
			if (numOfCodes == 0) return;

			// The bar and color arrays are sized to the code count and handed straight to the
			// graphs below.
			WcdmaCommonUtil.AllocateArray(ref this.m_barsIPhase, numOfCodes);
			WcdmaCommonUtil.AllocateArray(ref this.m_barsQPhase, numOfCodes);
			WcdmaCommonUtil.AllocateArray(ref this.m_barToColorsI, numOfCodes);
			WcdmaCommonUtil.AllocateArray(ref this.m_barToColorsQ, numOfCodes);

			for (int j = 0; j < numOfCodes; j++)
			{
				// Bar widths come from the symbol widths (even entries for I, odd for Q), and
				// color indices come from the code levels in the same layout.
				this.m_barsIPhase[j] = WcdmaCommonUtil.CalcBarValue(CodeDomainBarGraphIqPhase.MAX_CODE_LEVEL_DOWNLINK, Convert.ToInt32(cdtListValue[2 * j]));
				this.m_barsQPhase[j] = WcdmaCommonUtil.CalcBarValue(CodeDomainBarGraphIqPhase.MAX_CODE_LEVEL_DOWNLINK, Convert.ToInt32(cdtListValue[2 * j + 1]));
				this.m_barToColorsI[j] = Convert.ToInt32(codeLevelListValue[2 * j]);
				this.m_barToColorsQ[j] = Convert.ToInt32(codeLevelListValue[2 * j + 1]);
			}

			// Auto-scaling may change the scale/div and ref parameters, so it has to run before
			// the draw data is converted and before SetupYScale.
			this.UpdateXyScale();

			// Convert trace data as draw data.
			this.TraceToDrawdata(cdxListValue, ref this.m_drawDataI, CodeDomainBarGraphIqPhase.NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, true);
			this.TraceToDrawdata(cdxListValue, ref this.m_drawDataQ, CodeDomainBarGraphIqPhase.NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, false);

			// Axis and labels are built from the same scale values that the draw data was just
			// converted with.
			this.SetupYScale();
			// The stop code is set to the last code index, so 16 codes give 15, and SetupXScale
			// then uses it.
			this.m_codeSpanStopCodeNumber.Value = (numOfCodes - 1);
			this.SetupXScale();

			this.m_codeDomainOvsfBarGraphIPhase.CData.Bars = this.m_barsIPhase;
			this.m_codeDomainOvsfBarGraphQPhase.CData.Bars = this.m_barsQPhase;
			// Bar base is the integer log2 of the code count; for example, 16 codes give 4.
			this.m_codeDomainOvsfBarGraphIPhase.CData.BarBase = (short)WcdmaCommonUtil.CalcIntLog2(numOfCodes);
			this.m_codeDomainOvsfBarGraphQPhase.CData.BarBase = (short)WcdmaCommonUtil.CalcIntLog2(numOfCodes);
			this.m_codeDomainOvsfBarGraphIPhase.CData.BarToColors = this.m_barToColorsI;
			this.m_codeDomainOvsfBarGraphQPhase.CData.BarToColors = this.m_barToColorsQ;
			// Each graph receives its full draw array; this length is 16 when TraceToDrawdata fell
			// back to placeholders.
			this.m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(this.m_drawDataI, false, false, this.m_drawDataI.Length, 0);
			this.m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(this.m_drawDataQ, false, false, this.m_drawDataQ.Length, 0);
			this.m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Values);
			this.m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Values);

			// Set text for slot number.
			this.m_codeDomainOvsfBarGraphQPhase.SlotNumberText.UseExternalFormat = true;
			// The slot label wraps at 16; for example, offset 3 plus first slot 14 gives Slot#1.
			this.m_codeDomainOvsfBarGraphQPhase.SlotNumberText.FormatedString = "Slot#" + (int)(((this.m_sresMeasOffsetSlotIndex.Value) + (this.m_TimeSlot.Value)) % 16);
			this.m_codeDomainOvsfBarGraphQPhase.ScrambleCode.UseExternalFormat = true;
			// The trailing space in "Ovsf " makes the label the same length as "Walsh".
			if ((CodeOrderType)this.m_CodeOrder.Value == CodeOrderType.OVSF)
			{
				this.m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Ovsf ";
			}
			else
			{
                this.m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Walsh";
            }
			// Sizes are reapplied and the reference unit refreshed on each draw before the graphs
			// are invalidated.
			this.Resize();
			this.SetupYRefUnit();
			this.m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
			this.m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
		}


        /// <summary>
        /// Changes the y-scaling based on the y auto setting
        /// </summary>
        private void UpdateXyScale()
        {
            // make sure results are updated
            if (((IParameter<bool>)this.m_yScaleAuto).Value)
            {
                double refPoint, refValue;
                // Only does anything when Y auto is on. It gets the data range, reference point
                // and reference value from trace entry 7.
                double rangeValue = YAutoScalingUtilities.CalculateRange((ListValue)this.m_traceArray[7].Value,
                    this.m_yScaleRefPos, out refPoint, out refValue);

                // update the y-scale/div as needed
                if (YAutoScalingUtilities.CheckIfDivAdjustNeeded(rangeValue, this.m_yScaleDiv.Value))
                {
                    // The new scale/div is clamped to the parameter's limits and written only if
                    // it actually differs.
                    double val = YAutoScalingUtilities.CalculateScaleDiv(rangeValue);

                    // clip to limits of acceptable values
                    if (val < this.m_yScaleDiv.MinValue)
                        val = this.m_yScaleDiv.MinValue;
                    else if (val > this.m_yScaleDiv.MaxValue)
                        val = this.m_yScaleDiv.MaxValue;

                    // check if it needs changing
                    if (this.m_yScaleDiv.Value != val)
                    {
                        // The flag is cleared before each automatic write to scale/div here and to
                        // the reference in AdjustYRefValue.
                        this.m_YScaleAutoChangeable.Value = false;
                        this.m_yScaleDiv.Value = val;
                        // A new scale/div changes the span, so the reference is recomputed for it
                        // right away.
                        this.AdjustYRefValue();
                    }
                }

                // check if ref position requires a change
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(refPoint, refValue, this.m_yScaleDiv.Value,
                    this.m_yScaleRef.Value, (YRefPosition)this.m_yScaleRefPos.Value))
                {
                    // Also adjusts the reference when the division is unchanged but the helper
                    // reports that the reference is out of place.
                    this.AdjustYRefValue(); 
                }
            }
        }
        /// <summary>
        /// Computes a reference from the current scale/div, the reference position and trace entry
        /// 2, whichever trace type is selected. It then clamps the value to the parameter's limits
        /// and writes it only if it changed.
        /// </summary>
        private void AdjustYRefValue()
        {
            double value = YAutoScalingUtilities.CalculateRefValue(this.m_yScaleDiv.Value,
                this.m_yScaleRefPos, this.m_traceArray[2].Value);

            // clip to limits of acceptable values
            if (value < this.m_yScaleRef.MinValue)
                value = this.m_yScaleRef.MinValue;
            else if (value > this.m_yScaleRef.MaxValue)
                value = this.m_yScaleRef.MaxValue;

            // check if it needs changing
            if (this.m_yScaleRef.Value != value)
            {
                this.m_YScaleAutoChangeable.Value = false;
                this.m_yScaleRef.Value = value;
            }
        }



        /// <summary>
        /// This method refreshes scaling and re-setup all.
        /// </summary>
        private void RefreshAll()
		{
            // Refreshes the scale before the values on both graphs, then notifies listeners
            // through TraceRefreshed.
            this.m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Scale);
            this.m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Scale);

            this.m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.Values);
            this.m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.Values);

            if (TraceRefreshed != null)
				this.TraceRefreshed(this, EventArgs.Empty);
		}

        /// <summary>
        /// The event that the parent class uses to refresh 
        /// </summary>
        public event EventHandler TraceRefreshed;
        
        /// <summary>
		/// This method defines procedures when to take place after the measurement completes. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnRefresh(object sender, EventArgs e)
		{
			// A null e passes the cast and is ignored; an EventArgs of any other type makes the
			// cast throw.
			RefreshEventArgs rea = (RefreshEventArgs)e;
			if (rea != null)
			{
				this.SafeBeginInvoke(() =>
				{
					switch (rea.RefreshType)
					{
						// Only the TraceResults refresh type triggers a redraw; other types are
						// ignored.
						case "TraceResults":
							this.RefreshAll();
							break;
					}
				});
			}
		}

		private delegate void ValueChangedDel(object sender, EventArgs e);
        private delegate void TraceUpdateDel(object sender, EventArgs e);
		#endregion

		#region Parameter event handler

		/// <summary>
		/// Handled when y scale range is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void YScaleRangeValueChanged(object sender, EventArgs e)
		{
			// Handles changes to both scale/div and the reference. It works only for the Mobile
			// device and does not run auto-scaling.
			if (this.IsMobile())
			{
				this.SafeBeginInvoke
				(
					(MethodInvoker)delegate()
					{
						// Reconverts the current trace with the new scale, reloads both graphs,
						// then rebuilds the axis so bars and labels agree.
						Keysight.Ccl.Api.UI.ListValue cdxListValue = this.GetCdxListValue();
						this.TraceToDrawdata(cdxListValue, ref this.m_drawDataI, CodeDomainBarGraphIqPhase.NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, true);
						this.TraceToDrawdata(cdxListValue, ref this.m_drawDataQ, CodeDomainBarGraphIqPhase.NUM_OF_DIVS, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, false);
						this.m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(this.m_drawDataI, false, false, this.m_drawDataI.Length, 0);
						this.m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(this.m_drawDataQ, false, false, this.m_drawDataQ.Length, 0);
						this.SetupYScale();
						this.RefreshAll();
					}
				);
			}
		}

        /// <summary>
        /// Y Scale Auto has been changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void YScaleAutoValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                (MethodInvoker)delegate()
                {
                    // Acts only when auto is switched on. It moves the reference and rebuilds the
                    // Y axis but does not reconvert the draw data.
                    if (this.m_yScaleAuto.Value)
                    {
                        this.AdjustYRefValue();
                        this.SetupYScale();
                    }
                }
            );
        }

		/// <summary>
		/// This method is handled when the code span range parameter is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void CodeSpanRangeValueChanged(object sender, EventArgs e)
		{
			// Like the Y handler, this applies only to the Mobile device; it rebuilds the X scale
			// and refreshes.
			if (this.IsMobile())
			{
				this.SafeBeginInvoke
				(
					(MethodInvoker)delegate()
					{
						this.SetupXScale();
						this.RefreshAll();
					}
				);
			}
		}

		/// <summary>
		/// This method defines procedures taken place dirty flag is changed. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DirtyFlagValueChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke
			(
				(MethodInvoker)delegate()
				{
					// Shows or hides the dirty marker on both graphs to match the flag, then
					// repaints each one.
					this.m_codeDomainOvsfBarGraphIPhase.DirtyMarker.Visible = this.m_dirtyFlag.Value;
					this.m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
					this.m_codeDomainOvsfBarGraphQPhase.DirtyMarker.Visible = this.m_dirtyFlag.Value;
					this.m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
				}
			);
		}

		#endregion

		#region resource handling
		/// <summary>
		/// Looks the symbol-width list up again so that DrawResults can run after ReleaseResources.
		/// </summary>
		public void PrepareResources()
		{
            this.m_traceSymbolWidth = this._data.SafeGet<IListParameter>(NameStringResults.TraceSymbolWidth);
		}

		/// <summary>
		/// Drops the cached arrays and the symbol-width link, then releases both graphs' trace
		/// resources. DrawResults returns early until PrepareResources is called.
		/// </summary>
		public void ReleaseResources()
		{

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
