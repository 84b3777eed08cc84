/*
 * Shows one slot of per-code results as a bar graph by wrapping a CodeDomainOvsfBarGraph.
 * InitializeParameters binds named parameters from the data dictionary, links the three result
 * vectors and subscribes change handlers. OnTraceDataUpdate then turns the symbol width and active
 * state vectors into bar shapes and colour indices, and the CDP vector into bar heights measured
 * against the Y scale. It also sets the slot and scramble code labels. Every handler marshals its
 * work onto the UI thread through ControlsHelper.SafeBeginInvoke. The Y scale and code span
 * handlers act only when the radio device is Base. ReleaseResources drops the arrays and result
 * links, and PrepareResources restores the links.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using SARadioDevice = Agilent.SA.Types.RadioDevice;

using Agilent.SA.Measurements.DemodMeasUtil;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    /// Bar graph showing code domain power or code domain error.
    /// </summary>
    [DesignerCategory("")]
    public class CodeDomainBarGraph : ResultControl
    {
        #region members
        /// <summary>
        /// Chosen through SetTraceType, which uses it to pick the graph title.
        /// </summary>
        public enum BarGraphTraceType { CodeDomainPower, CodeDomainError };

        // Declare variables
        #region member variables
        private Agilent.SA.Graph.CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraph;
        private System.ComponentModel.IContainer components;

        // Design data

        private BarGraphTraceType m_barGraphTraceType;
        /// <summary>
        /// Bar value for each code, from WcdmaCommonUtil.CalcBarValue on that code's symbol width;
        /// one entry per element of the active state vector.
        /// </summary>
        private short[] m_bars;
        /// <summary>
        /// Colour index for each code, taken from the active state vector and handed to the graph
        /// as BarToColors.
        /// </summary>
        private int[] m_barToColors;
        /// <summary>
        /// Bar heights measured up from the bottom of the Y axis, as produced by TraceToDrawdata
        /// and passed to the graph's first data set.
        /// </summary>
        private double[] m_drawData;

        /// <summary>
        /// 512 is 2 to the ninth, matching MAX_CODE_LEVEL_DOWNLINK; the three input vectors must
        /// hold at least this many entries, and it is the draw data length used when the CDP trace
        /// is missing or short.
        /// </summary>
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;
        public const int MAX_CODE_LEVEL_DOWNLINK = 9;
        public const int BASE_CODE_LENGTH_UPLINK = 256;
        public const int MAX_CODE_LEVEL_UPLINK = 8;
        public const int DEFAULT_CODE_RANGE = 64;
        /// <summary>
        /// Used both for the grid tick count on each axis and as the multiplier that turns the
        /// per-division size into the full Y axis span.
        /// </summary>
        public const int NUM_OF_DIVS = 10;

        // Data Manager Support
        private IDataDictionary m_data;
		/// <summary>
		/// Read by IsBase, which gates the Y scale and code span handlers.
		/// </summary>
		protected IEnumParameter<RadioDevice> m_deviceSelection;
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        /// <summary>
        /// Drives the visibility of the graph's DirtyMarker through OnDirtyMarkerFlag_ValueChanged.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;
        private IEnumParameter m_themes;
        /// <summary>
        /// The start and stop code numbers set the X axis range and its left, centre and right
        /// labels in SetupXScale.
        /// </summary>
        private IIntParameter m_codeSpanStartCodeNumber;
        private IIntParameter m_codeSpanStopCodeNumber;
        private IBooleanParameter m_codeSpanExpand;

        // Inputs
        SAListParameter<double> m_cdpVector;
        SAListParameter<double> m_symbolWidthVector;
        SAListParameter<double> m_activeStatesVector;
        /// <summary>
        /// Added to m_measOffset to give the slot number shown in the slot label.
        /// </summary>
        IIntParameter m_sresFirstSlotNumber;
        private IIntParameter m_measOffset;
        /// <summary>
        /// When true, the primary label reads Autodetect and the offset label is cleared; otherwise
        /// both show numeric values.
        /// </summary>
        private IBooleanParameter m_primaryScrambleCodeAuto;
        private IIntParameter m_primaryScrambleCode;
        private IIntParameter m_scrambleCodeOffset;
        #endregion

        /// <summary>
        /// Copied by index into CDraw.Color slots 0 to 3 in InitializeGraph.
        /// </summary>
        private System.Drawing.Color[] m_drawColors
            = new System.Drawing.Color[4] { System.Drawing.Color.GreenYellow,
                                            System.Drawing.Color.Cyan,
                                            System.Drawing.Color.LightSalmon,
                                            System.Drawing.Color.Beige };

        private System.Drawing.Color[] m_altColors
            = new System.Drawing.Color[2] { System.Drawing.Color.Red,
                                            System.Drawing.Color.Violet };

        private int[] m_drawOrder
            = new int[2] { 1, 0 };

        /// <summary>
        /// Bar colours used at startup and for the Agilent and DemoSim themes; the three arrays
        /// below replace it for the other themes in Themes_ValueChanged.
        /// </summary>
        private System.Drawing.Color[] m_barColors
            = new System.Drawing.Color[2] { System.Drawing.Color.Yellow,
                                            System.Drawing.Color.Red };

        private System.Drawing.Color[] m_barColors3DM
            = new System.Drawing.Color[2] { System.Drawing.Color.FromArgb(248, 248, 248),
                                            System.Drawing.Color.FromArgb(131, 131, 131) };

        private System.Drawing.Color[] m_barColorsFlat
            = new System.Drawing.Color[2] { System.Drawing.Color.FromArgb(255, 162, 0),
                                            System.Drawing.Color.Red };

        private System.Drawing.Color[] m_barColorsFlatM
            = new System.Drawing.Color[2] { System.Drawing.Color.White,
                                            System.Drawing.Color.Gray };

        GraphDrawType[] m_graphType
            = new GraphDrawType[]{GraphDrawType.SpectrumBar};

        /// <summary>
        /// Raised at the end of RefreshAll, after both graph refreshes have run.
        /// </summary>
        public event EventHandler TraceRefreshed;
        #endregion

        /// <summary>
        /// The order matters: InitializeComponent creates the inner graph, which the title
        /// assignment and InitializeGraph both dereference.
        /// </summary>
        public CodeDomainBarGraph()
        {
            InitializeComponent();

            m_barGraphTraceType = BarGraphTraceType.CodeDomainPower;
            m_codeDomainOvsfBarGraph.Title = "Code Domain Power";

            // Initialize Graph Properties
            InitializeGraph();

            // Set the default graph type to be drawn
            DefaultGraph = m_codeDomainOvsfBarGraph;
        }

        /// <summary>
        /// Set Trace Type to Either "CDP" or "Error"
        /// 
        /// </summary>
        public void SetTraceType(BarGraphTraceType barGraphTraceType)
        {
            // Only the title depends on the trace type here; the data path in OnTraceDataUpdate is
            // the same for both types.
            m_barGraphTraceType = barGraphTraceType;

            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
            }
            else
            {
                m_codeDomainOvsfBarGraph.Title = "Code Domain Error";
            }
        }
        #region component designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (null != components))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the inner graph docked to fill the control, with a default Y range of -120 to 0
        /// and NUM_OF_DIVS ticks on each axis. The two SetChildIndex calls leave _border at index
        /// 0, ahead of the graph.
        /// </summary>
        private void InitializeComponent()
        {
            m_codeDomainOvsfBarGraph = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            SuspendLayout();
            // 
            // _border
            // 
            _border.Name = "_border";
            _border.Size = new System.Drawing.Size(392, 288);
            // 
            // m_codeDomainOvsfBarGraph
            // 
            m_codeDomainOvsfBarGraph.AllowDrop = true;
            m_codeDomainOvsfBarGraph.AnnIsLinesTopAuto = true;
            m_codeDomainOvsfBarGraph.AnnotationOn = true;
            m_codeDomainOvsfBarGraph.AnnXColor = System.Drawing.Color.White;
            m_codeDomainOvsfBarGraph.AnnXNumberType = NumberType.Normal;
            m_codeDomainOvsfBarGraph.AnnXTitle = "";
            m_codeDomainOvsfBarGraph.AnnXVisible = false;
            m_codeDomainOvsfBarGraph.AnnXYIsForeColor = true;
            m_codeDomainOvsfBarGraph.AnnYColor = System.Drawing.Color.White;
            m_codeDomainOvsfBarGraph.AnnYNumberType = NumberType.Normal;
            m_codeDomainOvsfBarGraph.AnnYTitle = "";
            m_codeDomainOvsfBarGraph.AnnYVisible = false;
            m_codeDomainOvsfBarGraph.BackColor = System.Drawing.Color.Black;
            m_codeDomainOvsfBarGraph.BorderStyle = BorderType.None;
            m_codeDomainOvsfBarGraph.DataAsStrings = new string[] { "" };
            m_codeDomainOvsfBarGraph.DataCount = 6;
            m_codeDomainOvsfBarGraph.DataXUnit = "";
            m_codeDomainOvsfBarGraph.DataYUnit = "";
            m_codeDomainOvsfBarGraph.DebugMask = 0;
            m_codeDomainOvsfBarGraph.DebugName = "";
            m_codeDomainOvsfBarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            m_codeDomainOvsfBarGraph.DrawAltColor = System.Drawing.Color.Yellow;
            m_codeDomainOvsfBarGraph.DrawBarType = BarDrawType.Bar;
            m_codeDomainOvsfBarGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            m_codeDomainOvsfBarGraph.DrawGraphType = GraphDrawType.Spectrum;
            m_codeDomainOvsfBarGraph.DrawLimit = DrawLimitType.None;
            m_codeDomainOvsfBarGraph.DrawLineWidth = 0F;
            m_codeDomainOvsfBarGraph.DrawPointType = PointDrawType.None;
            m_codeDomainOvsfBarGraph.DrawShapeSize = 180;
            m_codeDomainOvsfBarGraph.DrawShapeType = ShapeDrawType.None;
            m_codeDomainOvsfBarGraph.DrawSymColor = System.Drawing.Color.Lime;
            m_codeDomainOvsfBarGraph.DrawSymPilotShape = StateType.Circle;
            m_codeDomainOvsfBarGraph.DrawSymPilotSize = 15F;
            m_codeDomainOvsfBarGraph.DrawSymStateShape = StateType.Circle;
            m_codeDomainOvsfBarGraph.DrawSymStateSize = 15F;
            m_codeDomainOvsfBarGraph.DrawSymType = SymbolDrawType.None;
            m_codeDomainOvsfBarGraph.GraticuleOn = true;
            m_codeDomainOvsfBarGraph.GridBackColor = System.Drawing.Color.Black;
            m_codeDomainOvsfBarGraph.GridBorderColor = System.Drawing.Color.Gray;
            m_codeDomainOvsfBarGraph.GridBorderLineWidth = 2F;
            m_codeDomainOvsfBarGraph.GridBorderStyle = BorderType.None;
            m_codeDomainOvsfBarGraph.GridColor = System.Drawing.Color.Gray;
            m_codeDomainOvsfBarGraph.GridLineWidth = 1F;
            m_codeDomainOvsfBarGraph.GridText = new string[] { "" };
            m_codeDomainOvsfBarGraph.GridVisible = true;
            m_codeDomainOvsfBarGraph.GridXLineType = GridDrawType.Solid;
            m_codeDomainOvsfBarGraph.GridXMaxDecades = 10D;
            m_codeDomainOvsfBarGraph.GridXTicks = (short)NUM_OF_DIVS;
            m_codeDomainOvsfBarGraph.GridYLineType = GridDrawType.Solid;
            m_codeDomainOvsfBarGraph.GridYTicks = (short)NUM_OF_DIVS;
            m_codeDomainOvsfBarGraph.IsChanged = false;
            m_codeDomainOvsfBarGraph.IsCustomerMarker = false;
            m_codeDomainOvsfBarGraph.IsKeyTranslateEnable = false;
            m_codeDomainOvsfBarGraph.IsRefreshOnChanged = true;
            m_codeDomainOvsfBarGraph.Location = new System.Drawing.Point(0, 0);
            m_codeDomainOvsfBarGraph.MkrColor = System.Drawing.Color.Red;
            m_codeDomainOvsfBarGraph.MkrIsOnDataPoint = true;
            m_codeDomainOvsfBarGraph.MkrsCount = 0;
            m_codeDomainOvsfBarGraph.MkrShape = MkrShapeType.Diamond;
            m_codeDomainOvsfBarGraph.MkrsIsAnnotVisible = true;
            m_codeDomainOvsfBarGraph.MkrsIsCustom = true;
            m_codeDomainOvsfBarGraph.MkrsIsKeyEnable = true;
            m_codeDomainOvsfBarGraph.MkrsIsMouseEnable = true;
            m_codeDomainOvsfBarGraph.MkrsLineWidth = 0F;
            m_codeDomainOvsfBarGraph.MkrVisible = false;
            m_codeDomainOvsfBarGraph.Name = "m_codeDomainOvsfBarGraph";
            m_codeDomainOvsfBarGraph.NumHDisplayLines = 2;
            m_codeDomainOvsfBarGraph.SclXCoordinate = XCoordType.Linear;
            m_codeDomainOvsfBarGraph.SclXDataMax = 10000000D;
            m_codeDomainOvsfBarGraph.SclXDataMin = 1000000D;
            m_codeDomainOvsfBarGraph.SclXStyle = XAxisType.Ordinal;
            m_codeDomainOvsfBarGraph.SclYCoordinate = YCoordType.Linear;
            m_codeDomainOvsfBarGraph.SclYMax = 0D;
            m_codeDomainOvsfBarGraph.SclYMin = -120D;
            m_codeDomainOvsfBarGraph.SclYStyle = YAxisType.Linear;
            m_codeDomainOvsfBarGraph.SelectedMarker = 1;
            m_codeDomainOvsfBarGraph.SelectedTrace = 1;
            m_codeDomainOvsfBarGraph.Size = new System.Drawing.Size(392, 288);
            m_codeDomainOvsfBarGraph.TabIndex = 1;
            m_codeDomainOvsfBarGraph.Text = "codeDomainOvsfBarGraph1";
            m_codeDomainOvsfBarGraph.Title = "";
            m_codeDomainOvsfBarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            m_codeDomainOvsfBarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // CodeDomainBarGraph
            // 
            Controls.Add(m_codeDomainOvsfBarGraph);
            Name = "CodeDomainBarGraph";
            Size = new System.Drawing.Size(392, 288);
            Controls.SetChildIndex(m_codeDomainOvsfBarGraph, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);
        }

        /// <summary>
        /// Sets up one data set with X scaling off, the colour tables, draw order and bar style. It
        /// must run after InitializeComponent, and the bar colours it sets stay in place until a
        /// theme change replaces them.
        /// </summary>
        public void InitializeGraph()
        {
            m_codeDomainOvsfBarGraph.CData.Count = 1;
            m_codeDomainOvsfBarGraph.CData[0].IsXScaled = false;

            for (Int32 i = 0; i < m_drawColors.Length; i++)
            {
                m_codeDomainOvsfBarGraph.CDraw.Color[i] = m_drawColors[i];
            }

            m_codeDomainOvsfBarGraph.CDraw.SetAltColors(m_altColors);

            m_codeDomainOvsfBarGraph.CDraw.Order = m_drawOrder;

            m_codeDomainOvsfBarGraph.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraph.CDraw.BarType = BarDrawType.Bar;

            m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors);

            m_codeDomainOvsfBarGraph.InitializeGraph(Agilent.SA.Graph.CodeDomainOvsfBarGraph.IqPhaseGraphType.Scalar);
        }

        #endregion

        /// <summary>
        /// Initialize Parameters and events
        /// </summary>
        public void InitializeParameters(string name, IDataDictionary data)
        {
            // The order below matters: the parameters are fetched before ConnectEventsToMgr
            // registers handlers on them. The name argument is not read.
            m_data = data;

			// Unlike the SafeGet calls that follow, this uses the indexer and a direct cast.
			m_deviceSelection = (IEnumParameter<RadioDevice>) m_data["Radio Device"];

			m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("Y Scale Div CDP");
			m_yScaleRef = m_data.SafeGet<IDoubleParameter>("Y Scale Ref CDP");

			m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_codeSpanStartCodeNumber = m_data.SafeGet<IIntParameter>("Code Span Start Code Number");
            m_codeSpanStopCodeNumber = m_data.SafeGet<IIntParameter>("Code Span Stop Code Number");
            m_codeSpanExpand = m_data.SafeGet<IBooleanParameter>("Code Domain Expand");
            m_primaryScrambleCodeAuto = m_data.SafeGet<IBooleanParameter>("Primary Scramble Code Auto");
            m_primaryScrambleCode = m_data.SafeGet<IIntParameter>("Primary Scramble Code");
            m_scrambleCodeOffset = m_data.SafeGet<IIntParameter>("Scramble Code Offset");

            m_themes = m_data.SafeGet<IEnumParameter>("Themes");

            // Links the result vectors and the slot number inputs before any handler can fire.
            InitializeResultObjects();

            ConnectEventsToMgr();
        }

        /// <summary>
        /// Result Linking
        /// </summary>
        private void InitializeResultObjects()
        {
            // The same keys are fetched again in PrepareResources, and the CDP key in
            // YScaleRange_ValueChanged.
            m_cdpVector = m_data.SafeGet<SAListParameter<double>>("CDP Vector of Single Slot");
            m_symbolWidthVector = m_data.SafeGet<SAListParameter<double>>("Symbol Width of Single Slot");
            m_activeStatesVector = m_data.SafeGet<SAListParameter<double>>("Active State of Single Slot");

            m_sresFirstSlotNumber = m_data.SafeGet<IIntParameter>("First Slot Number");
            m_measOffset = m_data.SafeGet<IIntParameter>("Meas Offset");
        }

        private void ConnectEventsToMgr()
        {
            // Y division and Y reference share one handler, because either change alters the bar
            // heights and the axis labels.
            EventConnectionManager.Add(m_yScaleDiv, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScaleRange_ValueChanged);

			EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);

            // Start and stop code numbers share one handler that rebuilds only the X scale.
            EventConnectionManager.Add(m_codeSpanStartCodeNumber, CodeSpanRange_ValueChanged);
            EventConnectionManager.Add(m_codeSpanStopCodeNumber, CodeSpanRange_ValueChanged);

            EventConnectionManager.Add(m_themes, Themes_ValueChanged);
        }

        #region property
        public CodeDomainOvsfBarGraph CodeDomainOvsfGraph
        {
            get
            {
                return m_codeDomainOvsfBarGraph;
            }
        }
        #endregion

        private bool IsBase()
        {
			if (m_deviceSelection.Value == RadioDevice.Base)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Convert trace list to draw data relative to the Y scale
        /// </summary>
        private void TraceToDrawdata(
			ListValue traceListValue,
            ref double[] drawData,
            int numOfDivs,
            double yDiv,
            double yRef)
        {
            // Missing or short traces produce a fixed 512-entry array filled with -999, whatever
            // the actual trace length is.
            if (traceListValue == null || traceListValue.Length < BASE_CODE_LENGTH_DOWNLINK)
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, BASE_CODE_LENGTH_DOWNLINK);
                for (int i = 0; i < BASE_CODE_LENGTH_DOWNLINK; i++)
                {
                    drawData[i] = -999;
                }
                return;
            }
            else
            {
                int traceLength = traceListValue.Length;
                WcdmaCommonUtil.AllocateArray(ref drawData, traceLength);
                for (int i = 0; i < traceLength; i++)
                {
                    // A value at the reference gives the full height yDiv*numOfDivs, and lower
                    // values give shorter bars. With yDiv 10 and yRef 0, a value of -30 gives a
                    // drop of 30 into ClipAsPositive; if that passes through unchanged, the height
                    // is 100 - 30 = 70.
                    drawData[i] = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(traceListValue[i]));
                }
            }
        }

        /// <summary>
        /// Set up Y scale
        /// </summary>
        private void SetupYScale()
        {
            // NUM_OF_DIVS is the factor TraceToDrawdata uses, so the axis range and the bar
            // heights line up.
            double yAxisRange = NUM_OF_DIVS * m_yScaleDiv.Value;
            double yAxisRef = m_yScaleRef.Value;

            // The visible range uses absolute values, while CScale runs from 0 to the span because
            // the draw data is already offset. With ref 0 and div 10, the labels cover -100 to 0
            // and the bars are scaled 0 to 100.
            m_codeDomainOvsfBarGraph.SetUpYRange(yAxisRef - yAxisRange, yAxisRef);
            m_codeDomainOvsfBarGraph.CScale.YMax = yAxisRange;
            m_codeDomainOvsfBarGraph.CScale.YMin = 0;
            m_codeDomainOvsfBarGraph.CScale.YStyle = YAxisType.Linear;
            m_codeDomainOvsfBarGraph.YRef.Value = yAxisRef;
            m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.Noun;

            SetupYDivScale();
        }

        /// <summary>
        /// Set up X scale
        /// </summary>
        private void SetupXScale()
        {
            
            double xMax1 = m_codeSpanStopCodeNumber.Value;
            double xMin1 = m_codeSpanStartCodeNumber.Value;

            double delta = 0;
            double xFirst = 1;
            double xMinData = xMin1;
            double xMaxData = xMax1;

            // The range ends one past the stop code, so start 0 and stop 63 spans 0 to 64,
            // covering 64 code positions.
            m_codeDomainOvsfBarGraph.SetUpXRange(xMin1, xMax1 + 1);

            m_codeDomainOvsfBarGraph.CScale.XStyle = XAxisType.Ordinal;
            m_codeDomainOvsfBarGraph.CScale.LimitData = ScaleLimitType.Full;
            m_codeDomainOvsfBarGraph.CScale.XDataMax = xMax1;
            m_codeDomainOvsfBarGraph.CScale.XDataMin = xMin1;

            // XFirst is 0 and XDelta is 1, so data point i sits at x = i and the draw array index
            // is the code number.
            m_codeDomainOvsfBarGraph.CData[0].XFirst = delta;
            m_codeDomainOvsfBarGraph.CData[0].XDelta = xFirst;

            m_codeDomainOvsfBarGraph.XLeftText.Value = xMinData;
            m_codeDomainOvsfBarGraph.XRightText.Value = xMaxData;
            // The centre label is truncated to an integer: start 0 and stop 511 give 255.
            m_codeDomainOvsfBarGraph.XCenterText.Value = (int)((xMinData + xMaxData) / 2);
        }

        /// <summary>
        /// Set up Y division annotation
        /// </summary>
        private void SetupYDivScale()
        {
            double yRef = m_yScaleRef.Value;
            double yDiv = m_yScaleDiv.Value;

            // for only annotation
            m_codeDomainOvsfBarGraph.Graticule.AnnotUnit = "";
            // One label for each grid line, including both ends, counting down from the reference.
            // If YDivision is 10, with ref 0 and div 10, this gives 0, -10, through -100.
            double[] val = new double[m_codeDomainOvsfBarGraph.Graticule.YDivision + 1];
            for (int i = 0; i < val.Length; i++)
            {
                val[i] = yRef - yDiv * i;
            }
            m_codeDomainOvsfBarGraph.Graticule.YAnnotValues = val;
        }

        /// <summary>
        /// Callback Function for Trace Update
        /// </summary>
        private delegate void TraceUpdateDel(Object sender, EventArgs e);
        /// <summary>
        /// When any vector is missing or holds fewer than 512 entries, the update returns early and
        /// the graph keeps its previous data. Bars and colours are set first, then both scales,
        /// then the heights, which use the current Y division and reference.
        /// </summary>
        public void OnTraceDataUpdate(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                if ((m_activeStatesVector == null) ||
                    (m_symbolWidthVector == null) ||
                    (m_cdpVector == null))
                {
                    return;
                }

                // Check if the data is valid
                bool showErrorGraph = true;
                ListValue activeStatesVector = m_activeStatesVector.Value;
                ListValue symbolWidthVector = m_symbolWidthVector.Value;
                ListValue cdpVector = m_cdpVector.Value;

                if ((activeStatesVector == null) ||
                    (symbolWidthVector == null) ||
                    (cdpVector == null) ||
                    (activeStatesVector.Length < BASE_CODE_LENGTH_DOWNLINK) ||
                    (symbolWidthVector.Length < BASE_CODE_LENGTH_DOWNLINK) ||
                    (cdpVector.Length < BASE_CODE_LENGTH_DOWNLINK))
                {
                    return;
                }

                // Get ovsf code input
                int ovsfCodeVectorLength = activeStatesVector.Length;
                // Both arrays follow the active state vector length, which may exceed 512; the
                // loop below also indexes symbolWidthVector by that length.
                WcdmaCommonUtil.AllocateArray(ref m_bars, ovsfCodeVectorLength);
                WcdmaCommonUtil.AllocateArray(ref m_barToColors, ovsfCodeVectorLength);

                // Set up bar data

                for (int i = 0; i < ovsfCodeVectorLength; i++)
                {
                    // Each code's bar value comes from the downlink maximum code level and that
                    // code's symbol width.
                    m_bars[i] = WcdmaCommonUtil.CalcBarValue(
                        MAX_CODE_LEVEL_DOWNLINK,
                        Convert.ToInt32(symbolWidthVector[i]));

                    // showErrorGraph is always true here, so each colour index is the code's
                    // active state value.
                    m_barToColors[i] = showErrorGraph ? Convert.ToInt32(activeStatesVector[i]) : 0;
                }

                // Create a BarChart.
                m_codeDomainOvsfBarGraph.CData.Bars = m_bars;
                // Paired with the CalcBarValue calls above, which use the same maximum code level.
                m_codeDomainOvsfBarGraph.CData.BarBase = MAX_CODE_LEVEL_DOWNLINK;
                m_codeDomainOvsfBarGraph.CData.BarToColors = m_barToColors;
                
                SetupYScale();
                SetupXScale();

                // convert data to draw data
                TraceToDrawdata(
                    cdpVector,
                    ref m_drawData,
                    NUM_OF_DIVS,
                    m_yScaleDiv.Value,
                    m_yScaleRef.Value);

                // Add data to scalar instance
                m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);

                // Set Text output
                int firstSlotNumber = m_sresFirstSlotNumber.Value + m_measOffset.Value;
                m_codeDomainOvsfBarGraph.SlotNumberText.UseExternalFormat = true;
                // The shown slot is the first slot number plus the measurement offset.
                m_codeDomainOvsfBarGraph.SlotNumberText.FormatedString = "Slot#" + firstSlotNumber.ToString();
                m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
                m_codeDomainOvsfBarGraph.ScrambleCodeOfs.UseExternalFormat = true;
                // With manual scramble code, both labels show their parameter values; with auto,
                // the offset label is blanked.
                if (m_primaryScrambleCodeAuto.Value == false)
                {
                    m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Scramble Code(Pri) " + m_primaryScrambleCode.Value;
                    m_codeDomainOvsfBarGraph.ScrambleCodeOfs.FormatedString = "Scramble Code(Ofs) " + m_scrambleCodeOffset.Value;
                }
                else
                {
                    m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Scramble Code(Pri) Autodetect";
                    m_codeDomainOvsfBarGraph.ScrambleCodeOfs.FormatedString = "";
                }

                // Only repaints; this path does not call RefreshAll, so TraceRefreshed is not
                // raised by a data update.
                m_codeDomainOvsfBarGraph.Invalidate();
                }
            );
        }

        /// <summary>
        /// Refresh ui
        /// </summary>
        private void RefreshAll()
        {
            // Only the Agilent theme resets the first trace colour; other themes keep whatever
            // colour is already set.
            if (m_codeDomainOvsfBarGraph.Themes.CurrentValue == ColorThemes.Type.Agilent)
            {
                m_codeDomainOvsfBarGraph.Traces[0].NormalColor = Color.GreenYellow;
            }

            // A full refresh followed by a redraw.
            m_codeDomainOvsfBarGraph.Refresh((RefreshType)RefreshType.Full);
            m_codeDomainOvsfBarGraph.Refresh((RefreshType)RefreshType.Redraw);
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Refresh ui upon refreshui event
        /// </summary>
        public void OnRefresh(Object sender, System.EventArgs e)
        {
            // A non-null argument of another type makes this cast throw; a null argument skips the
            // update.
            RefreshEventArgs rea = (RefreshEventArgs)e;
            if (rea != null)
            {
                ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    // Only the TraceResults refresh type triggers a redraw; every other type is
                    // ignored.
                    string strRefreshType = (string)rea.RefreshType;

                    if (strRefreshType == "TraceResults")
                    {
                        RefreshAll();
                    }
                });
            }
        }

        /// <summary>
        /// Callback Function for ValueChanged
        /// </summary>
        private delegate void ValueChangedDel(Object sender, EventArgs e);
        /// <summary>
        /// Acts only for Base. It rebuilds the Y scale and recomputes the heights, because
        /// TraceToDrawdata bakes the division and reference into the draw data. The CDP vector is
        /// fetched from the dictionary here rather than from m_cdpVector.
        /// </summary>
        public void YScaleRange_ValueChanged(Object sender, EventArgs e)
        {
            if (IsBase())
            {
                ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    SetupYScale();
                    SAListParameter<double> cdpVector = m_data.SafeGet<SAListParameter<double>>("CDP Vector of Single Slot");

                    TraceToDrawdata(cdpVector.Value, ref m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value);
                    m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);

                    RefreshAll();
                }
                );
            }

        }

        /// <summary>
        /// Event for updating dirty marker
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(Object sender, EventArgs e)
        {
            // Shows or hides the dirty marker to match the flag, then repaints.
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_codeDomainOvsfBarGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_codeDomainOvsfBarGraph.Invalidate();
            }
            );
        }

        /// <summary>
        /// Callback function for CodeSpan Span Update.
        /// </summary>
        public void CodeSpanRange_ValueChanged(Object sender, EventArgs e)
        {
            // Acts only for Base; bars and heights are unchanged, and only the X range and its
            // labels are rebuilt.
            if (IsBase())
            {
                ControlsHelper.SafeBeginInvoke(this, delegate()
                {
                    SetupXScale();
                    RefreshAll();
                }
                );

            }
        }

        /// <summary>
        /// Rewrites only the primary scramble code label from the current parameter value; the auto
        /// flag is not consulted here.
        /// </summary>
        public void PrimaryScrambleCode_ValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
                m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Scramble Code (Pri) " + m_primaryScrambleCode.Value;
            }
            );
        }

        /// <summary>
        /// Rewrites only the scramble code offset label from the current parameter value.
        /// </summary>
        public void ScrambleCodeOffset_ValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_codeDomainOvsfBarGraph.ScrambleCodeOfs.UseExternalFormat = true;
                m_codeDomainOvsfBarGraph.ScrambleCodeOfs.FormatedString = "Scramble Code (Ofs) " + m_scrambleCodeOffset.Value;
            }
            );
        }
        
        /// <summary>
        /// Handles Themes Values
        /// </summary>
        private void Themes_ValueChanged(Object sender, EventArgs e)
        {
			ControlsHelper.SafeBeginInvoke(this, delegate()
			{
				// Picks the bar colour pair for the theme; any theme not listed leaves the current
				// bar colours in place.
				switch ((Themes)m_themes.Value)
				{
					case Themes.Agilent:
					case Themes.DemoSim:
						m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors);
						break;
					case Themes.ThreeDM:
						m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors3DM);
						break;
					case Themes.Flat:
					case Themes.Flat2:
						m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColorsFlat);
						break;
					case Themes.FlatM:
						m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColorsFlatM);
						break;
					default:
						break;
				}
			}
			);
		}

        /// <summary>
        /// Prepare objects to be used
        /// </summary>
        public void PrepareResources()
        {
            // Result Objects
            m_cdpVector = m_data.SafeGet<SAListParameter<double>>("CDP Vector of Single Slot");
            // Restores the result links dropped by ReleaseResources, and needs m_data to be set
            // already by InitializeParameters.
            m_symbolWidthVector = m_data.SafeGet<SAListParameter<double>>("Symbol Width of Single Slot");
            m_activeStatesVector = m_data.SafeGet<SAListParameter<double>>("Active State of Single Slot");
        }

        public void ReleaseResources()
        {
            // arrays
            m_bars = null;
            // OnTraceDataUpdate sizes these arrays again on its next run, so nulling them here is
            // only reversed once the result vectors are linked again.
            m_barToColors = null;
            m_drawData = null;

            // results
            m_cdpVector = null;
            // Until PrepareResources runs again, OnTraceDataUpdate returns at its null check.
            m_symbolWidthVector = null;
            m_activeStatesVector = null;

            // other controls
            m_codeDomainOvsfBarGraph.Traces.ReleaseResources();
        }
    }
}
