/*
 * Draws code-domain power as a bar graph, one bar per code, inside a CodeDomainOvsfBarGraph child
 * control. InitializeParameters looks up the scale, trace and display parameters by name, and the
 * handlers and OnResultsUpdated all read those fields, so it has to run before they do.
 * OnResultsUpdated reads the active, bar-width and power lists, builds the bar layout and color
 * arrays, autoscales Y when enabled, converts powers into graph coordinates and pushes everything
 * to the graph. Parameter change events reach the handlers, which queue their work through
 * SafeBeginInvoke; the Y-scale handlers act only when the radio device is Base.
 */
namespace Agilent.SA.Measurements.RhoCdma1xev
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.Utils;
	using Agilent.SA.Graph;
	using Agilent.SA.Measurements.DemodMeasUtil;
	using Agilent.SA.Application.Controls;
	using Keysight.SA.Data;
	using Agilent.SA.Types;
	using Agilent.SA.InstInterfaces;

	/// <summary>
	///  code domain power vs code BarGraph.
	/// </summary>
	[DesignerCategory("")]
	public class CodeDomainBarGraph : ResultControl
	{
		#region Fields
		/// <summary>
		/// Child graph that does all of the drawing; created in InitializeComponent and exposed
		/// through CodeDomainOvsfGraph.
		/// </summary>
		private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraph;

		public const int BASE_CODE_LENGTH_DOWNLINK = 128;
		/// <summary>
		/// Code level handed to CalcBarValue for every bar in OnResultsUpdated.
		/// </summary>
		public const int MAX_CODE_LEVEL_DOWNLINK = 7;
		public const int BASE_CODE_LENGTH_UPLINK = 256;
		public const int MAX_CODE_LEVEL_UPLINK = 8;
		public const int DEFAULT_CODE_RANGE = 64;
		/// <summary>
		/// Used for the grid ticks on both axes and as the division count in TraceToDrawdata;
		/// SetupYScale and SetupYDivScale write a literal 10 for the same span.
		/// </summary>
		public const int NUM_OF_DIVS = 10;

		private IBooleanParameter m_dirtyFlag;
		protected IEnumParameter<RadioDevice> m_deviceSelection;
		private IDoubleParameter m_yScaleDiv; //range
		private IDoubleParameter m_yScaleRef; //reference value
		private IEnumParameter m_yScaleRefPos;  //YScaleRefPosition
		private IBooleanParameter m_yScaleAuto; //auto off/on
		/// <summary>
		/// Cleared by UpdataYScale just before it writes a new division or reference value.
		/// </summary>
		private IBooleanParameter m_yScaleAutoChangeable;

		private IIntParameter m_xScaleDiv; //range
		private IIntParameter m_xScaleRef; //reference value
		private IEnumParameter m_xScaleRefPos;  // XScaleRefPosition
		private IEnumParameter m_measType;
		private IEnumParameter m_CodeOrder;

		/// <summary>
		/// Layout value per code from CalcBarValue; this and the two arrays below are reused across
		/// updates through AllocateArray and nulled by ReleaseResources.
		/// </summary>
		private short[] m_bars = null;
		/// <summary>
		/// Per-code color index, taken from the active list.
		/// </summary>
		private int[] m_barToColors = null;
		/// <summary>
		/// Powers converted by TraceToDrawdata into the 0..10*division coordinate that CScale uses.
		/// </summary>
		private double[] m_drawData = null;
		private IListParameter m_traceSymbolWidth;
		/// <summary>
		/// Held for autoscaling only; drawing fetches the same list again through GetCdxListValue.
		/// </summary>
		private IListParameter m_trace;
		private IDataDictionary _data;
		#endregion

		#region Events

		/// <summary>
		///  the event for notificaition when trace is refreshed.   
		/// </summary>
		public event EventHandler TraceRefreshed;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public CodeDomainBarGraph(IDataDictionary data) : base(data)
		{
			_data = data;
			InitializeComponent();
			this.m_codeDomainOvsfBarGraph.Graticule.XDivision = 1;
			this.m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
			// Runs after InitializeComponent because it configures the child graph that
			// InitializeComponent creates.
			this.InitializeGraph();
		}

			  
		/// <summary>
		/// Initialize graph attributes
		/// </summary>
		public void InitializeGraph()
		{
			this.m_codeDomainOvsfBarGraph.CData.Count = 1;
			this.m_codeDomainOvsfBarGraph.CData[0].IsXScaled = false;
			// The color, order and type arrays are field initializers at the end of the class, so
			// they are already set when the constructor calls this.
			this.m_codeDomainOvsfBarGraph.CDraw.SetColor(this.m_drawColors);

			this.m_codeDomainOvsfBarGraph.CDraw.SetAltColors(this.m_altColors);
			this.m_codeDomainOvsfBarGraph.CDraw.Order = this.m_drawOrder;
			this.m_codeDomainOvsfBarGraph.CDraw.SetGraphType(this.m_graphType);
			this.m_codeDomainOvsfBarGraph.CDraw.BarType = BarDrawType.Energy;
			this.m_codeDomainOvsfBarGraph.CDraw.SetBarColors(this.m_barColors);
			this.m_codeDomainOvsfBarGraph.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.Trace);
		}

		#region Initialize Parameters
		/// <summary>
		/// Initalize parameters
		/// </summary>
		/// <param name="name">Graph name</param>
		public void InitializeParameters(string name)
		{
			// Lookup keys must match exactly, including the leading and trailing spaces;
			// OnResultsUpdated, GetCdxListValue and PrepareResources use the same strings.
			m_trace = _data.SafeGet<IListParameter>(" SlotCDP_disp ");
			m_deviceSelection = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			m_yScaleDiv = _data.SafeGet<IDoubleParameter>("YScaleDivCDP");
			m_yScaleRef = _data.SafeGet<IDoubleParameter>("YScaleRefCDP");
			m_yScaleRefPos = _data.SafeGet<IEnumParameter>("YScaleRefPosCDP");
			m_yScaleAuto = _data.SafeGet<IBooleanParameter>("YScaleAutoCDP");
			m_yScaleAutoChangeable = _data.SafeGet<IBooleanParameter>("YScaleAutoChangeableCDP");

			m_xScaleDiv = _data.SafeGet<IIntParameter>("XScaleDivCDP");
			m_xScaleRef = _data.SafeGet<IIntParameter>("XScaleRefCDP");
			m_xScaleRefPos = _data.SafeGet<IEnumParameter>("XScaleRefPosCDP");

			m_measType = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Meas_Meas Type");
			m_CodeOrder = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");

			m_dirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
			m_traceSymbolWidth = _data.SafeGet<IListParameter>(" SlotCdpBarWidth_disp ");

			// Both setups read the parameters fetched above, so they must come after the lookups.
			SetupYScale();
			SetupXScale();
		}
		#endregion

		protected override void InitializeEvents()
        {
            base.InitializeEvents();

			this.EventConnectionManager.Add(m_dirtyFlag, new EventHandler(this.DirtyFlagValueChanged));
			this.EventConnectionManager.Add(m_yScaleDiv, new EventHandler(this.YScaleRangeValueChanged));
			this.EventConnectionManager.Add(m_yScaleAuto, new EventHandler(YScaleAutoChanged));
			this.EventConnectionManager.Add(m_yScaleRef, new EventHandler(YScaleRangeValueChanged));
			// Reference-position changes go to YScaleAutoChanged, which reruns autoscaling before
			// rescaling, while division and reference changes only rescale.
			this.EventConnectionManager.Add(m_yScaleRefPos, new EventHandler(YScaleAutoChanged));
		}

		protected override void UnInitializeEvents()
		{
			base.UnInitializeEvents();

			this.EventConnectionManager.Remove(m_dirtyFlag);
			this.EventConnectionManager.Remove(m_yScaleDiv);
			this.EventConnectionManager.Remove(m_yScaleAuto);
			this.EventConnectionManager.Remove(m_yScaleRef);
			this.EventConnectionManager.Remove(m_yScaleRefPos);
		}

		protected override void Activate()
		{
			base.Activate();
			// Replays the three handlers with a null sender so the view matches the current
			// parameter values without waiting for a change event.
			YScaleRangeValueChanged(null, EventArgs.Empty);
			YScaleAutoChanged(null, EventArgs.Empty);
			DirtyFlagValueChanged(null, EventArgs.Empty);
		}	

		#endregion Initialize Parameters

		#region Component designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{

			this.m_codeDomainOvsfBarGraph = new CodeDomainOvsfBarGraph();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(672, 288);
			// 
			// codeDomainOvsfBarGraph1
			// 
			this.m_codeDomainOvsfBarGraph.AllowDrop = true;
			this.m_codeDomainOvsfBarGraph.AnnIsLinesTopAuto = true;
			this.m_codeDomainOvsfBarGraph.AnnotationOn = true;
			this.m_codeDomainOvsfBarGraph.AnnXColor = System.Drawing.Color.White;
			this.m_codeDomainOvsfBarGraph.AnnXNumberType = NumberType.Auto;
			this.m_codeDomainOvsfBarGraph.AnnXTitle = "";
			this.m_codeDomainOvsfBarGraph.AnnXVisible = false;
			this.m_codeDomainOvsfBarGraph.AnnXYIsForeColor = true;
			this.m_codeDomainOvsfBarGraph.AnnYColor = System.Drawing.Color.White;
			this.m_codeDomainOvsfBarGraph.AnnYNumberType = NumberType.Auto;
			this.m_codeDomainOvsfBarGraph.AnnYTitle = "";
			this.m_codeDomainOvsfBarGraph.AnnYVisible = false;
			this.m_codeDomainOvsfBarGraph.BackColor = System.Drawing.Color.Black;
			this.m_codeDomainOvsfBarGraph.BorderStyle = BorderType.PlotOnly;
			this.m_codeDomainOvsfBarGraph.DataAsStrings = new string[] {
		""};
			this.m_codeDomainOvsfBarGraph.DataCount = 6;
			this.m_codeDomainOvsfBarGraph.DataXUnit = "";
			this.m_codeDomainOvsfBarGraph.DataYUnit = "";
			this.m_codeDomainOvsfBarGraph.DebugMask = 0;
			this.m_codeDomainOvsfBarGraph.DebugName = "";
			this.m_codeDomainOvsfBarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_codeDomainOvsfBarGraph.Dock = DockStyle.Fill;
			this.m_codeDomainOvsfBarGraph.DrawAltColor = System.Drawing.Color.Red;
			this.m_codeDomainOvsfBarGraph.DrawBarType = BarDrawType.Energy;
			this.m_codeDomainOvsfBarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.m_codeDomainOvsfBarGraph.DrawGraphType = GraphDrawType.Bar;
			this.m_codeDomainOvsfBarGraph.DrawLimit = DrawLimitType.GreaterThan;
			this.m_codeDomainOvsfBarGraph.DrawLineWidth = 0F;
			this.m_codeDomainOvsfBarGraph.DrawPointType = PointDrawType.PolygonPoint;
			this.m_codeDomainOvsfBarGraph.DrawShapeSize = 180;
			this.m_codeDomainOvsfBarGraph.DrawShapeType = ShapeDrawType.Square;
			this.m_codeDomainOvsfBarGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_codeDomainOvsfBarGraph.DrawSymPilotShape = StateType.NotInit;
			this.m_codeDomainOvsfBarGraph.DrawSymPilotSize = 15F;
			this.m_codeDomainOvsfBarGraph.DrawSymStateShape = StateType.NotInit;
			this.m_codeDomainOvsfBarGraph.DrawSymStateSize = 15F;
			this.m_codeDomainOvsfBarGraph.DrawSymType = SymbolDrawType.PolySymbol;
			this.m_codeDomainOvsfBarGraph.GraticuleOn = true;
			this.m_codeDomainOvsfBarGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_codeDomainOvsfBarGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_codeDomainOvsfBarGraph.GridBorderLineWidth = 2F;
			this.m_codeDomainOvsfBarGraph.GridBorderStyle = BorderType.PlotOnly;
			this.m_codeDomainOvsfBarGraph.GridColor = System.Drawing.Color.Gray;
			this.m_codeDomainOvsfBarGraph.GridLineWidth = 1F;
			this.m_codeDomainOvsfBarGraph.GridText = new string[] {
		""};
			this.m_codeDomainOvsfBarGraph.GridVisible = true;
			this.m_codeDomainOvsfBarGraph.GridXLineType = GridDrawType.Solid;
			this.m_codeDomainOvsfBarGraph.GridXMaxDecades = 10D;
			this.m_codeDomainOvsfBarGraph.GridXTicks = ((short)(NUM_OF_DIVS));
			this.m_codeDomainOvsfBarGraph.GridYLineType = GridDrawType.Solid;
			this.m_codeDomainOvsfBarGraph.GridYTicks = ((short)(NUM_OF_DIVS));
			this.m_codeDomainOvsfBarGraph.IsChanged = false;
			this.m_codeDomainOvsfBarGraph.IsCustomerMarker = false;
			this.m_codeDomainOvsfBarGraph.IsKeyTranslateEnable = false;
			this.m_codeDomainOvsfBarGraph.IsRefreshOnChanged = true;
			this.m_codeDomainOvsfBarGraph.Location = new System.Drawing.Point(0, 0);
			this.m_codeDomainOvsfBarGraph.MkrColor = System.Drawing.Color.Red;
			this.m_codeDomainOvsfBarGraph.MkrIsOnDataPoint = true;
			this.m_codeDomainOvsfBarGraph.MkrsCount = 0;
			this.m_codeDomainOvsfBarGraph.MkrShape = MkrShapeType.Cross;
			this.m_codeDomainOvsfBarGraph.MkrsIsAnnotVisible = true;
			this.m_codeDomainOvsfBarGraph.MkrsIsCustom = true;
			this.m_codeDomainOvsfBarGraph.MkrsIsKeyEnable = true;
			this.m_codeDomainOvsfBarGraph.MkrsIsMouseEnable = true;
			this.m_codeDomainOvsfBarGraph.MkrsLineWidth = 0F;
			this.m_codeDomainOvsfBarGraph.MkrVisible = false;
			this.m_codeDomainOvsfBarGraph.Name = "GraphCodeDomainPower";
			this.m_codeDomainOvsfBarGraph.NumHDisplayLines = 2;
			this.m_codeDomainOvsfBarGraph.SclXCoordinate = XCoordType.Linear;
			this.m_codeDomainOvsfBarGraph.SclXDataMax = 10000000D;
			this.m_codeDomainOvsfBarGraph.SclXDataMin = 1000000D;
			this.m_codeDomainOvsfBarGraph.SclXStyle = XAxisType.Manual;
			this.m_codeDomainOvsfBarGraph.SclYCoordinate = YCoordType.Log;
			this.m_codeDomainOvsfBarGraph.SclYMax = 0D;
			this.m_codeDomainOvsfBarGraph.SclYMin = -120D;
			this.m_codeDomainOvsfBarGraph.SclYStyle = YAxisType.Manual;
			this.m_codeDomainOvsfBarGraph.SelectedMarker = 1;
			this.m_codeDomainOvsfBarGraph.SelectedTrace = 1;
			this.m_codeDomainOvsfBarGraph.Size = new System.Drawing.Size(672, 288);
			this.m_codeDomainOvsfBarGraph.TabIndex = 1;
			this.m_codeDomainOvsfBarGraph.Text = "codeDomainOvsfBarGraph1";
			this.m_codeDomainOvsfBarGraph.Title = "";
			this.m_codeDomainOvsfBarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.m_codeDomainOvsfBarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
			this.m_codeDomainOvsfBarGraph.YCenter = null;
			// 
			// CodeDomainBarGraph
			// 
			this.Controls.Add(this.m_codeDomainOvsfBarGraph);
			this.Name = "CodeDomainBarGraph";
			this.Size = new System.Drawing.Size(672, 288);
			this.Controls.SetChildIndex(this.m_codeDomainOvsfBarGraph, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}
		#endregion Component designer generated code

		#region Public Members

		/// <summary>
		/// Accesses the CodeDomainOvsfBarGraph object
		/// </summary>
		public CodeDomainOvsfBarGraph CodeDomainOvsfGraph
		{
			// allow to access the bar graph graph from outcide. 
			get { return this.m_codeDomainOvsfBarGraph; }
		}
		#endregion Public Members

		#region Private Members

		/// <summary>
		/// Radio device is base or mobile
		/// </summary>
		/// <returns>returns true if device selected is base station, false otherwise</returns>
		private bool IsBase()
		{
			if (m_deviceSelection.Value == RadioDevice.Base)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		///  convert trace x value to data to draw.
		/// </summary>
		private void TraceToDrawdata(IListParameter traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef)
		{
			// Only the first value is tested for NaN; an empty list or a leading NaN fills the
			// whole array with negative infinity instead of converting.
			int dataLen = traceListValue.Value.Length;
			WcdmaCommonUtil.AllocateArray(ref drawData, dataLen);

			if (dataLen == 0 || double.IsNaN((double)traceListValue.Value[0]))
			{
				for (int k = 0; k < dataLen; k++)
				{
					drawData[k] = double.NegativeInfinity;
				}

				return;
			}

			WcdmaCommonUtil.AllocateArray(ref drawData, dataLen);

			for (int k = 0; k < dataLen; k++)
			{
				drawData[k] = GetYValue(yDiv, yRef, numOfDivs, (double)traceListValue.Value[k]);
			}
		}

		/// <summary>
		/// Get Y Value
		/// </summary>
		/// <returns>Y Value</returns>
		private double GetYValue(double yDiv, double yRef, int numOfDivs, double yValue)
		{
			// Returns a height measured up from the bottom of the span yDiv*numOfDivs: the
			// distance below the span's top edge goes through ClipAsPositive and is subtracted
			// from the full span. The top edge is yRef for Top, yRef plus half the span for Center
			// and yRef plus the full span for Bottom, matching yMax in SetupYScale. Example, Top
			// with yDiv 10 and yRef 0: a value of -30 lies 30 below the top, giving 100 - 30 = 70
			// before clipping.
			switch ((YRefPosition)m_yScaleRefPos.Value)
			{
				case YRefPosition.Center:
					return yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs / 2 - yValue);
				case YRefPosition.Bottom:
					return yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs - yValue);
				case YRefPosition.Top:
				default:
					return yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - yValue);
			}
		}

		/// <summary>
		/// Setup our Y Reference Unit
		/// </summary>
		private void SetupYRefUnit()
		{
			// Values not listed below leave the previous unit on YRef.
			Enum_RhoCdma1xev_Meas_MeasType measMode = (Enum_RhoCdma1xev_Meas_MeasType)m_measType.Value;
			switch (measMode)
			{
				case Enum_RhoCdma1xev_Meas_MeasType.mW:
					m_codeDomainOvsfBarGraph.YRef.Unit = "mW";
					break;
				case Enum_RhoCdma1xev_Meas_MeasType.dBm:
					m_codeDomainOvsfBarGraph.YRef.Unit = "dBm";
					break;
				case Enum_RhoCdma1xev_Meas_MeasType.Normalized:
					m_codeDomainOvsfBarGraph.YRef.Unit = "";
					break;
				case Enum_RhoCdma1xev_Meas_MeasType.dB:
					m_codeDomainOvsfBarGraph.YRef.Unit = "dB";
					break;
			}
		}

		/// <summary>
		/// setup Y scale
		/// </summary>
		private void SetupYScale()
		{

			//Y Min max.
			double yMax = 10 * m_yScaleDiv.Value;
			double yMin = m_yScaleRef.Value;
			// Any position other than the three cases keeps yMax = 10*division and yMin =
			// reference. Example for Center with reference -50 and division 10: yMax = -50 + 50 =
			// 0 and yMin = -100.
			switch ((YRefPosition)m_yScaleRefPos.Value)
			{
				case YRefPosition.Top: //Top
					yMax = m_yScaleRef.Value;
					yMin = yMax - 10 * m_yScaleDiv.Value;
					break;
				case YRefPosition.Center://Center
					yMax = m_yScaleRef.Value + 10 * m_yScaleDiv.Value / 2;
					yMin = yMax - 10 * m_yScaleDiv.Value;
					break;
				case YRefPosition.Bottom://Bottom
					yMax = m_yScaleRef.Value + 10 * m_yScaleDiv.Value;
					yMin = yMax - 10 * m_yScaleDiv.Value;
					break;
			}
			// Gets the range in measurement units, while CScale below gets the shifted
			// 0..10*division range that GetYValue produces.
			m_codeDomainOvsfBarGraph.SetUpYRange(yMin, yMax);

			//Y Division Min max.
			this.m_codeDomainOvsfBarGraph.CScale.YMax = 10 * m_yScaleDiv.Value;
			this.m_codeDomainOvsfBarGraph.CScale.YMin = 0;
			this.m_codeDomainOvsfBarGraph.CScale.YStyle = YAxisType.Manual;

			//YRef Value
			m_codeDomainOvsfBarGraph.YRef.Value = m_yScaleRef.Value;
			// Unit and annotation labels are refreshed here so every rescale keeps them consistent
			// with YRef.
			SetupYRefUnit();
			SetupYDivScale();
		}

		/// <summary>
		/// setup X scale
		/// </summary>
		private void SetupXScale()
		{
			int iXMax, iXMin;
			double rbw = 0;
			double oversampling = 1;

			// Example for Center with reference 64 and division 128: iXMin = 0 and iXMax = 127.
			// Integer division rounds down when the division is odd.
			switch ((XRefPosition)m_xScaleRefPos.Value)
			{
				case XRefPosition.Left:
					iXMin = m_xScaleRef.Value;
					break;
				case XRefPosition.Center:
					iXMin = m_xScaleRef.Value - m_xScaleDiv.Value / 2;
					break;
				case XRefPosition.Right:
					iXMin = m_xScaleRef.Value - m_xScaleDiv.Value;
					break;
				default:
					iXMin = m_xScaleRef.Value;
					break;
			}

			iXMax = iXMin + m_xScaleDiv.Value - 1;
			double codeSpanLeftValue = iXMin;
			double codeSpanRightValue = iXMax;

			// The upper bound is iXMax + 1 so the last code still gets a full bar slot.
			m_codeDomainOvsfBarGraph.SetUpXRange(iXMin, iXMax + 1);

			this.m_codeDomainOvsfBarGraph.CScale.XStyle = XAxisType.Manual;
			this.m_codeDomainOvsfBarGraph.CScale.LimitData = ScaleLimitType.Incr;
			this.m_codeDomainOvsfBarGraph.CScale.XDataMax = iXMax;
			this.m_codeDomainOvsfBarGraph.CScale.XDataMin = iXMin;
			this.m_codeDomainOvsfBarGraph.CData[0].XFirst = rbw;
			this.m_codeDomainOvsfBarGraph.CData[0].XDelta = oversampling;


			m_codeDomainOvsfBarGraph.XLeftText.Value = codeSpanLeftValue;
			m_codeDomainOvsfBarGraph.XRightText.Value = codeSpanRightValue;

			// Center label is truncated to an int: 0 and 127 give 63.
			m_codeDomainOvsfBarGraph.XCenterText.Value = (int)((codeSpanLeftValue + codeSpanRightValue) / 2);


		}

		/// <summary>
		/// setup y coordinate
		/// </summary>
		private void SetupYDivScale()
		{
			// Works out the same top value as yMax in SetupYScale; the default case keeps yMax at
			// the reference, as Top does.
			double yMin = m_yScaleRef.Value;
			double div = m_yScaleDiv.Value;

			double yMax = yMin;

			YRefPosition retPosition = (YRefPosition)(m_yScaleRefPos.Value);
			switch (retPosition)
			{
				case YRefPosition.Top: //Top
					yMax = yMin;
					break;
				case YRefPosition.Center://Center
					yMax = yMin + 10 * div / 2;
					break;
				case YRefPosition.Bottom://Bottom
					yMax = yMin + 10 * div;
					break;
				default:
					break;

			}

			this.m_codeDomainOvsfBarGraph.Graticule.AnnotUnit = "";
			// One label per graticule line, stepping down by one division. Example, Bottom with
			// reference -100 and division 10 on a 10-division grid: labels 0, -10, ..., -100.
			double[] annotYScale = new double[m_codeDomainOvsfBarGraph.Graticule.YDivision + 1];
			for (int i = 0; i < annotYScale.Length; i++)
			{
				annotYScale[i] = yMax - div * i;
			}
			this.m_codeDomainOvsfBarGraph.Graticule.YAnnotValues = annotYScale;
		}

		/// <summary>
		/// Get Cdx List Value
		/// </summary>
		/// <returns>Trace</returns>
		private IListParameter GetCdxListValue()
		{
			// Fetched on each call so a replaced list object is picked up.
			IListParameter trace = _data.SafeGet<IListParameter>(" SlotCDP_disp ");
			return trace;
		}
		#endregion Private Members

		#region Public Members
		public void OnResultsUpdated()
		{
			// trying to make things also work if after an exception everything is released.
			if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null)
			{
				m_traceSymbolWidth = _data.SafeGet<IListParameter>(" SlotCdpBarWidth_disp ");
			}
			IListParameter m_traceActive = _data.SafeGet<IListParameter>(" SlotCdpActive_disp ");
			IListParameter traceBarWidth = m_traceSymbolWidth;
			IListParameter traceListValue = GetCdxListValue();

			// Returns without touching the graph when any of the three lists has no value.
			if (m_traceActive.Value == null || traceBarWidth.Value == null || traceListValue.Value == null)
			{
				return;
			}

			// The active list sets the bar count; the width list is indexed with the same i, so it
			// must be at least as long.
			int barLength = m_traceActive.Value.Length;
			if (barLength == 0)
			{
				return;
			}

			WcdmaCommonUtil.AllocateArray(ref m_bars, barLength);
			WcdmaCommonUtil.AllocateArray(ref m_barToColors, barLength);


			double barWidth = 1;
			double barColor = 1;

			for (int i = 0; i < barLength; i++)
			{
				barWidth = (double)traceBarWidth.Value[i];
				barColor = (double)m_traceActive.Value[i];
				m_bars[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_DOWNLINK, (int)barWidth);
				m_barToColors[i] = (int)barColor;
			}

			this.TraceToDrawdata(traceListValue, ref this.m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value);
			// UpdataYScale may rewrite the division and reference parameters, and SetupYScale then
			// rebuilds the axes from whatever they hold.
			UpdataYScale();
			SetupYScale();
			SetupXScale();

			this.m_codeDomainOvsfBarGraph.CData.Bars = m_bars;
			// The bar count goes through CalcIntLog2 to give the base bar level.
			this.m_codeDomainOvsfBarGraph.CData.BarBase = (short)WcdmaCommonUtil.CalcIntLog2(barLength);
			this.m_codeDomainOvsfBarGraph.CData.BarToColors = m_barToColors;
			this.m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);
			this.m_codeDomainOvsfBarGraph.Refresh(RefreshType.Info);
			m_codeDomainOvsfBarGraph.SlotNumberText.Visible = false;
			m_codeDomainOvsfBarGraph.ScrambleCodeOfs.Visible = false;
			m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
			// The label reads "Ovfs" in OVSF order and "Walsh" otherwise.
			if ((CodeOrderType)m_CodeOrder.Value == CodeOrderType.OVSF)
			{
				m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Ovfs";
			}
			else
			{
				m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Walsh";
			}

			this.m_codeDomainOvsfBarGraph.Invalidate(false);
		}

		/// <summary>
		/// Updates our Y scale if needed
		/// </summary>
		private void UpdataYScale()
		{
			// Does nothing while autoscale is off.
			if (m_yScaleAuto.Value)
			{
				double dMinValue = 0.0;
				double dMaxValue = 0.0;
				double dRange = YAutoScalingUtilities.CalculateRange(this.m_trace, this.m_yScaleRefPos, out dMinValue, out dMaxValue);
				// The minimum is floored at -100 before it goes into the reference check.
				if (dMinValue < -100.0)
				{
					dMinValue = -100.0;
				}
				// The division is settled first, because the reference check and CalculateRefValue
				// below both read the possibly updated division.
				if (YAutoScalingUtilities.CheckIfAdjustNeeded(dRange, this.m_yScaleDiv))
				{
					double dDiv = YAutoScalingUtilities.CalculateScaleDiv(dRange);
					// New values are clamped to the parameter's own limits, and the parameter is
					// written only when the value differs.
					if (dDiv < this.m_yScaleDiv.MinValue)
					{
						dDiv = this.m_yScaleDiv.MinValue;
					}
					else if (dDiv > this.m_yScaleDiv.MaxValue)
					{
						dDiv = this.m_yScaleDiv.MaxValue;
					}

					if (m_yScaleDiv.Value != dDiv)
					{
						m_yScaleAutoChangeable.Value = false;
						m_yScaleDiv.Value = dDiv;
					}
				}
				if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(dMinValue, dMaxValue, this.m_yScaleDiv.Value, this.m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
				{
					double dRef = YAutoScalingUtilities.CalculateRefValue(this.m_yScaleDiv.Value, this.m_yScaleRefPos, this.m_trace);
					if (dRef < this.m_yScaleRef.MinValue)
					{
						dRef = this.m_yScaleRef.MinValue;
					}
					else if (dRef > this.m_yScaleRef.MaxValue)
					{
						dRef = this.m_yScaleRef.MaxValue;
					}

					if (m_yScaleRef.Value != dRef)
					{
						m_yScaleAutoChangeable.Value = false;
						m_yScaleRef.Value = dRef;
					}
				}
			}
		}

		/// <summary>
		/// Refresh all of our graphs and events
		/// </summary>	
		private void RefreshAll()
		{
			// The graticule is refreshed before the info area, and only then are TraceRefreshed
			// subscribers told.
			this.m_codeDomainOvsfBarGraph.Refresh(RefreshType.Graticule);
			this.m_codeDomainOvsfBarGraph.Refresh(RefreshType.Info);

			if (null != TraceRefreshed)
			{
				TraceRefreshed(this, EventArgs.Empty);
			}
		}

		public void OnRefresh()
		{
			RefreshAll();
		}
		#endregion Public Members

		#region Event Handlers
		private void YScaleRangeValueChanged(object sender, EventArgs e)
		{
			if (IsBase())
			{
				this.SafeBeginInvoke(
					() =>
					{

						SetupYScale();
						IListParameter traceListValue = GetCdxListValue();
						// Returns on an empty list as well as a null one, after SetupYScale has
						// already rescaled the axes.
						if (traceListValue.Value == null || traceListValue.Value.Length == 0)
						{
							return;
						}

						TraceToDrawdata(traceListValue, ref this.m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value);
						this.m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);
						this.RefreshAll();
					});
			}
		}

		private void YScaleAutoChanged(object sender, EventArgs e)
		{
			if (IsBase())
			{
				this.SafeBeginInvoke(
					() =>
					{
						UpdataYScale();
						SetupYScale();
						IListParameter traceListValue = GetCdxListValue();
						// An empty list still passes here; TraceToDrawdata then produces an empty
						// array.
						if (traceListValue.Value == null)
							return;

						TraceToDrawdata(traceListValue, ref this.m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value);
						this.m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);
						this.RefreshAll();
					});
			}
		}

		/// <summary>
		/// Rebuilds only the X axis; unlike the Y handlers it is public, and InitializeEvents does
		/// not subscribe it.
		/// </summary>
		public void CodeSpanRangeValueChanged(object sender, EventArgs e)
		{
			if (IsBase())
			{
				this.SafeBeginInvoke(
					() =>
					{
						SetupXScale();
						RefreshAll();
					});
			}
		}

		private void DirtyFlagValueChanged(object sender, EventArgs e)
		{
			// The dirty marker is updated whatever radio device is selected.
			this.SafeBeginInvoke(
				() =>
				{
					this.m_codeDomainOvsfBarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
					this.m_codeDomainOvsfBarGraph.Invalidate(false);
				});
		}

		#endregion

		#region private members
		/// <summary>
		/// Handed to CDraw by InitializeGraph together with the alternate colors, draw order, bar
		/// colors and graph type below.
		/// </summary>
		private Color[] m_drawColors = new Color[]{
                Color.GreenYellow,
                Color.Cyan,
                Color.LightSalmon,
                Color.Beige};
		private Color[] m_altColors = new Color[]{
                 Color.Red,
                Color.Violet};

		private int[] m_drawOrder = { 1, 0 };
		private Color[] m_barColors = new Color[]{
                Color.Yellow,
                Color.Red};
		private Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_graphType = new Agilent.SA.Graph.DrawEngine.GraphDrawType[]{
										  Agilent.SA.Graph.DrawEngine.GraphDrawType.CodeDomain};
		#endregion private members

		#region IDisposable overrides

		#region Releasing Object Resources Functions

		//Called before release occurs
		public void PrepareResources()
		{
		   // Fetches the width list again ahead of a release cycle.
		   m_traceSymbolWidth = _data.SafeGet<IListParameter>(" SlotCdpBarWidth_disp ");
		}

		//Called after release resource function
		public void ReleaseResources()
		{
			// Drops the work arrays; the next OnResultsUpdated allocates them again and re-fetches
			// the width list.
			m_bars = null;
			m_barToColors = null;
			m_drawData = null;
			m_traceSymbolWidth = null;
			this.m_codeDomainOvsfBarGraph.Traces.ReleaseResources();
		}

		#endregion
		#endregion

	}
}
