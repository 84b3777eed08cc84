/*
 * A WinForms result control that draws WCDMA code domain power or code domain error as a bar graph
 * over the downlink code numbers. InitializeParameters binds the control to named parameters in a
 * shared data dictionary, subscribes handlers for scale, code span, dirty marker and theme
 * changes, and sets the first axes, so it must run before any handler or update fires.
 * OnTraceDataUpdate turns the symbol width, color and power or error arrays into bar heights, bar
 * colors and scaled draw data, and OnRefresh with "TraceResults" repaints and raises
 * TraceRefreshed. Every handler queues its work through ControlsHelper.SafeBeginInvoke, and the
 * draw buffers are reused between updates until ReleaseResources drops them.
 */
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.GpsaEngine;
    using Agilent.SA.GtCommon;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.DemodMeasUtil;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    [System.ComponentModel.DesignerCategory("")]
    public partial class CodeDomainBarGraph : ResultControl
    {
        /// <summary>
        /// Copied into CDraw.Color slots 0 to 3 by InitializeGraph, so the graph's color table must
        /// have at least four entries.
        /// </summary>
        private Color[] m_drawColors = new[] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };

        /// <summary>
        /// Handed to CDraw.SetAltColors when the graph is initialized.
        /// </summary>
        private Color[] m_altColors = new[] { Color.Red, Color.Violet };

        /// <summary>
        /// Handed to CDraw.Order when the graph is initialized.
        /// </summary>
        private int[] m_drawOrder = new[] { 1, 0 };

        /// <summary>
        /// Default bar colors, set at InitializeGraph and again when the theme becomes Classic or
        /// Measurement2011.
        /// </summary>
        private Color[] m_barColors = new[] { Color.Yellow, Color.Red };

        /// <summary>
        /// Bar colors for the Monochrome theme.
        /// </summary>
        private Color[] m_barColors3DM = new[] { Color.FromArgb(0xF8, 0xF8, 0xF8), Color.FromArgb(0x83, 0x83, 0x83) };

        /// <summary>
        /// Bar colors for the Measurement2020 and Measurement2000 themes.
        /// </summary>
        private Color[] m_barColorsFlat = new[] { Color.FromArgb(0xFF, 0xA2, 0x00), Color.Red };

        /// <summary>
        /// Bar colors for the MonochromeFlat theme.
        /// </summary>
        private Color[] m_barColorsFlatM = new[] { Color.White, Color.Gray };

        /// <summary>
        /// Single entry, so the graph is set to draw bars only.
        /// </summary>
        private GraphDrawType[] m_graphType = new[] { GraphDrawType.Bar };

        #region Constants
        /// <summary>
        /// Number of downlink codes; a trace array shorter than this is not drawn at all by
        /// OnTraceDataUpdate.
        /// </summary>
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;
        /// <summary>
        /// Used both as the bar base and as the maximum level passed to CalcBarValue when
        /// converting symbol widths to bar heights.
        /// </summary>
        public const int MAX_CODE_LEVEL_DOWNLINK = 9;

        public const int BASE_CODE_LENGTH_UPLINK = 256;
        public const int MAX_CODE_LEVEL_UPLINK = 8;
        public const int DEFAULT_CODE_RANGE = 64;

        /// <summary>
        /// Vertical divisions; the Y span is this times the per-division value, so 10 dB per
        /// division gives a 100 dB span.
        /// </summary>
        public const int NUM_OF_DIVS = 10;
        #endregion

        #region Member Variables
        /// <summary>
        /// Set by InitializeParameters and read again by PrepareResources, so PrepareResources
        /// needs InitializeParameters to have run first.
        /// </summary>
        private IDataDictionary m_data;

        // Property Accessors
        private IBooleanParameter m_dirtyFlag;

        /// <summary>
        /// Theme selection; its changes switch the bar color set.
        /// </summary>
        private IEnumParameter m_themes;

        /// <summary>
        /// Radio device selection; the Y scale and code span handlers do nothing unless it is Base.
        /// </summary>
        protected IEnumParameter<RadioDevice> m_deviceSelection;

        /// <summary>
        /// Per-division and reference values are looked up with the name suffix passed to
        /// InitializeParameters, so each instance can follow its own scale.
        /// </summary>
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;

        /// <summary>
        /// Start and stop code numbers become the left and right ends of the X axis.
        /// </summary>
        private IIntParameter m_codeSpanStartCodeNumber;
        private IIntParameter m_codeSpanStopCodeNumber;
        private IBooleanParameter m_codeSpanExpand;

        /// <summary>
        /// Relative results label the reference level in dBc, anything else in dBm.
        /// </summary>
        private IEnumParameter m_measType;

        // Graph Type;
        private BarGraphTraceType m_barGraphTraceType;
        /// <summary>
        /// Chooses which entry of the trace array supplies the bar values and which title the graph
        /// shows.
        /// </summary>
        public enum BarGraphTraceType
        {
            /// <summary>Power</summary>
            CodeDomainPower,

            /// <summary>Error</summary>
            CodeDomainError,
        }

        // Draw Buffers
        private short[] m_bars;
        /// <summary>
        /// Per-code color index; holds TriangleColor.Black for every code when composite results
        /// are off.
        /// </summary>
        private int[] m_barToColors;

        /// <summary>
        /// Trace values rescaled into the graph's zero-based Y coordinates; rebuilt on each trace
        /// update and on Y scale changes.
        /// </summary>
        private double[] m_drawData;

        // Result Variables
        private SAListParameterArray<double> m_traceArray;                              // now, all of them are array for traceData
        /// <summary>
        /// Symbol width per code, which sets each bar's height; it is null after ReleaseResources
        /// until PrepareResources fetches it again, and OnTraceDataUpdate skips drawing meanwhile.
        /// </summary>
        private IListParameter m_traceSymbolWidth;
        /// <summary>
        /// Slot index shown in the slot label on each trace update.
        /// </summary>
        private IIntParameter m_sresMeasOffsetSlotIndex;
        /// <summary>
        /// When false, every bar is drawn black instead of with the per-code colors.
        /// </summary>
        private IBooleanParameter m_sresCodeDomainComposite;
        /// <summary>
        /// When true, the scramble code labels show autodetect instead of the primary code and
        /// offset values.
        /// </summary>
        private IBooleanParameter m_primaryScrambleCodeAuto;
        private IIntParameter m_primaryScrambleCode;
        private IIntParameter m_scrambleCodeOffset;

        #endregion

        /// <summary>
        /// Starts in power mode, and the graph must be initialized before it becomes the default
        /// graph.
        /// </summary>
        public CodeDomainBarGraph()
        {
            InitializeComponent();

            m_barGraphTraceType = BarGraphTraceType.CodeDomainPower;
            this.m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
            this.InitializeGraph();
            DefaultGraph = this.m_codeDomainOvsfBarGraph;
        }

        /// <summary>
        /// Only changes the title and the source used by later updates; nothing is redrawn until
        /// the next trace update or Y scale change.
        /// </summary>
        public void SetTraceType(BarGraphTraceType barGraphTraceType)
        {
            m_barGraphTraceType = barGraphTraceType;
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                this.m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
                return;
            }

            this.m_codeDomainOvsfBarGraph.Title = "Code Domain Error";
            return;
        }

        /// <summary>
        /// Releases designer components only when called from Dispose rather than from a finalizer,
        /// then lets the base class clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region VS Accesors
        public void InitializeGraph()
        {
            // One data set whose points are placed by index rather than by X value; SetupXScale
            // gives it XFirst 0 and XDelta 1, so point i sits at code i.
            this.m_codeDomainOvsfBarGraph.CData.Count =  1;
            this.m_codeDomainOvsfBarGraph.CData[0].IsXScaled = false;

            // code Regular Draw Color
            for (int k = 0; k < m_drawColors.Length; k++)
            {
                // code
                this.m_codeDomainOvsfBarGraph.CDraw.Color[k] = m_drawColors[k];
            }

            this.m_codeDomainOvsfBarGraph.CDraw.SetAltColors(m_altColors);
            this.m_codeDomainOvsfBarGraph.CDraw.Order = m_drawOrder;
            this.m_codeDomainOvsfBarGraph.CDraw.SetGraphType(m_graphType);      //  bar only
            this.m_codeDomainOvsfBarGraph.CDraw.BarType = BarDrawType.Relative;
            this.m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors);
            // Finishes setup as a single graph once colors, order, type and bar mode are in place.
            this.m_codeDomainOvsfBarGraph.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.OneGraph);
        }

        /// <summary>
        /// Result objects are fetched before handlers are connected, and both before the scales are
        /// set, because the setup and handlers read those fields.
        /// </summary>
        public void InitializeParameters(string name, IDataDictionary data)
        {
            m_data = data;
            m_deviceSelection = (IEnumParameter<RadioDevice>)m_data["Radio Device"];

            m_yScaleDiv             = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + name);
            m_yScaleRef             = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + name);
            m_codeSpanStartCodeNumber = m_data.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber);
            m_codeSpanStopCodeNumber  = m_data.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber);
            m_codeSpanExpand          = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.Expand);
            m_primaryScrambleCodeAuto = m_data.SafeGet<IBooleanParameter>(NameStrings.PrimaryScrambleCodeAuto);
            m_primaryScrambleCode = m_data.SafeGet<IIntParameter>(NameStrings.PrimaryScrambleCode);
            m_scrambleCodeOffset = m_data.SafeGet<IIntParameter>(NameStrings.ScrambleCodeOffset);

            m_measType = m_data.SafeGet<IEnumParameter>(NameStrings.MeasType);
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_themes = m_data.SafeGet<IEnumParameter>("Themes");

            this.InitializeResultObjects();

            this.ConnectEventsToMgr();
            this.SetupYScale();
            this.SetupXScale();
        }

        /// <summary>
        /// Looks up the result parameters that OnTraceDataUpdate reads.
        /// </summary>
        private void InitializeResultObjects()
        {
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);    // now, all of them are array for traceData
            m_traceSymbolWidth = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceSymbolWidth);
            m_sresMeasOffsetSlotIndex = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasOffsetSlotIndex);
            m_sresCodeDomainComposite = m_data.SafeGet<IBooleanParameter>(NameStrings.SresCodeDomainComposite);
        }

        /// <summary>
        /// Only the scale, code span, dirty marker and theme parameters are wired here; the public
        /// scramble code handlers are not connected by this method.
        /// </summary>
        private void ConnectEventsToMgr()
        {
            base.EventConnectionManager.Add(m_yScaleDiv, this.YScaleRange_ValueChanged);
            base.EventConnectionManager.Add(m_yScaleRef, this.YScaleRange_ValueChanged);
            base.EventConnectionManager.Add(m_codeSpanStartCodeNumber, this.CodeSpanRange_ValueChanged);
            base.EventConnectionManager.Add(m_codeSpanStopCodeNumber, this.CodeSpanRange_ValueChanged);
            base.EventConnectionManager.Add(m_dirtyFlag, this.DirtyFlag_ValueChanged);
            base.EventConnectionManager.Add(m_themes, this.Themes_ValueChanged);
        }
        #endregion

        #region Graph Accessors
        public CodeDomainOvsfBarGraph CodeDomainOvsfGraph => this.m_codeDomainOvsfBarGraph;
        #endregion

        #region Event Handlers
        /// <summary>
        /// True only for the Base device.
        /// </summary>
        private bool IsBase()
        {
            if (m_deviceSelection.Value == RadioDevice.Base)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private void TraceToDrawdata(ListValue traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef)
        {
            if (traceListValue == null)
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, BASE_CODE_LENGTH_DOWNLINK);

                for (int i = 0; i < BASE_CODE_LENGTH_DOWNLINK; i++)
                {
                    drawData[i] = -999;
                }
                return;
            }

            double workData;
            int length = traceListValue.Length;

            if (length < BASE_CODE_LENGTH_DOWNLINK)
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, BASE_CODE_LENGTH_DOWNLINK);	// allocate base length
                for (int i = 0; i < BASE_CODE_LENGTH_DOWNLINK; i++)
                {
                    drawData[i] = -999;
                }
                return;
            }


            WcdmaCommonUtil.AllocateArray(ref drawData, length);

            for (int i = 0; i < length; i++)
            {
                // adjust to 0 base
                drawData[i] = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(traceListValue[i]));
            }
        }


        /// <summary>
        /// Casts the enum value and compares it with Relative.
        /// </summary>
        private bool IsRelative()
        {
            if ((MeasResultsType)m_measType.Value == MeasResultsType.Relative)
                return true;

            return false;
        }

        private void SetupYRefUnit()
        {
            if (this.IsRelative())
            {
                this.m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.dBc;
            }
            else
            {
                this.m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.dBm;
            }
        }

        /// <summary>
        /// Scales the graph to reference minus span up to reference, while the internal scale runs
        /// from 0 to the span so draw data is offset from the bottom; with 10 dB per division and a
        /// 0 dBm reference the axis reads -100 to 0 and the internal scale 0 to 100.
        /// </summary>
        private void SetupYScale()
        {
            double YRange = NUM_OF_DIVS * m_yScaleDiv.Value;
            double YReference = m_yScaleRef.Value;
            this.m_codeDomainOvsfBarGraph.SetUpYRange(YReference - YRange, YReference);
            this.m_codeDomainOvsfBarGraph.CScale.YMax = YRange;
            this.m_codeDomainOvsfBarGraph.CScale.YMin = 0;
            this.m_codeDomainOvsfBarGraph.CScale.YStyle = YAxisType.Lin;
            this.m_codeDomainOvsfBarGraph.YRef.Value = YReference;
            SetupYRefUnit();
            SetupYDivScale();
        }

        /// <summary>
        /// The range runs one past the stop code so the last bar gets its full width; start 0 and
        /// stop 511 give a range of 0 to 512, edge labels 0 and 511, and a center label of 255,
        /// truncated to an integer.
        /// </summary>
        private void SetupXScale()
        {
            double xMax = (double)m_codeSpanStopCodeNumber.Value;
            double xMin = (double)m_codeSpanStartCodeNumber.Value;
            double xFirst = 0;
            double xDelta = 1;

            double xLeft = xMin;
            double xRight = xMax;

            this.m_codeDomainOvsfBarGraph.SetUpXRange(xMin, xMax + 1);
            this.m_codeDomainOvsfBarGraph.CScale.XStyle = XAxisType.Lin;
            this.m_codeDomainOvsfBarGraph.CScale.LimitData = ScaleLimitType.RangeData;
            this.m_codeDomainOvsfBarGraph.CScale.XDataMax = xMax;
            this.m_codeDomainOvsfBarGraph.CScale.XDataMin = xMin;
            this.m_codeDomainOvsfBarGraph.CData[0].XFirst = xFirst;
            this.m_codeDomainOvsfBarGraph.CData[0].XDelta = xDelta;

            this.m_codeDomainOvsfBarGraph.XLeftText.Value = xLeft;
            this.m_codeDomainOvsfBarGraph.XRightText.Value = xRight;
            this.m_codeDomainOvsfBarGraph.XCenterText.Value = (int)((xLeft + xRight) / 2.0);
        }

        /// <summary>
        /// One label per division line, stepping down from the reference; a 0 reference, 10 per
        /// division and ten divisions give 0, -10 and so on down to -100.
        /// </summary>
        private void SetupYDivScale()
        {
            double yRefValue = m_yScaleRef.Value;
            double yDivValue = m_yScaleDiv.Value;
            // An empty unit keeps dB off the labels.
            this.m_codeDomainOvsfBarGraph.Graticule.AnnotUnit = "";        // don't display dB!!
            double[] annot = new double[this.m_codeDomainOvsfBarGraph.Graticule.YDivision + 1];
            for (int i = 0; i < annot.Length; i++)
            {
                annot[i] = yRefValue - yDivValue * i;
            }

            this.m_codeDomainOvsfBarGraph.Graticule.YAnnotValues = annot;
        }

        /// <summary>
        /// Indexes the trace array by CodePower or CodeError according to the current trace type;
        /// the result can be null if that entry holds no value yet.
        /// </summary>
        private ListValue GetCdxListValue()
        {
            ListValue traceCdx;

            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                traceCdx = (ListValue)m_traceArray[(int)CodeDomainDataTypes.CodePower].Value;
            }
            else
            {
                traceCdx = (ListValue)m_traceArray[(int)CodeDomainDataTypes.CodeError].Value;
            }
            return traceCdx;
        }


        private delegate void TraceUpdateDel(object sender, EventArgs e);

        /// <summary>
        /// Runs on the control through SafeBeginInvoke, and returns without drawing when the symbol
        /// widths are missing or any of the three arrays is null or shorter than 512.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null)
                {
                    return;
                }

                // Read once per update, so all bars in the update use the same coloring mode.
                bool refreshActivated = m_sresCodeDomainComposite.Value;

                // The per-code color indexes come from the TypeTriangleExpand entry of the trace
                // array.
                ListValue tracePlt = (ListValue)m_traceArray[(int)CodeDomainDataTypes.TypeTriangleExpand].Value;
                ListValue traceLen = (ListValue)m_traceSymbolWidth.Value;
                ListValue traceCdx = this.GetCdxListValue();

                // if the data size is smaller than the base code length, don't draw anything.
                //    1st example: power/error array before calculation with empty burst
                if (tracePlt == null || traceLen == null || traceCdx == null || tracePlt.Length < BASE_CODE_LENGTH_DOWNLINK || traceLen.Length < BASE_CODE_LENGTH_DOWNLINK || traceCdx.Length < BASE_CODE_LENGTH_DOWNLINK)
                {
                    return;
                }

                int length = tracePlt.Length;
                if (length < BASE_CODE_LENGTH_DOWNLINK)
                {
                    return;
                }

                // for downlink bar graph
                WcdmaCommonUtil.AllocateArray(ref m_bars, length);
                WcdmaCommonUtil.AllocateArray(ref m_barToColors, length);

                for (int i = 0; i < length; i++)
                {
                    // Each bar height comes from the code's symbol width against the maximum level
                    // 9, and its color is taken from the color array only in composite mode.
                    m_bars[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_DOWNLINK, Convert.ToInt32(traceLen[i]));
                    m_barToColors[i] = (refreshActivated) ? Convert.ToInt32(tracePlt[i]) : (int)TriangleColor.Black;
                }

                // Bars, base and colors are all replaced before the values are set, so heights,
                // colors and values describe the same update.
                this.m_codeDomainOvsfBarGraph.CData.Bars = m_bars;
                this.m_codeDomainOvsfBarGraph.CData.BarBase = MAX_CODE_LEVEL_DOWNLINK;
                this.m_codeDomainOvsfBarGraph.CData.BarToColors = m_barToColors;
                // Rescales the power or error values with the current divisions and reference into
                // m_drawData, using 512 as the base length.
                CdpTraceUpdateUtil.TraceToDrawdata(traceCdx, ref m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, BASE_CODE_LENGTH_DOWNLINK);
                this.m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);

                //Add Slot#choose
                this.m_codeDomainOvsfBarGraph.SlotNumberText.UseExternalFormat = true;
                // External formatting lets the label show this text instead of the graph's own
                // format.
                this.m_codeDomainOvsfBarGraph.SlotNumberText.FormatedString = "Slot#" + m_sresMeasOffsetSlotIndex.Value.ToString();


                this.m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
                this.m_codeDomainOvsfBarGraph.ScrambleCodeOfs.UseExternalFormat = true;

                // With manual scramble codes both values are shown; with autodetect the offset
                // label is blanked.
                if (!m_primaryScrambleCodeAuto.Value)
                {
                    this.m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Scramble Code(Pri) " + m_primaryScrambleCode.Value.ToString();
                    this.m_codeDomainOvsfBarGraph.ScrambleCodeOfs.FormatedString = "Scramble Code(Ofs) " + m_scrambleCodeOffset.Value.ToString();
                }
                else
                {
                    this.m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Scramble Code(Pri) Autodetect";
                    this.m_codeDomainOvsfBarGraph.ScrambleCodeOfs.FormatedString = "";
                }

                // Reapplied on each update so the unit follows any change to the results type.
                SetupYRefUnit();
            });
        }

        private delegate void RefreshAllDel();
        /// <summary>
        /// Queued on the graph itself; under the Measurement2020 theme it first sets the first
        /// trace color, then forces a layout, repaints, and only then raises TraceRefreshed.
        /// </summary>
        private void RefreshAll()
        {
            ControlsHelper.SafeBeginInvoke(m_codeDomainOvsfBarGraph, (MethodInvoker)delegate
            {
                if (m_codeDomainOvsfBarGraph.Themes.CurrentValue == ColorThemes.Type.Measurement2020)
                {
                    m_codeDomainOvsfBarGraph.Traces[0].NormalColor = Color.GreenYellow;
                }

                m_codeDomainOvsfBarGraph.Refresh(RefreshType.ForceLayout);
                m_codeDomainOvsfBarGraph.Refresh(RefreshType.DisplayOnly);
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// Raised after each completed repaint by RefreshAll.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// A null argument passes the cast as null and is ignored, while an argument of another
        /// type makes the cast throw; only the "TraceResults" refresh type causes a repaint.
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs rea = (RefreshEventArgs)e;
            if (rea != null)
            {
                ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
                {
                    switch (rea.RefreshType)
                    {
                        case "TraceResults":
                            {
                                this.RefreshAll();
                                break;
                            }
                    }
                });
            }
        }

        private delegate void ValueChangedDel(object sender, EventArgs e);

        /// <summary>
        /// Draw data is stored relative to the reference and division size, so after the scale
        /// changes the current trace must be rescaled as well, not just the axes.
        /// </summary>
        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            if (IsBase())
            {
                ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
                {
                    this.SetupYScale();

                    //////////////////////////////////////////////////////////////////////////
                    // Update Power Value
                    ListValue traceDat = this.GetCdxListValue();
                    CdpTraceUpdateUtil.TraceToDrawdata(traceDat, ref m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, BASE_CODE_LENGTH_DOWNLINK);
                    m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);

                    //////////////////////////////////////////////////////////////////////////
                    this.RefreshAll();
                });
            }
        }

        /// <summary>
        /// Only the X axis is rebuilt; the data stays the same and the repaint shows the new code
        /// span.
        /// </summary>
        public void CodeSpanRange_ValueChanged(object sender, EventArgs e)
        {
            if (IsBase())
            {
                ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
                {
                    this.SetupXScale();
                    RefreshAll();
                });
            }
        }

        /// <summary>
        /// Sets only the primary scramble code label, whose text the next trace update replaces
        /// with its own format.
        /// </summary>
        public void PrimaryScrambleCode_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
                this.m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Scramble Code (Pri) " + m_primaryScrambleCode.Value.ToString();
            } );
        }

        /// <summary>
        /// Sets only the offset label, whose text the next trace update likewise replaces.
        /// </summary>
        public void ScrambleCodeOffset_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.m_codeDomainOvsfBarGraph.ScrambleCodeOfs.UseExternalFormat = true;
                this.m_codeDomainOvsfBarGraph.ScrambleCodeOfs.FormatedString = "Scramble Code (Ofs) " + m_scrambleCodeOffset.Value.ToString();
            } );
        }
        /// <summary>
        /// Shows or hides the dirty marker and invalidates the graph, without its child controls,
        /// so it repaints.
        /// </summary>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.m_codeDomainOvsfBarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                this.m_codeDomainOvsfBarGraph.Invalidate(false);
            } );
        }

        /// <summary>
        /// Only bar colors change here, and themes not listed keep the current colors; the change
        /// shows at the next repaint.
        /// </summary>
        private void Themes_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                switch ((Themes)m_themes.Value)
                {
                    case Themes.Classic:
                    case Themes.Measurement2011:
                    {
                        this.m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors);
                        break;
                    }

                    case Themes.Monochrome:
                    {
                        this.m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors3DM);
                        break;
                    }

                    case Themes.Measurement2020:
                    case Themes.Measurement2000:
                    {
                        this.m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColorsFlat);
                        break;
                    }

                    case Themes.MonochromeFlat:
                    {
                        this.m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColorsFlatM);
                        break;
                    }

                    default:
                    {
                        break;
                    }
                }
            } );
        }

        #endregion

        /// <summary>
        /// Restores the symbol width parameter cleared by ReleaseResources, so trace updates can
        /// draw again.
        /// </summary>
        public void PrepareResources()
        {
            m_traceSymbolWidth = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceSymbolWidth);
        }

        /// <summary>
        /// Drops the draw buffers and symbol widths; the next trace update skips drawing until
        /// PrepareResources runs.
        /// </summary>
        public void ReleaseResources()
        {
            m_bars = null;
            m_barToColors = null;
            m_drawData = null;
            m_traceSymbolWidth = null;

            // this will currently also be processed within the display classes..
            this.m_codeDomainOvsfBarGraph.Traces.ReleaseResources();
        }
    }

    public partial class CodeDomainBarGraph
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// The bar graph hosted by this control and filled by all of the methods above.
        /// </summary>
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraph;

        /// <summary>
        /// Designer component container, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            // m_codeDomainOvsfBarGraph
            // 
            this.m_codeDomainOvsfBarGraph.AllowDrop = true;
            this.m_codeDomainOvsfBarGraph.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraph.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Scientific;
            this.m_codeDomainOvsfBarGraph.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraph.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Scientific;
            this.m_codeDomainOvsfBarGraph.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraph.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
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
            this.m_codeDomainOvsfBarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Relative;
            this.m_codeDomainOvsfBarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_codeDomainOvsfBarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_codeDomainOvsfBarGraph.DrawLineWidth = ((float)(0));
            this.m_codeDomainOvsfBarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Mark;
            this.m_codeDomainOvsfBarGraph.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rect;
            this.m_codeDomainOvsfBarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotSize = ((float)(15));
            this.m_codeDomainOvsfBarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_codeDomainOvsfBarGraph.DrawSymStateSize = ((float)(15));
            this.m_codeDomainOvsfBarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Mark;
            this.m_codeDomainOvsfBarGraph.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridBorderLineWidth = ((float)(2));
            this.m_codeDomainOvsfBarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_codeDomainOvsfBarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridLineWidth = ((float)(1));
            this.m_codeDomainOvsfBarGraph.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraph.GridVisible = true;
            this.m_codeDomainOvsfBarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.None;
            this.m_codeDomainOvsfBarGraph.GridXMaxDecades = ((double)(10));
            this.m_codeDomainOvsfBarGraph.GridXTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.None;
            this.m_codeDomainOvsfBarGraph.GridYTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.IsChanged = false;
            this.m_codeDomainOvsfBarGraph.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraph.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraph.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraph.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Rect;
            this.m_codeDomainOvsfBarGraph.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsLineWidth = ((float)(0));
            this.m_codeDomainOvsfBarGraph.MkrVisible = false;
            this.m_codeDomainOvsfBarGraph.Name = "m_codeDomainOvsfBarGraph";
            this.m_codeDomainOvsfBarGraph.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Lin;
            this.m_codeDomainOvsfBarGraph.SclXDataMax = 10000000;
            this.m_codeDomainOvsfBarGraph.SclXDataMin = 1000000;
            this.m_codeDomainOvsfBarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Lin;
            this.m_codeDomainOvsfBarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Lin;
            this.m_codeDomainOvsfBarGraph.SclYMax = ((double)(0));
            this.m_codeDomainOvsfBarGraph.SclYMin = ((double)(-120));
            this.m_codeDomainOvsfBarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Lin;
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

    }
}
