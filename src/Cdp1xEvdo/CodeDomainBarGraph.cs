/*
 * Renders code domain power or code domain error traces from a shared data dictionary as a
 * coloured bar graph on an embedded CodeDomainOvsfBarGraph. After construction,
 * InitializeParameters looks up the scale, code span and result parameters by name and sets up
 * both axes, and the event hookups tie the Y scale and dirty flag parameters to handlers that are
 * marshalled onto the UI thread. DrawResults turns the trace, symbol width and modulation lists
 * into bar heights, bar colours and offset draw data, and a later "TraceResults" refresh repaints
 * the graph and raises TraceRefreshed. ReleaseResources and PrepareResources bracket each step,
 * and DrawResults draws nothing after a release until PrepareResources has run again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// The display to display code domain data as a bar graph.
    /// </summary>
    [DesignerCategory("")]
    public class CodeDomainBarGraph : ResultControl
    {
        #region Delegate
        private delegate void ValueChangedDel(object sender, EventArgs e);
        private delegate void TraceUpdateDel(object sender, EventArgs e);
        #endregion

        #region Member Variable

        /// <summary>
        /// Child graph that does all the drawing; it is created in InitializeComponent, so every
        /// other member assumes that method has already run.
        /// </summary>
        private Graph.CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraph;

        /// <summary>
        /// Colour tables handed to the draw engine in InitializeGraph; m_barColors goes to
        /// SetBarColors and the others go to the general draw settings.
        /// </summary>
        private Color[] m_drawColors = new Color[] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };
        private Color[] m_altColors = new Color[] { Color.Red, Color.Violet };
        private int[] m_drawOrder = new int[] { 1, 0 };
        private Color[] m_barColors = new Color[] { Color.Yellow, Color.Red };
        private Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_graphType =
            new Agilent.SA.Graph.DrawEngine.GraphDrawType[] { Graph.DrawEngine.GraphDrawType.Bar };

        /// <summary>
        /// Downlink length is also the size of the placeholder array that TraceToDrawdata fills
        /// when there is no usable trace.
        /// </summary>
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;
        /// <summary>
        /// Code level passed to the bar calculation for every code, whichever device is selected.
        /// </summary>
        public const int MAX_CODE_LEVEL_DOWNLINK = 7;
        public const int BASE_CODE_LENGTH_UPLINK = 256;
        public const int MAX_CODE_LEVEL_UPLINK = 8;
        public const int DEFAULT_CODE_RANGE = 64;
        /// <summary>
        /// Number of vertical divisions; it sets both grid tick counts and multiplies the
        /// per-division value to get the full Y span.
        /// </summary>
        public const int NUM_OF_DIVS = 10;

        public enum BarGraphTraceType
        {
            CodeDomainPower = 0,
            CodeDomainError = 1
        }

        /// <summary>
        /// Chooses which result trace GetCdxListValue returns and which title is shown; it starts
        /// as CodeDomainPower.
        /// </summary>
        private BarGraphTraceType m_barGraphTraceType;
        /// <summary>
        /// Per-code bar values and colour indices built in DrawResults, plus the offset heights
        /// built in TraceToDrawdata; ReleaseResources sets all three to null.
        /// </summary>
        private short[] m_bars;
        private int[] m_barToColors;
        private double[] m_drawData;

        private IDataDictionary _data;

        /// <summary>
        /// Boolean parameter whose value is copied to the graph's dirty marker visibility.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;

        protected IEnumParameter<RadioDevice> m_deviceSelection;
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;

        private IIntParameter m_codeSpanStartCodeNumber;
        private IIntParameter m_codeSpanStopCodeNumber;
        private IEnumParameter m_measType;
        private SAListParameterArray<double> m_traceArray;
        private IListParameter m_traceSymbolWidth;
        private IIntParameter m_sresMeasOffsetSlotIndex;
        private IIntParameter m_TimeSlot;
        private IEnumParameter m_CodeOrder;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public CodeDomainBarGraph(IDataDictionary data)
        {
            // The dictionary must be stored before anything else, because InitializeParameters and
            // InitializeResultObjects read every parameter from it.
            this._data = data;
            // Creates the child graph, so it has to run before the title is set and before
            // InitializeGraph.
            InitializeComponent();

            m_barGraphTraceType = BarGraphTraceType.CodeDomainPower;
            m_codeDomainOvsfBarGraph.Title = "Code Domain Power";

            InitializeGraph();

        }
        #endregion

        #region Public Method
        public event EventHandler TraceRefreshed;

        public void SetTraceType(BarGraphTraceType barGraphTraceType)
        {
            // Only the title changes here; the new trace source takes effect at the next
            // DrawResults or Y scale change, which both read it through GetCdxListValue.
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

        #region graph init
        /// <summary>
        /// Initializes the graph.
        /// </summary>
        public void InitializeGraph()
        {
            // Uses a single unscaled data set; SetupXScale later places its points with XFirst 0
            // and XDelta 1, one column per code.
            m_codeDomainOvsfBarGraph.CData.Count = 1;
            m_codeDomainOvsfBarGraph.CData[0].IsXScaled = false;

            m_codeDomainOvsfBarGraph.CDraw.SetColor(m_drawColors); 
            m_codeDomainOvsfBarGraph.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraph.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraph.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraph.CDraw.BarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Color;
            m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors);

            m_codeDomainOvsfBarGraph.Graticule.XDivision = 1;
            // Configures the child graph for code domain only, without the IQ phase part, once the
            // colours and bar type are in place.
            m_codeDomainOvsfBarGraph.InitializeGraph(Graph.CodeDomainOvsfBarGraph.IqPhaseGraphType.CodeDomainOnly);
        }
        #endregion

        /// <summary>
        /// Initializes the parameters.
        /// </summary>
        /// <param name="name">measurement name.</param>
        public void InitializeParameters(string name)
        {
            // Assign Member Variables
            m_deviceSelection = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            // The measurement name is appended to the Y scale keys, so each measurement keeps its
            // own reference level and division values.
            m_yScaleDiv = _data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + name);
            m_yScaleRef = _data.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + name);


            m_codeSpanStartCodeNumber = _data.SafeGet<IIntParameter>(NameStringDisplay.CodeSpan + NameStringDisplay.StartCodeNumber);
            m_codeSpanStopCodeNumber = _data.SafeGet<IIntParameter>(NameStringDisplay.CodeSpan + NameStringDisplay.StopCodeNumber);


            m_measType = _data.SafeGet<IEnumParameter>("MeasType");

            m_dirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");


            // Result parameters have to be fetched before the scale setup, and both axis setups
            // read parameter values straight away, so the dictionary must already hold them.
            this.InitializeResultObjects();
            SetupYScale();
            SetupXScale();
        }

        private void InitializeResultObjects()
        {
            // Trace list array indexed by TRACE_INDEX; DrawResults and GetCdxListValue read the
            // modulation, CDP and code display entries from it.
            m_traceArray = _data.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
            m_traceSymbolWidth = _data.SafeGet<IListParameter>(NameStringResults.TraceSymbolWidth);
            // Measurement offset and first slot number are added together to form the slot number
            // shown in DrawResults.
            m_sresMeasOffsetSlotIndex = _data.SafeGet<IIntParameter>("MeasOffset");
            m_TimeSlot = _data.SafeGet<IIntParameter>("FirstSlotNum");
            m_CodeOrder = _data.SafeGet<IEnumParameter>("CodeOrder");
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            // Both Y scale parameters share one handler, because any change to either the
            // reference or the division needs the same rescale and redraw.
            EventConnectionManager.Add(m_yScaleDiv, YScaleRangeValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScaleRangeValueChanged);

            EventConnectionManager.Add(m_dirtyFlag, DirtyFlagValueChanged);
        }

        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_yScaleDiv);
            EventConnectionManager.Remove(m_yScaleRef);

            EventConnectionManager.Remove(m_dirtyFlag);
        }

        protected override void Activate()
        {
            base.Activate();
            // Runs both handlers directly so the scale, the draw data and the dirty marker match
            // the current parameter values when the control becomes active.
            YScaleRangeValueChanged(null, EventArgs.Empty);
            DirtyFlagValueChanged(null, EventArgs.Empty);
        }

        protected override void InActivate()
        {
            base.InActivate();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_codeDomainOvsfBarGraph = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(672, 288);
            // 
            // m_codeDomainOvsfBarGraph
            // 
            this.m_codeDomainOvsfBarGraph.AllowDrop = true;
            this.m_codeDomainOvsfBarGraph.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraph.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Int;
            this.m_codeDomainOvsfBarGraph.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraph.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Int;
            this.m_codeDomainOvsfBarGraph.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraph.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Single;
            this.m_codeDomainOvsfBarGraph.DataAsStrings = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraph.DataCount = 6;
            this.m_codeDomainOvsfBarGraph.DataXUnit = "";
            this.m_codeDomainOvsfBarGraph.DataYUnit = "";
            this.m_codeDomainOvsfBarGraph.DebugMask = 0;
            this.m_codeDomainOvsfBarGraph.DebugName = "";
            this.m_codeDomainOvsfBarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_codeDomainOvsfBarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_codeDomainOvsfBarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Color;
            this.m_codeDomainOvsfBarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LinePoint;
            this.m_codeDomainOvsfBarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Both;
            this.m_codeDomainOvsfBarGraph.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Polygon;
            this.m_codeDomainOvsfBarGraph.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DownTriangle;
            this.m_codeDomainOvsfBarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_codeDomainOvsfBarGraph.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Circle;
            this.m_codeDomainOvsfBarGraph.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Single;
            this.m_codeDomainOvsfBarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraph.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraph.GridVisible = true;
            this.m_codeDomainOvsfBarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dotted;
            this.m_codeDomainOvsfBarGraph.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraph.GridXTicks = ((short)(NUM_OF_DIVS));
            this.m_codeDomainOvsfBarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dotted;
            this.m_codeDomainOvsfBarGraph.GridYTicks = ((short)(NUM_OF_DIVS));
            this.m_codeDomainOvsfBarGraph.IsChanged = false;
            this.m_codeDomainOvsfBarGraph.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraph.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraph.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraph.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Ball;
            this.m_codeDomainOvsfBarGraph.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.MkrVisible = false;
            this.m_codeDomainOvsfBarGraph.Name = "m_codeDomainOvsfBarGraph";
            this.m_codeDomainOvsfBarGraph.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.DataLinear;
            this.m_codeDomainOvsfBarGraph.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraph.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_codeDomainOvsfBarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.DataLinear;
            this.m_codeDomainOvsfBarGraph.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraph.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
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

        /// <summary>
        /// Gives callers the child graph itself, for example to subscribe to its events or set
        /// extra properties.
        /// </summary>
        public Graph.CodeDomainOvsfBarGraph CodeDomainOvsfGraph
        {
            get { return m_codeDomainOvsfBarGraph; }
        }

        #endregion

        #region Private Methods

        private bool IsBase()
        {
            // The Y scale and code span handlers act only when the base station is selected; for
            // any other device they do nothing.
            if (m_deviceSelection.Value == RadioDevice.BaseStation)
            {
                return true;
            }

            return false;
        }



        /// <summary>
        /// Converts a trace into drawdata.
        /// </summary>
        /// <param name="traceListValue">trace data (input).</param>
        /// <param name="drawData">draw data (output).</param>
        /// <param name="numOfDivs">number of divisions in the graph.</param>
        /// <param name="yDiv">single division vertical increments.</param>
        /// <param name="yRef">absolute level.</param>
        private void TraceToDrawdata(ListValue traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef)
        {

            //length of the bar (64/128/256/512)
            int barLength;  

            // A missing trace, or one with fewer than 16 points, is treated as no data, and the
            // output gets 512 entries instead of the trace length.
            if ((traceListValue == null) || (traceListValue.Length < 16))
            {
                WcdmaCommonUtil.AllocateArray<double>(ref drawData, BASE_CODE_LENGTH_DOWNLINK);
                for (int i = 0; i < BASE_CODE_LENGTH_DOWNLINK; i++)
                {
                    //Used for display, render nothing
                    drawData[i] = -999.0;
                }
                return;
            }
            else
            {
                // Otherwise the output has exactly as many points as the trace, one per code.
                barLength = traceListValue.Length;
            }

            WcdmaCommonUtil.AllocateArray<double>(ref drawData, barLength);

            for (int i = 0; i < barLength; i++)
            {
                // The height is measured up from the graph bottom: the full span minus the clipped
                // gap below the reference. With yDiv 10, 10 divisions, yRef 0 and a value of -30,
                // the result is 100 minus the clipped gap of 30.
                drawData[i] = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(traceListValue[i]));
            }

        }

        private void SetupYRefUnit()
        {
            // The measurement type picks the reference unit; chip power sets a unit string, three
            // other types set a unit type, and any other type leaves the unit as it is.
            if ((MeasResultsType)m_measType.Value == MeasResultsType.CHIP_POWER)
            {
                m_codeDomainOvsfBarGraph.YRef.Unit = "mW";
            }
            else if ((MeasResultsType)m_measType.Value == MeasResultsType.IQ_ERROR_POWER_RATIO)
            {
                m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.WCDMA_CODE_DOMAIN_ERROR;
            }
            else if ((MeasResultsType)m_measType.Value == MeasResultsType.P_CPICH)  //relative power scale
            {
                m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.CODE_DOMAIN_REL_POWER;
            }
            else if ((MeasResultsType)m_measType.Value == MeasResultsType.RHO)
            {
                m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.RHO_UNIT;
            }
        }

        private void SetupYScale()
        {
            // Full vertical span, for example 10 divisions of 10 gives 100.
            double yDiv = NUM_OF_DIVS * m_yScaleDiv.Value;
            double refLev = m_yScaleRef.Value;

            // The displayed range runs from ref minus span up to ref, for example -100 to 0. The
            // internal scale runs from 0 to the span, which matches the offset heights made by
            // TraceToDrawdata.
            m_codeDomainOvsfBarGraph.SetUpYRange(refLev - yDiv, refLev);
            m_codeDomainOvsfBarGraph.CScale.YMax = yDiv;
            m_codeDomainOvsfBarGraph.CScale.YMin = 0;
            m_codeDomainOvsfBarGraph.CScale.YStyle = YAxisType.Normal;
            m_codeDomainOvsfBarGraph.YRef.Value = refLev;

            SetupYRefUnit();

            // The unit and the graticule labels both depend on the reference level, so they are
            // refreshed on every Y scale setup.
            SetupYDivScale();
        }

        private void SetupXScale()
        {
            double codeSpanMax = m_codeSpanStopCodeNumber.Value;
            double codeSpanMin = m_codeSpanStartCodeNumber.Value;

            double firstX = 0.0;
            double columnWidth = 1.0;

            double xLeftText = codeSpanMin;
            double xRightText = codeSpanMax;

            // The upper limit is stop plus one so the last code gets a full column of width 1;
            // start 0 and stop 63 give a range of 0 to 64.
            m_codeDomainOvsfBarGraph.SetUpXRange(codeSpanMin, codeSpanMax + 1);
            m_codeDomainOvsfBarGraph.CScale.XStyle = XAxisType.Normal;
            m_codeDomainOvsfBarGraph.CScale.LimitData = ScaleLimitType.Data;
            m_codeDomainOvsfBarGraph.CScale.XDataMax = codeSpanMax;
            m_codeDomainOvsfBarGraph.CScale.XDataMin = codeSpanMin;
            m_codeDomainOvsfBarGraph.CData[0].XFirst = firstX;
            m_codeDomainOvsfBarGraph.CData[0].XDelta = columnWidth;


            m_codeDomainOvsfBarGraph.XLeftText.Value = xLeftText;
            m_codeDomainOvsfBarGraph.XRightText.Value = xRightText;
            // The centre label is cast to int: start 0 and stop 63 give (0+63)/2 = 31.5, which is
            // shown as 31.
            m_codeDomainOvsfBarGraph.XCenterText.Value = (int)((xLeftText + xRightText) / 2.0);    //make XCenterText a int
        }

        /// <summary>
        /// Sets up the Y division scale and RelRef.
        /// </summary>
        private void SetupYDivScale()
        {
            {
                double refLevel = m_yScaleRef.Value;
                double division = m_yScaleDiv.Value;

                m_codeDomainOvsfBarGraph.Graticule.AnnotUnit = "";
                // One label per grid line, counting down from the reference level; with ref 0, 10
                // per division and 10 divisions the labels are 0, -10, and so on down to -100.
                double[] graticuleArray = new double[m_codeDomainOvsfBarGraph.Graticule.YDivision + 1];
                for (int i = 0; i < graticuleArray.Length; i++)
                {
                    graticuleArray[i] = refLevel - division * i;
                }
                m_codeDomainOvsfBarGraph.Graticule.YAnnotValues = graticuleArray;
            }
        }

        private ListValue GetCdxListValue()
        {
            ListValue cdxListValue;
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                // The power view reads the CDP trace, and the error view reads the code display
                // trace.
                cdxListValue = m_traceArray[(int)TRACE_INDEX.TRACE_CDP_TRACE].Value;
            }
            else // BarGraphTraceType.CodeDomainError
            {
                cdxListValue = m_traceArray[(int)TRACE_INDEX.TRACE_CODE_DISPLAY].Value;
            }
            return cdxListValue;
        }

        /// <summary>
        /// draws the Code Domain.
        /// </summary>
        public void DrawResults()
        {
            // Check to be sure we have a Trace object to use
            if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null) return;

            //get all of the data into useful local variables
            ListValue traceCDX_Modulation = m_traceArray[(int)TRACE_INDEX.TRACE_CDX_MODULATION].Value;
            // Symbol width and modulation are read at the same index for each code, so both lists
            // are expected to hold at least totalCodes entries.
            ListValue traceSymbolWidth = m_traceSymbolWidth.Value;
            ListValue cdxListValue = GetCdxListValue();

            //from the totalCodes (traceCDX_Modulation.Length) determine display parameters
            int totalCodes = traceCDX_Modulation.Length;

            //added protection code to prevent crash in case of no data
            if (totalCodes == 0)
            {
                return;
            }
            
            //allocate enough space for the bars and their colors
            WcdmaCommonUtil.AllocateArray<short>(ref m_bars, totalCodes);
            WcdmaCommonUtil.AllocateArray<int>(ref m_barToColors, totalCodes);

            // get # of codes, and calc the bars
            for (int i = 0; i < totalCodes; i++)
            {
                         // skip codes whose symbol width or modulation value is infinite
                         if (!(traceSymbolWidth[i] is double) || !(traceCDX_Modulation[i] is double)
                             || (!double.IsInfinity((double)traceSymbolWidth[i])
                                 && !double.IsInfinity((double)traceCDX_Modulation[i])))
                         {
                              //assign bar height & color for drawing, need number of codes, not current display span
                              m_bars[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_DOWNLINK, Convert.ToInt32(traceSymbolWidth[i]));
                              // The modulation value is used as the index into the bar colour
                              // table.
                              m_barToColors[i] = Convert.ToInt32(traceCDX_Modulation[i]);
                         }
            }

            //transfer bar information to actual drawing component
            m_codeDomainOvsfBarGraph.CData.Bars = m_bars;  
            // The bar base is the integer log2 of the code count, set together with the bar values
            // and colours.
            m_codeDomainOvsfBarGraph.CData.BarBase = (short)WcdmaCommonUtil.CalcIntLog2(totalCodes);
            m_codeDomainOvsfBarGraph.CData.BarToColors = m_barToColors;
             
            //Convert the trace data into drawdata.
            TraceToDrawdata(cdxListValue, ref m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value);

            //convert DrawData to Draw Point format
            m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length);

            m_codeDomainOvsfBarGraph.SlotNumberText.UseExternalFormat = true;
            // The slot number wraps at 16: an offset of 14 and a first slot of 5 show "Slot#3".
            m_codeDomainOvsfBarGraph.SlotNumberText.FormatedString = "Slot#" + ((m_sresMeasOffsetSlotIndex.Value + m_TimeSlot.Value) % 16).ToString();

            // show the code order in the primary scramble code text
            m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
            // The primary scramble code text area is reused to show the code order, and the offset
            // text is hidden.
            if ((CodeOrderType)m_CodeOrder.Value == CodeOrderType.OVSF)
            {
                m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Ovfs";
            }
            else
            {
                m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Walsh";
            }
            
            m_codeDomainOvsfBarGraph.ScrambleCodeOfs.Visible = false;
          

            SetupYRefUnit();

            // Writes the stop code back to the parameter so the X axis covers every code; 512
            // codes give a stop of 511 and an X range of 0 to 512.
            m_codeSpanStopCodeNumber.Value = totalCodes - 1;
            SetupXScale();

            //not necessary - refresh already done in step-fitting
            m_codeDomainOvsfBarGraph.Invalidate(false);
        }

        // Setup again and refresh
        private void RefreshAll()
        {
            // Both the data and the graphic layers are refreshed before subscribers hear about it
            // through TraceRefreshed.
            m_codeDomainOvsfBarGraph.Refresh(RefreshType.Data);
            m_codeDomainOvsfBarGraph.Refresh(RefreshType.Graphic);
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Public Event functions
        /// <summary>
        /// called when the Y scale changes - there is only one refresh regardless of which control raises changed event
        /// </summary>
        /// <param name="sender">trace object</param>
        /// <param name="e">event argument</param>
        public void OnRefresh(object sender, EventArgs e)
        {
            // The cast throws if e is some other EventArgs type, and a null e simply skips the
            // refresh.
            RefreshEventArgs eventArgs = (RefreshEventArgs)e;
            if (eventArgs != null)
            {
                // The work is posted to the control's UI thread, and refresh types other than
                // "TraceResults" are ignored.
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    String s = eventArgs.RefreshType;

                    switch (s)
                    {
                        case "TraceResults":
                            RefreshAll();
                            break;
                    }
                });
            }
        }

        public void YScaleRangeValueChanged(object sender, EventArgs e)
        {
            if (IsBase())
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    SetupYScale();
                    ListValue cdxListValue = GetCdxListValue();
                    // The draw data bakes in yRef and yDiv, so a scale change must rebuild it from
                    // the current trace, not just rescale the axes.
                    TraceToDrawdata(cdxListValue, ref m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value);
                    m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length);
                    RefreshAll();
                });
            }
        }

        public void CodeSpanRangeValueChanged(object sender, EventArgs e)
        {
            if (IsBase())
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    // The X axis is rebuilt from the current start and stop code parameters.
                    SetupXScale();
                    RefreshAll();
                });
            }
        }

        private void DirtyFlagValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The marker shows whenever the flag is true, and the graph is invalidated so the
                // change gets repainted.
                m_codeDomainOvsfBarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_codeDomainOvsfBarGraph.Invalidate(false);
            });
        }
        #endregion
        #region Update step-fitting resources
        public void PrepareResources()
        {
            // Must run before DrawResults after each ReleaseResources, because DrawResults returns
            // early while this parameter is null.
            m_traceSymbolWidth = _data.SafeGet<IListParameter>(NameStringResults.TraceSymbolWidth);
            return;
        }

        //free as many resources (large data blocks) as possible at end of each step
        public void ReleaseResources()
        {
            // The arrays are rebuilt by the next DrawResults or Y scale change, since each one
            // reallocates them by reference.
            m_bars = null;
            m_barToColors = null;
            m_drawData = null;
            m_traceSymbolWidth = null;
            m_codeDomainOvsfBarGraph.Traces.ReleaseResources();
        }
        #endregion
    }
}
