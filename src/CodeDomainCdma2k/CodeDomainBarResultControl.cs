/*
 * Shows CDMA2000 code-domain power or code-domain error as a bar graph inside a result control.
 * The constructor creates and styles the graph. InitializeParameters then looks up named
 * parameters in a data dictionary, registers change handlers with the event connection manager and
 * sets up the initial axes. OnTraceDataUpdate reads the channel-type, symbol-width and selected
 * code-domain traces, builds per-code bar widths, colour indices and y values, and hands them to
 * the graph. OnRefresh, scale, code-span and dirty-marker changes then redraw on the UI thread,
 * and the reusable scratch arrays are cleared by ReleaseResources.
 */
#region  using
using System.ComponentModel;
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Types;
#endregion

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// SpecifCodeDomainCdma2kResultsBarGraph.
    /// </summary>
    [DesignerCategory("")]
    public class CodeDomainBarResultControl : ResultControl 
    {

        #region Memebers

        //GRAPH Object
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraph = null;

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region constants
        // Data Arrangement Constants
        public const int BASE_CODE_LENGTH_UPLINK = 32;  // Multi-Rate, up to SF8
        public const int MAX_CODE_LEVEL_UPLINK = 5;     // highest code level is 5
        /// <summary>
        /// The y span is this count times the per-division value, so 10 dB per division gives a
        /// 100-unit span down from the reference.
        /// </summary>
        public const int NUM_OF_DIVS = 10;                       // For Y-scale
        #endregion
        
        // Graph Colors - lt yellow normal, red selected u, green data, blue fill         
        private Color[] m_drawColors  = new Color[4] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };
        /// <summary>
        /// InitializeGraph hands these arrays to the graph's CDraw, and m_drawOrder is assigned as
        /// CDraw.Order.
        /// </summary>
        private Color[] m_altColors   = new Color[2] { Color.Red, Color.Violet };
        private int[] m_drawOrder          = new int[2] {1, 0};
        /// <summary>
        /// m_barColors goes to CDraw.SetBarColors. The single-entry m_graphType draws the one data
        /// set (CData.Count is 1) as stick bars.
        /// </summary>
        private Color[] m_barColors        = new Color[4] { Color.Yellow, Color.Red, Color.Blue, Color.LightBlue };
        private GraphDrawType[] m_graphType = new GraphDrawType[1] { GraphDrawType.DrawStickBar };

        /// <summary>
        /// Set by InitializeParameters. Every lookup and handler below reads fields fetched through
        /// it, so that call must happen before any event or trace update arrives.
        /// </summary>
        private IDataDictionary m_data = null;

        /// <summary>
        /// DirtyFlag_ValueChanged copies its value to the visibility of the graph's dirty marker.
        /// </summary>
        private IBooleanParameter m_dirtyFlag = null;

        //--------------
        // Measurement
        //--------------
        protected IEnumParameter<RadioDevice> m_deviceSelection = null;

        //--------------
        // Xscale/Yscale
        //--------------
        protected IDoubleParameter m_yScaleDiv = null;
        protected IDoubleParameter m_yScaleRef = null;
        /// <summary>
        /// The code span start and stop give the x axis range. The base code length is the minimum
        /// trace length accepted and becomes CData.BarBase. The code order decides between Hadamard
        /// and per-code symbol widths.
        /// </summary>
        private IIntParameter m_codeSpanStartCodeNumber = null;
        private IIntParameter m_codeSpanStopCodeNumber = null;
        private IEnumParameter m_measType = null;
        private IIntParameter m_baseCodeLength = null;
        private IEnumParameter m_codeOrder = null;

        //--------
        // Marker
        //--------
        private IIntParameter m_selectedMarker = null;
        /// <summary>
        /// The marker arrays are indexed by the selected marker number minus one, so marker numbers
        /// are treated as starting at 1.
        /// </summary>
        private IBooleanParameterArray m_markerStateArray = null; 
        private IBooleanParameter m_consolidatedMarker = null;
        private IDoubleParameterArray m_markerAbsXArray = null;
        private IEnumParameterArray m_markerTraceArray = null;

        //------------
        // Trace Type
        //------------
        private BarGraphTraceType m_barGraphTraceType = BarGraphTraceType.CodeDomainPower;

        #region intermediate variables
        /// <summary>
        /// Scratch arrays are resized through Cdma2kCommonUtil.AllocateArray on each update,
        /// assigned to the graph's CData and set to null in ReleaseResources.
        /// </summary>
        private short[] m_bars = null;
        private int[] m_barToColors = null;
        private double[] m_drawData = null;
        private SAListParameterArray<float> m_traceArray = null;
        /// <summary>
        /// ReleaseResources sets this to null and PrepareResources fetches it again.
        /// OnTraceDataUpdate does nothing while it is null.
        /// </summary>
        private IListParameter m_traceSymbolWidth = null;
        //SRES2
        private IBooleanParameter m_sresCodeDomainComposite = null;
        #endregion
        #endregion
        #region Define Event

        /// <summary>
        /// Raised by RefreshAll after the scale and trace have been redrawn.
        /// </summary>
        public event EventHandler TraceRefreshed;

        private delegate void ValueChangedDel(object sender, EventArgs e);
        private delegate void TraceUpdateDel(object sender, EventArgs e);

        #endregion
        #region BarGraphTraceType
        /// <summary>
        /// Selects which trace GetCdxListValue reads and which title the graph shows.
        /// </summary>
        public enum BarGraphTraceType
        {
            CodeDomainPower = 0,
            CodeDomainError = 1,

        }
        #endregion
        #region Constructor
        /// <summary>
        /// Default c'tor.
        /// </summary>
        public CodeDomainBarResultControl()
            : base()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // bar graph is created by default with code domain power
            m_barGraphTraceType = BarGraphTraceType.CodeDomainPower;
            // The title can only be set after InitializeComponent, because that call creates the
            // graph object.
            m_codeDomainOvsfBarGraph.Title = "Code Domain Power";

           
            //Initialize the bar graph
            InitializeGraph();
            
            // Registers the bar graph with the ResultControl base as its default graph.
            DefaultGraph = m_codeDomainOvsfBarGraph;
        }

        /// <summary>
        /// Only switches the source trace and the title. New data appears on the next
        /// OnTraceDataUpdate or y-scale change, because nothing is redrawn here.
        /// </summary>
        public void SetTraceType(BarGraphTraceType barGraphTraceType)
        {
            this.m_barGraphTraceType = barGraphTraceType;
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                this.m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
            }
            else
            {
                this.m_codeDomainOvsfBarGraph.Title = "Code Domain Error";
            }
        }




        /// <summary>
        /// Disposes designer components only when called with disposing true, then always lets the
        /// base class dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Initialize graph content and formatting
        /// </summary>
        public void InitializeGraph()
        {
            // Uses a single, non-x-scaled data set. Bar positions come from the XFirst and XDelta
            // values that SetupXScale sets.
            m_codeDomainOvsfBarGraph.CData.Count = 1;
            m_codeDomainOvsfBarGraph.CData[0].IsXScaled = false;

            // Copies the four draw colours into CDraw colour slots 0 to 3.
            for (int i = 0; i < m_drawColors.Length; i++)
            {
                m_codeDomainOvsfBarGraph.CDraw.Color[i] = m_drawColors[i];
            }
            m_codeDomainOvsfBarGraph.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraph.CDraw.Order = m_drawOrder;

            m_codeDomainOvsfBarGraph.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraph.CDraw.BarType = BarDrawType.BarNormal;
            m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors);

            // Hide IQ phase related display
            m_codeDomainOvsfBarGraph.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.IqPhase_NotUsed);
        }

        #endregion

        #region IResultControl Members



        /// <summary>
        /// Initialize the parameters of bar graph
        /// </summary>
        /// <param name="data">The data dictionary that we read the parameters from</param>
        /// <param name="eventConnectionMgr">The event connection manager for the control's bindings</param>
        public void InitializeParameters(string name, IDataDictionary data, EventConnectionManager eventConnectionMgr)
        {
            // Must run once before any handler fires. The steps are: read parameters, fetch trace
            // objects, hide unused text, connect events, then apply the current scales.
            m_data = data;

            //Read the parameters
            m_deviceSelection  = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // Yscale/Xscale
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + name);
            // The y-scale keys carry the name suffix, so each named instance has its own scale.
            // Code span, measurement type, base code length and code order use shared keys.
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + name);
            m_codeSpanStartCodeNumber = m_data.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber);
            m_codeSpanStopCodeNumber = m_data.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber);
            m_measType = m_data.SafeGet<IEnumParameter>(NameStrings.MeasType);
            m_baseCodeLength = m_data.SafeGet<IIntParameter>(DisplayNameStrings.BaseCodeLength);
            m_codeOrder = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.CodeOrder);


            //Marker
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            // These parameters drive the consolidated-marker highlighting in OnTraceDataUpdate.
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_consolidatedMarker = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.ConsolidatedMarker); 
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            // Watched through DirtyFlag_ValueChanged to show or hide the graph's dirty marker.
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            

            // Initialize the remaining parameters
            this.InitializeResultObjects();
            //Should not display the unused items
            m_codeDomainOvsfBarGraph.SlotNumberText.Visible = false;
            // Slot number and scramble code text are hidden because this control never fills them.
            m_codeDomainOvsfBarGraph.ScrambleCodePri.Visible = false;
            m_codeDomainOvsfBarGraph.ScrambleCodeOfs.Visible = false;

            // Hook up the events
            this.ConnectEventsToMgr(eventConnectionMgr);

            // Initial states
            this.SetupYScale();
            // Applies the current scale values once. Later changes reach the graph only through
            // the handlers connected above.
            this.SetupXScale();
        }



        #endregion

        #region Private IParameters initialization

        private void InitializeResultObjects()
        {
            // Fetches the trace array and symbol-width list that OnTraceDataUpdate reads, plus the
            // composite flag.
            m_traceArray = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceArray);
            m_traceSymbolWidth = m_data.SafeGet<IListParameter>(NameStrings.TraceSymbolWidth);
            //SRES2
            m_sresCodeDomainComposite = m_data.SafeGet<IBooleanParameter>(NameStrings.SresCodeDomainComposite);
        }

        #endregion

        #region Connect events

        /// <summary>
        /// Connect all the events to the event manager
        /// </summary>
        /// <param name="eventConnectionMgr">The event connection manager for the control's bindings</param>
        private void ConnectEventsToMgr(EventConnectionManager eventConnectionMgr)
        {
            // Only y scale, code span and the dirty flag are wired here. OnTraceDataUpdate and
            // OnRefresh are public handlers that are not connected in this class.
            eventConnectionMgr.Add(m_yScaleDiv, new EventHandler(this.YScaleRange_ValueChanged));
            eventConnectionMgr.Add(m_yScaleRef, new EventHandler(this.YScaleRange_ValueChanged));

            eventConnectionMgr.Add(m_codeSpanStartCodeNumber, new EventHandler(this.CodeSpanRange_ValueChanged));
            eventConnectionMgr.Add(m_codeSpanStopCodeNumber, new EventHandler(this.CodeSpanRange_ValueChanged));

            // Dirty Flag
            eventConnectionMgr.Add(m_dirtyFlag, new EventHandler(this.DirtyFlag_ValueChanged));
        }
        #endregion
        #region Windows Form Designer generated code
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
            this.m_codeDomainOvsfBarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Format3Digits;
            this.m_codeDomainOvsfBarGraph.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraph.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Format3Digits;
            this.m_codeDomainOvsfBarGraph.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraph.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.OutLine;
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
            this.m_codeDomainOvsfBarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarNormal;
            this.m_codeDomainOvsfBarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.DrawBar;
            this.m_codeDomainOvsfBarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitAll;
            this.m_codeDomainOvsfBarGraph.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.PointsNone;
            this.m_codeDomainOvsfBarGraph.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeDot;
            this.m_codeDomainOvsfBarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.NoLine;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.NoLine;
            this.m_codeDomainOvsfBarGraph.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymbolsNone;
            this.m_codeDomainOvsfBarGraph.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.OutLine;
            this.m_codeDomainOvsfBarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraph.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraph.GridVisible = true;
            this.m_codeDomainOvsfBarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dashed;
            this.m_codeDomainOvsfBarGraph.GridXMaxDecades = ((double)(10));
            this.m_codeDomainOvsfBarGraph.GridXTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dashed;
            this.m_codeDomainOvsfBarGraph.GridYTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.IsChanged = false;
            this.m_codeDomainOvsfBarGraph.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraph.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraph.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraph.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrShapeNone;
            this.m_codeDomainOvsfBarGraph.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.MkrVisible = false;
            this.m_codeDomainOvsfBarGraph.Name = "m_codeDomainOvsfBarGraph";
            this.m_codeDomainOvsfBarGraph.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.CoordLinear;
            this.m_codeDomainOvsfBarGraph.SclXDataMax = 10000000;
            this.m_codeDomainOvsfBarGraph.SclXDataMin = 1000000;
            this.m_codeDomainOvsfBarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.ScaleLines;
            this.m_codeDomainOvsfBarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.CoordLinear;
            this.m_codeDomainOvsfBarGraph.SclYMax = 0;
            this.m_codeDomainOvsfBarGraph.SclYMin = -120;
            this.m_codeDomainOvsfBarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.ScaleLines;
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
        #endregion
        #region Other members

        /// <summary>
        /// CodeDomainOvsfBarGraph.
        /// </summary>
        public CodeDomainOvsfBarGraph CodeDomainOvsfGraph
        {
            get
            {
                return m_codeDomainOvsfBarGraph;
            }
        }

        /// <summary>
        /// Determine whether the device is base.
        /// </summary>
        private bool IsBase()
        {
            bool retVal = false;
            // Returns true only for a BTS device, so the scale handlers below ignore changes for
            // any other device.
            if (m_deviceSelection.Value == RadioDevice.BTS)
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Convert the trace data to the drawdata to initialize the graph.
        /// </summary>
        /// <param name="traceListValue">The trace list value to be converted</param>
        /// <param name="drawData">The result after conversion</param>
        /// <param name="numOfDivs">Number of divisons</param>
        /// <param name="yDiv">Y division</param>
        /// <param name="yRef">Y reference</param>
        private void TraceToDrawdata(ListValue traceListValue, ref double[] drawData, int numOfDivs, 
                                     double yDiv, double yRef)
        {
            // Turns each trace value into a height above the bottom of the grid: the full span
            // yDiv * numOfDivs minus the clipped distance below yRef. Example: 10 per division, 10
            // divisions and reference 0 give a span of 100. A value of -30 is 30 below the
            // reference and draws at 70 if ClipAsPositive passes 30 through unchanged.
            int codeLen = m_baseCodeLength.Value;
            // A null trace, or one shorter than the base code length, produces a base-length array
            // of -999 markers instead of real heights.
            if ((traceListValue != null) && (traceListValue.Length >= m_baseCodeLength.Value))
            {
                // A valid trace is converted at its full length, which may be longer than the base
                // code length.
                int drawDataLen = traceListValue.Length;
                Cdma2kCommonUtil.AllocateArray(ref drawData, drawDataLen);
                for (int i = 0; i < drawDataLen; i++)
                {
                    // Valid
                    drawData[i] = yDiv * numOfDivs - Cdma2kCommonUtil.ClipAsPositive(
                        yRef - Convert.ToDouble(traceListValue[i]));
                }
            }
            else
            {
                // Invalid values (-999), it isn't displayed in the graph.
                Cdma2kCommonUtil.AllocateArray(ref drawData, codeLen);
                for (int i = 0; i < codeLen; i++)
                {
                    drawData[i] = -999.0;  // Invalid value is set as -999
                }
            }
        }

        private bool IsRelative()
        {
            bool retVal = false;

            // Casts the enum value to MeasResultsType. Only Relative counts as relative, and every
            // other value is treated as absolute.
            if ((MeasResultsType)m_measType.Value == MeasResultsType.Relative)
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }

            return retVal;
        }


        /// <summary>
        /// Makes the reference readout unit match the measurement type: percentage power when
        /// relative, power otherwise.
        /// </summary>
        private void SetupYRefUnit()
        {
            if (IsRelative())
            {
                m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.PercentagePower;
            }
            else
            {
                m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.Power;
            }
        }

        /// <summary>
        /// Set up the y scale of bar graph
        /// </summary>
        private void SetupYScale()
        {
            // Example: 10 per division and reference 0 give yRange 100. The labelled range is then
            // -100 to 0.
            double yRange = NUM_OF_DIVS * m_yScaleDiv.Value;
            double yRef = m_yScaleRef.Value;
            m_codeDomainOvsfBarGraph.SetUpYRange(yRef - yRange, yRef);

            // The internal scale runs from 0 to yRange, matching the heights that TraceToDrawdata
            // produces, while SetUpYRange above carries the real values for labelling.
            m_codeDomainOvsfBarGraph.CScale.YMax = yRange;
            m_codeDomainOvsfBarGraph.CScale.YMin = 0;
            m_codeDomainOvsfBarGraph.CScale.YStyle = YAxisType.ScaleLines;

            // Update the Yref
            m_codeDomainOvsfBarGraph.YRef.Value = yRef;

            //Yref has to be in the same units as the ScaleUnit
            //e.g. Yscale Db - Yref Db
            // or YScale %/dBc - Yref %/dBc
            SetupYRefUnit();


            // Setup the Divisons for the number and locations of Hz line markers
            SetupYDivScale();
        }

        /// <summary>
        /// Set up the x scale of bar graph
        /// </summary>
        private void SetupXScale()
        {
            // Example: span 0 to 31 sets the range 0 to 32 and the edge texts 0 and 31. Bar i sits
            // at x = i because XFirst is 0 and XDelta is 1.
            double xMax = m_codeSpanStopCodeNumber.Value;
            double xMin = m_codeSpanStartCodeNumber.Value;
            double xFirst = 0;
            double xDelta = 1;
            double xLeftTextValue = xMin;
            double xRightTextValue = xMax;

            // The range ends one past the stop code so the last code's bar has a full slot.
            m_codeDomainOvsfBarGraph.SetUpXRange(xMin, xMax + 1);
            m_codeDomainOvsfBarGraph.CScale.XStyle = XAxisType.ScaleLines;
            m_codeDomainOvsfBarGraph.CScale.LimitData = ScaleLimitType.LimitScaleMap;
            m_codeDomainOvsfBarGraph.CScale.XDataMax = xMax;
            m_codeDomainOvsfBarGraph.CScale.XDataMin = xMin;
            m_codeDomainOvsfBarGraph.CData[0].XFirst = xFirst;
            m_codeDomainOvsfBarGraph.CData[0].XDelta = xDelta;
            m_codeDomainOvsfBarGraph.XLeftText.Value = xLeftTextValue;
            m_codeDomainOvsfBarGraph.XRightText.Value = xRightTextValue;
            // Example: 0 and 31 give (int)15.5 = 15, plus one = 16.
            m_codeDomainOvsfBarGraph.XCenterText.Value = (int)((xLeftTextValue + xRightTextValue) / 2) + 1;  // Tweak to be exactly in the middle of the scale
        }

        /// <summary>
        /// Set up the Divisions for the number and locations of Hz line markers
        /// </summary>
        private void SetupYDivScale()
        {
            // Labels the graticule lines from the reference downward. Example: reference 0 and 10
            // per division give 0, -10, -20 and so on.
            double yRef = m_yScaleRef.Value;
            double yDiv = m_yScaleDiv.Value;

            m_codeDomainOvsfBarGraph.Graticule.AnnotUnit = "";
            // One label per division line, which is one more than the number of divisions.
            double[] values = new double[(m_codeDomainOvsfBarGraph.Graticule.YDivision + 1)];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = yRef - (yDiv * i);
            }
            m_codeDomainOvsfBarGraph.Graticule.YAnnotValues = values;
        }

        /// <summary>
        /// Get code domain listValue from trace array.
        /// </summary>
        private ListValue GetCdxListValue()
        {
            ListValue cdListValue;

            // Any type other than CodeDomainPower reads the code-domain error trace.
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                cdListValue = m_traceArray[(int)TraceTypes.TRACE_CODE_DOMAIN_POWER].Value;
            }
            else
            {
                cdListValue = m_traceArray[(int)TraceTypes.TRACE_CODE_DOMAIN_ERROR].Value;
            }

            return cdListValue;
        }

        /// <summary>
        /// Implements the delegate for trace udpate which calls TraceUpdateImpl on 
        /// the UI thread.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            // Everything below runs on the control's thread. A failed guard just returns and
            // leaves the previous picture on the graph.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Covers the window after ReleaseResources, before PrepareResources fetches the
                // symbol-width list again.
                if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null)
                {
                    return;
                }

                bool isSresCodeDomainComposite = m_sresCodeDomainComposite.Value;

                ListValue chanTypeListValue = m_traceArray[(int)TraceTypes.TRACE_CHANNEL_TYPE].Value;
                ListValue symToInfoListValue = m_traceSymbolWidth.Value;
                ListValue cdListValue = GetCdxListValue();

                int baseCodeLength = m_baseCodeLength.Value;
                int codeLevel = (int)Math.Log((double)baseCodeLength, 2);

                // All three traces must hold at least one entry per base code, or the update is
                // dropped.
                if ((chanTypeListValue == null) ||
                    (symToInfoListValue == null) ||
                    (cdListValue == null) ||
                    (chanTypeListValue.Length < baseCodeLength) ||  
                    (symToInfoListValue.Length < baseCodeLength) ||
                    (cdListValue.Length < baseCodeLength))
                {
                    return;
                }

                // The channel-type trace sets the number of bars, so the other traces are indexed
                // up to this length.
                int traceLength = chanTypeListValue.Length;

                // Outside Hadamard order the loop below reads the symbol width of every index, so
                // that list must be at least as long as the channel-type trace.
                if (traceLength < baseCodeLength ||
                    ((CodeOrderType)m_codeOrder.Value != CodeOrderType.Hadamard && symToInfoListValue.Length < traceLength))
                {
                    return;
                }

                //fill up the bar array
                Cdma2kCommonUtil.AllocateArray(ref m_bars, traceLength);
                for (int i = 0; i < traceLength; i++)
                {
                    // In Hadamard order every bar is computed with a symbol width of 1. Otherwise
                    // each bar uses its own symbol width from the trace.
                    if ((CodeOrderType)m_codeOrder.Value == CodeOrderType.Hadamard)
                    {
                        m_bars[i] = Cdma2kCommonUtil.CalcBarValue(baseCodeLength, 1);
                    }
                    else
                    {
                        m_bars[i] = Cdma2kCommonUtil.CalcBarValue(baseCodeLength, Convert.ToInt32(symToInfoListValue[i]));
                    }
                }
                // Bar widths are computed relative to the base code length, which is passed as
                // BarBase.
                m_codeDomainOvsfBarGraph.CData.Bars = m_bars;
                m_codeDomainOvsfBarGraph.CData.BarBase = (short)baseCodeLength; 

                //fill up the barToColors array
                Cdma2kCommonUtil.AllocateArray(ref m_barToColors, traceLength);
                for (int i = 0; i < traceLength; i++)
                {
                    // Each code's bar colour index starts as the channel-type value reported for
                    // that code.
                    m_barToColors[i] = Convert.ToInt32(chanTypeListValue[i]);
                }

                // Highlighting needs all of these: the graph's selected marker equals the selected
                // marker parameter, that marker is on, the order is Hadamard and consolidated
                // markers are enabled.
                if (m_codeDomainOvsfBarGraph.Markers.SelectedMarkerNum == m_selectedMarker.Value &&
                    m_markerStateArray[m_selectedMarker.Value - 1].Value == true &&
                    (CodeOrderType)m_codeOrder.Value == CodeOrderType.Hadamard &&
                    m_consolidatedMarker.Value == true)
                {
                    MarkerTrace markTrace = (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
                    // The marker must also be on the trace this graph shows, matched through the
                    // graph's Name.
                    if ((m_codeDomainOvsfBarGraph.Name == NameStrings.GraphCodeDomainPower && markTrace == MarkerTrace.TraceCDPwr) ||
                       (m_codeDomainOvsfBarGraph.Name == NameStrings.GraphCodeDomainError && markTrace == MarkerTrace.TraceCDError)
                       )
                    {
                        // Truncates the marker's x position to a code index and only accepts an
                        // index inside the base code length.
                        int xPos = (int)m_markerAbsXArray[m_selectedMarker.Value - 1].Value;
                        if (xPos >= 0 && xPos < m_baseCodeLength.Value)
                        {
                            int symToInfo = Convert.ToInt32(symToInfoListValue[xPos]);
                            // A symbol width above 1 means the channel spans several base codes. A
                            // width of 1 leaves the colours unchanged.
                            if (symToInfo > 1)
                            {
                                ListValue codeNumListValue = m_traceArray[(int)TraceTypes.TRACE_CODE_NUM].Value;
                                int codeNum = Convert.ToInt32(codeNumListValue[xPos]);
                                int codeLevelForCodeNum = CalculateUtil.GetCodeLevel(codeNum);
                                // The marked code gets colour index 2 and its sibling codes get 3,
                                // replacing their channel-type indices.
                                m_barToColors[xPos] = 2;
                                for (int i = 1; i < symToInfo; i++)
                                {
                                    // In Hadamard order the sibling codes of a wider channel are
                                    // spread out. They sit base length / symToInfo apart, and the
                                    // index wraps at the base length. Example: base 32, xPos 4,
                                    // step 8, symToInfo 4 gives 12, 20 and 28.
                                    int idx = (xPos + i * (m_baseCodeLength.Value / symToInfo)) % m_baseCodeLength.Value;
                                    m_barToColors[idx] = 3;
                                }
                            }
                        }
                    }
                }

                // Assigned only after the marker overrides so the highlight is included.
                m_codeDomainOvsfBarGraph.CData.BarToColors = m_barToColors;

                //fill up the drawdata array
                TraceToDrawdata(cdListValue, ref m_drawData, NUM_OF_DIVS,
                                m_yScaleDiv.Value, m_yScaleRef.Value);

                // Loads the heights as the single data set. The data length follows whatever
                // TraceToDrawdata allocated, either the full trace or the base length.
                m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);

                //now you are done
                SetupYRefUnit();

            });
        }

        /// <summary>
        /// Refresh all results.
        /// </summary>
        private void RefreshAll()
        {
            // Redraws the scale before the trace so the trace uses the current axes.
            m_codeDomainOvsfBarGraph.Refresh(RefreshType.Scale);
            m_codeDomainOvsfBarGraph.Refresh(RefreshType.TraceNormal);

            // Subscribers are notified only after both redraws have been requested.
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Called every time the display refreshes.
        /// </summary>
        /// <param name="sender">not used (null)</param>
        /// <param name="e">not used (null)</param>
        public void OnRefresh(object sender, EventArgs e)
        {
            // Only RefreshEventArgs with refresh type "TraceResults" cause a redraw. Other
            // arguments and types are ignored.
            RefreshEventArgs rea = e as RefreshEventArgs;
            if (rea != null)
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    switch (rea.RefreshType)
                    {
                        //This is the trace data refresh
                        case "TraceResults":
                            RefreshAll();
                            break;

                        default:
                            break;
                    }

                    return;
                }
                );
            }
        }

        /// <summary>
        /// Called when the y scale event changes.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            // Y values are baked into the draw data through yDiv and yRef, so a scale change
            // rebuilds the data as well as the axes before redrawing.
            if (this.IsBase())
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    this.SetupYScale();
                    ListValue cdListValue = GetCdxListValue();
                    TraceToDrawdata(cdListValue, ref m_drawData, NUM_OF_DIVS, 
                                                  m_yScaleDiv.Value, m_yScaleRef.Value);
                    m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);

                    this.RefreshAll();
                    return;
                }
                );
            }
        }
        #endregion

        /// <summary>
        /// Called when the x scale event changes.
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        public void CodeSpanRange_ValueChanged(object sender, EventArgs e)
        {
            // The x range depends only on the span parameters, so the axis is rebuilt and redrawn
            // without recomputing bar data.
            if (this.IsBase())
            {
                ControlsHelper.SafeBeginInvoke(this, delegate
                {
                    this.SetupXScale();
                    this.RefreshAll();
                    return;
                }
                );
            }
        }
        /// <summary>
        /// Called when the Dirty Flag event changes.
        /// </summary>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            // Invalidates without children so the graph repaints the dirty marker.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_codeDomainOvsfBarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_codeDomainOvsfBarGraph.Invalidate(false);
                return;
            });
        }


        #region Prepare/Release Resources

        public void PrepareResources()
        {
            // Fetches the symbol-width list again after ReleaseResources cleared it, so trace
            // updates can resume.
            m_traceSymbolWidth = m_data.SafeGet<IListParameter>(NameStrings.TraceSymbolWidth);
         }

        public void ReleaseResources()
        {
            // Dropping the scratch arrays forces AllocateArray to create new ones on the next
            // update. The graph's traces release their own resources.
            m_bars = null;
            m_barToColors = null;
            m_drawData = null;
            m_traceSymbolWidth = null;
            this.m_codeDomainOvsfBarGraph.Traces.ReleaseResources();
        }

        #endregion
    }
}
