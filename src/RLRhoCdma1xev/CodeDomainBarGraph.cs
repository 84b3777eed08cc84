/*
 * Hosts a code-domain OVSF bar graph and fills it from a measurement data dictionary: per-code
 * powers become bar heights, per-code symbol widths become bar widths, and per-code active states
 * become bar colors. The constructor builds the graph, and InitializeParameters must then fetch
 * the named parameters, because every scale, update and handler method dereferences those fields.
 * OnResultsUpdated is the full update path: it builds the bar, color and height arrays, highlights
 * a multi-code channel under the selected marker, reapplies both axes and hands everything to the
 * graph. The reusable arrays m_bars, m_barToColors and m_drawData are kept between updates and
 * cleared by ReleaseResources.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// A composite control that display the RLRho CodeDomainPower Bar graph
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // prevents Designer from being used with this control
    public partial class CodeDomainBarGraph : ResultControl
    {
        /// <summary>
        /// Trace draw colors, alternate colors and draw order are handed to the graph's CDraw once,
        /// in InitializeGraph.
        /// </summary>
        private readonly Color[] m_drawColors = new[] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };

        private readonly Color[] m_altColors = new[] { Color.Red, Color.Violet };

        private readonly int[] m_drawOrder = new[] { 1, 0 };

        /// <summary>
        /// Bar palette passed to CDraw.SetBarColors; the integers stored in m_barToColors choose
        /// among these colors per bar.
        /// </summary>
        private readonly Color[] m_barColors = new[] { Color.Yellow, Color.Red, Color.Blue, Color.LightBlue };

        private readonly GraphDrawType[] m_graphType = new[] { GraphDrawType.BarGraph };

        /// <summary>
        /// Serves both as the code-level argument to CalcBarValue and as CData.BarBase, so bar
        /// values and their base stay consistent.
        /// </summary>
        private const int MAX_CODE_LEVEL_DOWNLINK = 5;

        /// <summary>
        /// Vertical divisions on screen; the full vertical span is NUM_OF_DIVS times the Y scale
        /// per division, e.g. 10 x 10 dB = 100 dB.
        /// </summary>
        private const int NUM_OF_DIVS = 10;
        
        /// <summary>
        /// Base code length is 16 for subtype 0 and 32 for subtypes 1 and 2; it bounds a valid
        /// marker position and wraps highlighted bar indices.
        /// </summary>
        private const int SUBTYPE01_BASE_CODE_LENGTH_UPLINK = 16;

        private const int SUBTYPE23_BASE_CODE_LENGTH_UPLINK = 32;

        /// <summary>
        /// Drives the DirtyMarker overlay; it is subscribed in InitializeEvents and read directly
        /// in Activate.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;

        /// <summary>
        /// CodeSpanRange_ValueChanged acts only when this is BTS.
        /// </summary>
        protected IEnumParameter<RadioDevice> m_deviceSelection;
        private IDoubleParameter m_yScaleDiv;
        private IDoubleParameter m_yScaleRef;
        private IEnumParameter m_yScaleRefPos;

        private IIntParameter m_xScaleDiv;
        private IIntParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;

        /// <summary>
        /// Walsh-code order gives every bar a single width; any other order uses each code's symbol
        /// width. It also picks the axis label text.
        /// </summary>
        private IEnumParameter m_CodeOrder;
        private IEnumParameter m_SubType;

        // For marker calculations and text
        private IIntParameter m_selectedMarker;
        private IBooleanParameterArray m_markerStateArray;
        private IOnOffParameter m_consolidatedMarker;
        private IDoubleParameterArray m_markerAbsXArray;
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Bar values per code, reused between updates and handed to CData.Bars.
        /// </summary>
        private short[] m_bars;
        /// <summary>
        /// Color index per code, seeded from the active-state list and overridden for marker
        /// highlighting.
        /// </summary>
        private int[] m_barToColors;
        /// <summary>
        /// Bar heights in display units (0 to NUM_OF_DIVS times Y per division), not in dB.
        /// </summary>
        private double[] m_drawData;
        /// <summary>
        /// Per-code symbol widths; cleared by ReleaseResources and fetched again by
        /// PrepareResources or on the next update.
        /// </summary>
        private IListParameter m_traceSymbolWidth;

        private IDataDictionary _data;

        /// <summary>
        /// Create a CodeDomainBarGraph graph     
        /// </summary>       
        /// <param name="data">measurement data dictionary</param>
        public CodeDomainBarGraph(IDataDictionary data) : base(data)
        {
            _data = data;
            InitializeComponent();

            // Set after InitializeComponent, because the graph object only exists once the
            // designer code has run.
            m_codeDomainOvsfBarGraph.Graticule.XDivision = 1; // for CDP    

            m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
            
            // Trace count, colors and graph type are applied only after the designer properties,
            // so they take precedence.
            InitializeGraph();
        }

        /// <summary>
        /// The code domain OVSF bar graph hosted by this control.
        /// </summary>
        public CodeDomainOvsfBarGraph CodeDomainOvsfGraph
        {
            get { return m_codeDomainOvsfBarGraph; }
        }

        /// <summary>
        /// Complete initialization for the graph.
        /// </summary>
        public void InitializeGraph()
        {
            // A single trace carries the code powers; its XFirst of 0 and XDelta of 1, set in
            // SetupXScale, place point i at code index i.
            m_codeDomainOvsfBarGraph.CData.Count = 1;
            m_codeDomainOvsfBarGraph.CData[0].IsXScaled = false;
            m_codeDomainOvsfBarGraph.CDraw.SetColor(m_drawColors);
            m_codeDomainOvsfBarGraph.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraph.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraph.CDraw.SetGraphType(m_graphType);

            m_codeDomainOvsfBarGraph.CDraw.BarType = BarDrawType.BarWidth;

            m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors);

            // Graph specific initialization - Set the Iq Phase Methodology to Accumulate
            m_codeDomainOvsfBarGraph.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.Accumulate);
        }

        /// <summary> 
        /// Initialize the parameters for data update.  
        /// </summary>  
        public void InitializeParameters(string name)
        {
            //get Parameter
            m_deviceSelection = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            // Parameters are looked up by name in the data dictionary. Setup, update and event
            // code all read these fields, so this call must come before them.
            m_yScaleDiv = _data.SafeGet<IDoubleParameter>("YScaleDivCDP");
            m_yScaleRef = _data.SafeGet<IDoubleParameter>("YScaleRefCDP");
            m_yScaleRefPos = _data.SafeGet<IEnumParameter>("YScaleRefPosCDP");
            m_xScaleDiv = _data.SafeGet<IIntParameter>("XScaleDivCDP");
            m_xScaleRef = _data.SafeGet<IIntParameter>("XScaleRefCDP");
            m_xScaleRefPos = _data.SafeGet<IEnumParameter>("XScaleRefPosCDP");
            m_CodeOrder = _data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");
            m_SubType = _data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");

            m_selectedMarker = _data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerStateArray = _data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_consolidatedMarker = _data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp Consolidated Marker");
            m_markerAbsXArray = _data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerTraceArray = _data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_dirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");

            m_traceSymbolWidth = _data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_WIDTH");

            // Both axes are applied here so they match the current parameters before any results
            // arrive.
            SetupYScale();
            SetupXScale();
        }
        
        /// <summary> 
        /// Initialize the event connections 
        /// </summary> 
        protected override void InitializeEvents()
        {
            //Get measurement events here
            base.InitializeEvents();
            // m_dirtyFlag comes from InitializeParameters, so that call must precede event
            // initialization.
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
        }

        /// <summary> 
        /// Un-Register the event handlers 
        /// </summary> 
        protected override void UnInitializeEvents()
        {
            // Remove all events here
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_dirtyFlag);
        }

        protected override void Activate()
        {
            base.Activate();
            // Calling the handler directly syncs the dirty overlay with the flag's current value,
            // which a change event alone would not do.
            DirtyFlag_ValueChanged(null, EventArgs.Empty);
        }


        private bool IsBase()
        {
            // Only the BTS device counts as base; every other device returns false.
            if (this.m_deviceSelection.Value == RadioDevice.BTS)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Populates the specified Value array (ListValue) from a Trace.
        /// </summary>
        /// <param name="traceListValue"> Specifies the source ListParameter.</param>
        /// <param name="drawData">Target array</param>
        /// <param name="numOfDivs">Number of vectical divisions</param>
        /// <param name="yDiv">Result Y Division</param>
        /// <param name="yRef">Result Y Reference Value</param>
        private void TraceToDrawdata(
            IListParameter traceListValue,
            ref double[] drawData,
            int numOfDivs,
            double yDiv,
            double yRef)
        {
            // Each power is converted through GetYValue. When the list is empty, the array is
            // sized to zero; when its first value is NaN, the whole trace is treated as absent and
            // every point becomes negative infinity.
            int arrayLength = traceListValue.Value.Length;
            WcdmaCommonUtil.AllocateArray(ref drawData, arrayLength);
            if (arrayLength == 0 || Double.IsNaN(traceListValue.Value[0]))
            {
                for (int i = 0; i < arrayLength; i++)
                {
                    drawData[i] = Double.NegativeInfinity;
                }
            }
            else
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, arrayLength);
                for (int i = 0; i < arrayLength; i++)
                {
                    drawData[i] = GetYValue(yDiv, yRef, numOfDivs, traceListValue.Value[i]);
                }
            }
        }

        /// <summary>
        /// Turns a dB value into a height above the bottom of the 0..span CScale range, where span
        /// = yDiv * numOfDivs. For a Top reference of 0 dB, 10 dB per division and a value of -30
        /// dB, the height is 100 - 30 = 70. Center and Bottom first move the reference up to the
        /// screen-top value, so Center -50 and Bottom -100 with the same value both also give 70.
        /// </summary>
        private double GetYValue(double yDiv, double yRef, int numOfDivs, double yValue)
        {
            double newY = 0;
            switch ((YRefPosition)this.m_yScaleRefPos.Value)
            {
                case YRefPosition.Top:
                // Any unrecognized position value is handled like Top.
                default:
                    {
                        newY = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - yValue);
                        break;
                    }
                case YRefPosition.Center:
                    {
                        newY = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs / 2.0 - yValue);
                        break;
                    }
                case YRefPosition.Bottom:
                    {
                        newY = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs - yValue);
                        break;
                    }
            }
            return newY;
        }

        private void SetupYRefUnit()
        {
            this.m_codeDomainOvsfBarGraph.YRef.Unit = "dB";
            return;
        }

        private void SetupYScale()
        {
            // These starting values are overwritten by each named case; they are used only when
            // the position matches none of them.
            double yMax = NUM_OF_DIVS * m_yScaleDiv.Value;
            double yMin = m_yScaleRef.Value;
            switch ((YRefPosition)this.m_yScaleRefPos.Value)
            {
                case YRefPosition.Top:
                    {
                        yMax = this.m_yScaleRef.Value;
                        yMin = yMax - NUM_OF_DIVS * this.m_yScaleDiv.Value;
                        break;
                    }
                case YRefPosition.Center:
                    {
                        yMax = this.m_yScaleRef.Value + NUM_OF_DIVS * this.m_yScaleDiv.Value / 2.0;
                        yMin = yMax - NUM_OF_DIVS * this.m_yScaleDiv.Value;
                        break;
                    }
                case YRefPosition.Bottom:
                    {
                        yMax = this.m_yScaleRef.Value + NUM_OF_DIVS * this.m_yScaleDiv.Value;
                        yMin = yMax - NUM_OF_DIVS * this.m_yScaleDiv.Value;
                        break;
                    }
            }
            // The graph receives the true dB range for labeling, while CScale runs from 0 to the
            // span, matching the heights from GetYValue. Example: Top, reference 0, 10 dB per
            // division gives a range of -100..0 and a CScale of 0..100.
            this.m_codeDomainOvsfBarGraph.SetUpYRange(yMin, yMax);
            this.m_codeDomainOvsfBarGraph.CScale.YMax = NUM_OF_DIVS * this.m_yScaleDiv.Value;
            this.m_codeDomainOvsfBarGraph.CScale.YMin = 0;
            this.m_codeDomainOvsfBarGraph.CScale.YStyle = YAxisType.Scaled;
            this.m_codeDomainOvsfBarGraph.YRef.Value = this.m_yScaleRef.Value;
            SetupYRefUnit();
            SetupYDivScale();
        }

        private void SetupXScale()
        {
            // l is the first code shown and u the last, inclusive. Center uses integer division,
            // so Center, reference 16, span 32 gives l = 0 and u = 31.
            int l;
            int u;
            double firstX = 0;
            double deltaX = 1;
            switch ((XRefPosition)this.m_xScaleRefPos.Value)
            {
                case XRefPosition.Left:
                    {
                        l = this.m_xScaleRef.Value;
                        break;
                    }
                case XRefPosition.Center:
                    {
                        l = this.m_xScaleRef.Value - this.m_xScaleDiv.Value / 2;
                        break;
                    }
                case XRefPosition.Right:
                    {
                        l = this.m_xScaleRef.Value - this.m_xScaleDiv.Value;
                        break;
                    }
                default:
                    {
                        l = this.m_xScaleRef.Value;
                        break;
                    }
            }
            u = l + m_xScaleDiv.Value - 1;

            double displayRangeMin = l;
            double displayRangeMax = u;

            // The upper bound is passed as u + 1, so the last code's bar gets a full unit of
            // width; the example gives 0..32.
            m_codeDomainOvsfBarGraph.SetUpXRange((double)l, (double)(u + 1));

            this.m_codeDomainOvsfBarGraph.CScale.XStyle = XAxisType.Scaled;
            this.m_codeDomainOvsfBarGraph.CScale.LimitData = ScaleLimitType.Exceed; //EXCEED = 2
            this.m_codeDomainOvsfBarGraph.CScale.XDataMax = u;
            this.m_codeDomainOvsfBarGraph.CScale.XDataMin = (double)l;
            // Index-to-x mapping: x = 0 + 1 * i, so each point sits on its code number.
            this.m_codeDomainOvsfBarGraph.CData[0].XFirst = firstX;
            this.m_codeDomainOvsfBarGraph.CData[0].XDelta = deltaX;

            this.m_codeDomainOvsfBarGraph.XLeftText.Value = displayRangeMin;
            this.m_codeDomainOvsfBarGraph.XRightText.Value = displayRangeMax;
            // The center label is truncated to an integer; 0..31 shows 15.
            this.m_codeDomainOvsfBarGraph.XCenterText.Value = (int)((displayRangeMin + displayRangeMax) / 2.0);
        }

        /// <summary>
        /// Setup the Y axis.
        /// Assigned at: y = k0 + ki*i, i=0,1,2,...
        /// </summary>
        private void SetupYDivScale()
        {
            // k0 is the value at the top gridline, the same as yMax in SetupYScale. Labels then
            // fall by ydiv per line, so Center, reference -50, 10 dB per division labels 0, -10,
            // ..., -100.
            double yref = this.m_yScaleRef.Value;
            double ydiv = this.m_yScaleDiv.Value;
            double k0 = yref; //  Y reference

            switch ((YRefPosition)m_yScaleRefPos.Value)
            {
                case YRefPosition.Top:
                    k0 = yref;
                    break;
                case YRefPosition.Center:
                    k0 = yref + ((double)NUM_OF_DIVS * ydiv / 2.0);
                    break;
                case YRefPosition.Bottom:
                    k0 = yref + ((double)NUM_OF_DIVS * ydiv);
                    break;
            }

            m_codeDomainOvsfBarGraph.Graticule.AnnotUnit = "";
            // One label per gridline, both edges included, hence YDivision + 1 entries.
            double[] annotValues = new double[m_codeDomainOvsfBarGraph.Graticule.YDivision + 1];  
            for (int i = 0; i < annotValues.Length; i++)
            {
                annotValues[i] = k0 - ydiv * i;
            }
            m_codeDomainOvsfBarGraph.Graticule.YAnnotValues = annotValues;
        }

        private IListParameter GetCdxListValue()
        {
            // Fetched on every call, so the latest code powers are read rather than a cached list.
            IListParameter listValue = _data.SafeGet<IListParameter>("RLRHO_CODE_POWERS");
            return listValue;
        }

        private int GetBaseCodeLength()
        {
            int codeLength = 0;
            // Subtype 0 and any value not listed fall to 16; subtypes 1 and 2 give 32.
            switch ((int)this.m_SubType.Value)
            {
                case 0: // 1xEVDO Subtype-0 (Wolsh, BPSK)
                default:
                    {
                        codeLength = SUBTYPE01_BASE_CODE_LENGTH_UPLINK;
                        break;
                    }
                case 1: // 1xEVDO Subtype-1 (Wolsh, BPSK)
                    {
                        codeLength = SUBTYPE23_BASE_CODE_LENGTH_UPLINK;
                        break;
                    }
                case 2: // 1xRevA Subtype-2 (Walsh, QPSK)
                    {
                        codeLength = SUBTYPE23_BASE_CODE_LENGTH_UPLINK;
                        break;
                    }
            }
            return codeLength;
        }

        /// <summary>
        /// Handles post processing for all Results.
        /// Set up graph properties to view the information in resultData.
        /// BroadcastDataReady is called here.
        /// </summary>
        public void OnResultsUpdated()
        {
            // Fetched again when the list was released or holds no value, e.g. after
            // ReleaseResources.
            if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null)
            {
                m_traceSymbolWidth = _data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_WIDTH");
            }
            IListParameter activeStateListValue = _data.SafeGet<IListParameter>("RLRHO_CODE_ACTIVE_STATES");
            IListParameter traceListValue = this.m_traceSymbolWidth;
            IListParameter traceListValue1 = GetCdxListValue();
            // If any of the three lists is missing, nothing changes and the previous display
            // stays.
            if (activeStateListValue.Value == null || traceListValue.Value == null || traceListValue1.Value == null)
            {
                return;
            }

            int arrayLength = activeStateListValue.Value.Length;

            // Without active-state data, only the power heights are redrawn; bars, colors, scales
            // and the final resize are skipped by the early return.
            if (arrayLength == 0 || Double.IsNaN(activeStateListValue.Value[0]))
            {
                TraceToDrawdata(
                    traceListValue1,
                    ref this.m_drawData,
                    NUM_OF_DIVS,
                    this.m_yScaleDiv.Value,
                    this.m_yScaleRef.Value);
                m_codeDomainOvsfBarGraph.CData[0].DataSet(this.m_drawData, false, false, this.m_drawData.Length, 0);
                RefreshAll();
                return;
            }
            else
            {
                // Otherwise, fill them in.
                WcdmaCommonUtil.AllocateArray(ref this.m_bars, arrayLength);
                WcdmaCommonUtil.AllocateArray(ref this.m_barToColors, arrayLength);
                double wCode = 1.0;
                double colornum = 1.0;
                // The symbol-width list is indexed by the active-state count, so it must hold at
                // least that many entries.
                for (int i = 0; i < arrayLength; i++)
                {
                    wCode = (double)traceListValue.Value[i];
                    colornum = (double)activeStateListValue.Value[i];
                    if ((Enum_RhoCdma1xev_Disp_CodeOrder)this.m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.Wcode)
                    {
                        // In Walsh order every bar gets width argument 1; otherwise the code's
                        // symbol width is passed.
                        this.m_bars[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_DOWNLINK, 1);
                    }
                    else
                    {
                        this.m_bars[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_DOWNLINK, (int)wCode);
                    }
                    this.m_barToColors[i] = (int)colornum;
                }

                // Highlighting needs all of these: the graph's selected marker matches the
                // parameter, that marker is on, Walsh order is active, and the consolidated marker
                // is off.
                if (m_codeDomainOvsfBarGraph.Markers.SelectedMarkerNum == m_selectedMarker.Value
                    && m_markerStateArray[m_selectedMarker.Value - 1].Value
                    && ((Enum_RhoCdma1xev_Disp_CodeOrder)this.m_CodeOrder.Value) == Enum_RhoCdma1xev_Disp_CodeOrder.Wcode
                    && m_consolidatedMarker.Value == OnOffValue.Off)
                {
                    MarkerTrace selectedMarkerTrace = (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
                    if (m_codeDomainOvsfBarGraph.Name == NameStringMarker.GraphCodeDomainPower
                        && selectedMarkerTrace == MarkerTrace.CodeDomainPowerAbsPwr)
                    {
                        // The marker's absolute X is taken as a code index and must fall within
                        // 0..base code length - 1 before it indexes the width list.
                        int ovsfLocation = (int)m_markerAbsXArray[m_selectedMarker.Value - 1].Value;
                        if (ovsfLocation >= 0 && ovsfLocation < GetBaseCodeLength())
                        {
                            int markeredCodeChNum = Convert.ToInt32(traceListValue.Value[ovsfLocation]);
                            if (markeredCodeChNum > 1) //markers are only on the first bar of multicode displays
                            {
                                //display the channel on space with black
                                IListParameter symbolRateListValue = _data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_RATE");
                                // Symbol rate gives a code level, and 2^level is the spacing
                                // between the channel's bars. A rate of 153600 doubles 3 times to
                                // reach 1228800, so the spacing is 8.
                                int markeredChSymbolRate = Convert.ToInt32(symbolRateListValue.Value[ovsfLocation]);
                                int markeredChCodeLevel = SymbolRateToCodeLevel(markeredChSymbolRate);
                                int referenceBarLocation = (int)Math.Pow(2, markeredChCodeLevel);

                                //fill in first bar with marker color
                                this.m_barToColors[ovsfLocation] = 2; // red marker color
                                for (int barNum = 1; barNum < markeredCodeChNum; barNum++)
                                {
                                    // Modulo keeps indices inside the base code length. Example:
                                    // length 16, marker at 2, spacing 8 and two codes marks bar
                                    // 10.
                                    int fillBarIndex = (ovsfLocation + (barNum * referenceBarLocation)) % GetBaseCodeLength();
                                    this.m_barToColors[fillBarIndex] = 3; // black bar color
                                }
                            }
                        }
                    }
                }
                // Heights are built after colors, and both scales are reapplied, so parameter
                // changes made since the last result take effect now.
                TraceToDrawdata(
                    traceListValue1,
                    ref this.m_drawData,
                    NUM_OF_DIVS,
                    this.m_yScaleDiv.Value,
                    this.m_yScaleRef.Value);
                SetupYScale();
                SetupXScale();
                // Bars, their base and colors are set before DataSet and Refresh, so the redraw
                // uses this update's arrays.
                this.m_codeDomainOvsfBarGraph.CData.Bars = m_bars;
                this.m_codeDomainOvsfBarGraph.CData.BarBase = MAX_CODE_LEVEL_DOWNLINK;
                this.m_codeDomainOvsfBarGraph.CData.BarToColors = this.m_barToColors;
                this.m_codeDomainOvsfBarGraph.CData[0].DataSet(this.m_drawData, false, false, this.m_drawData.Length, 0);
                this.m_codeDomainOvsfBarGraph.Refresh(RefreshType.Normal);
                // Slot and offset text are hidden; the primary label shows the code-order name
                // instead of a formatted number.
                m_codeDomainOvsfBarGraph.SlotNumberText.Visible = false;
                m_codeDomainOvsfBarGraph.ScrambleCodeOfs.Visible = false;
                m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
                if ((Enum_RhoCdma1xev_Disp_CodeOrder)this.m_CodeOrder.Value == Enum_RhoCdma1xev_Disp_CodeOrder.OVCode)
                {
                    m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Ovfs Code";
                }
                else
                {
                    m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Walsh Code";
                }
            }
            // The graph is resized to half the control's height, only on this full path.
            this.m_codeDomainOvsfBarGraph.Size = new System.Drawing.Size(Width, Height / 2);
            this.m_codeDomainOvsfBarGraph.Invalidate();
        }

        /// <summary>
        /// Increases code level and double the symbol rate until max possible value is reached
        /// returns code level as an integer
        /// </summary>
        public int SymbolRateToCodeLevel(int symbolRate)
        {
            // Counts doublings until the rate reaches 1228800. Example: 76800 needs 4 doublings,
            // so level 4. Rates at or above the maximum return 0, rates that are not a
            // power-of-two fraction round up (1000000 gives 1), and rates below 1 return
            // int.MinValue.
            int maxSymbolRate = 1228800;    //max possible symbol rate
            if (symbolRate < 1)
            {
                return int.MinValue;
            }

            int codeLevel = 0;
            while (symbolRate < maxSymbolRate)
            {
                //doubles symbol rate after each repeat of the while statement
                symbolRate *= 2;
                codeLevel++;
            }

            return codeLevel;
        }

        /// <summary>
        /// Force to refresh all
        /// </summary>
        private void RefreshAll()
        {
            // Refreshes range, then content, then raises TraceRefreshed.
            this.m_codeDomainOvsfBarGraph.Refresh(RefreshType.Range);
            this.m_codeDomainOvsfBarGraph.Refresh(RefreshType.Normal);
            if (TraceRefreshed != null)
                TraceRefreshed.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised only through RefreshAll, so the full update in OnResultsUpdated, which calls
        /// Refresh directly, does not raise it.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Invalidate the CodeDomainPower trace
        /// </summary>
        public void OnRefresh()
        {
            RefreshAll();
        }

        #region Parameter Event Handlers
        /// <summary>
        /// Update the Y range for CodeDomainPower
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            // Work is posted through SafeBeginInvoke, like the other handlers, rather than done
            // inside the caller.
            this.SafeBeginInvoke(() =>
            {
                this.SetupYScale();
                IListParameter cdxListValue = GetCdxListValue();
                // With no powers, only the Y axis changes and no redraw happens.
                if (cdxListValue.Value == null || cdxListValue.Value.Length == 0)
                {
                    return;
                }
                TraceToDrawdata(
                    cdxListValue,
                    ref this.m_drawData,
                    NUM_OF_DIVS,
                    this.m_yScaleDiv.Value,
                    this.m_yScaleRef.Value);
                m_codeDomainOvsfBarGraph.CData[0].DataSet(this.m_drawData, false, false, this.m_drawData.Length, 0);
                // Bars and colors keep whatever the last full update set.
                RefreshAll(); //NOTE: no bar update
            });
        }

        /// <summary>
        /// Update the X range for CodeDomainPower
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CodeSpanRange_ValueChanged(object sender, EventArgs e)
        {
            // For other devices the X axis is left unchanged here; it is still reapplied on the
            // next OnResultsUpdated.
            if (!this.IsBase())
            {
                return;
            }

            this.SafeBeginInvoke(() =>
            {
                this.SetupXScale();
                RefreshAll();// NOTE: no bar update
                return;
            });
        }
        #endregion

        /// <summary>
        /// Called when the dirty flag changes.
        /// The goal is to display Noise in the graph viewing area. We
        /// set the "Dirty Zone" which is to be displayed in the text
        /// which resembles "Noise".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // The overlay shows while the dirty flag is true, and Invalidate repaints it right
                // away.
                m_codeDomainOvsfBarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                this.m_codeDomainOvsfBarGraph.Invalidate();
                return;
            });
        }

        #region IPresentationResource Members
        /// <summary>
        /// Called by a measurement before its acquisition thread starts applying resources.
        /// </summary>
        public void PrepareResources()
        {
            // Restores the list that ReleaseResources clears.
            m_traceSymbolWidth = _data.SafeGet<IListParameter>("RLRHO_CODE_SYMBOL_WIDTH");
        }

        /// <summary>
        /// Called by a measurement after its acquisition thread stops releasing resources.
        /// </summary>
        public void ReleaseResources()
        {
            // Dropped here and rebuilt on the next update.
            m_bars = null;
            m_barToColors = null;
            m_drawData = null;
            m_traceSymbolWidth = null;
            m_codeDomainOvsfBarGraph.Traces.ReleaseResources();
        }
        #endregion
    }
}
