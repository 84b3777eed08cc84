#region Using directives

using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion Using directives

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	/// <summary>
	/// Summary description for CodeDomainBarGraph.
	/// </summary>
	[DesignerCategory("")]
    public partial class CodeDomainBarGraphIqPhase : ResultControl
	{
        /// <summary>
        /// Chooses which trace GetCdxListValue reads for bar heights (index 2 for power, 13 for
        /// error) and which title the I-phase graph shows.
        /// </summary>
        public enum BarGraphTraceType { CodeDomainPower, CodeDomainError };

        // Fields
        private Panel m_panelMain;
        private IContainer components;
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;   // Base code length for DL channel
        public const int MAX_CODE_LEVEL_DOWNLINK = 9;    // Max code level for DL channel
        public const int BASE_CODE_LENGTH_UPLINK = 256;     // Base code length for UL channel
        /// <summary>
        /// Passed as the bar base and as the level argument to WcdmaCommonUtil.CalcBarValue for
        /// every bar.
        /// </summary>
        public const int MAX_CODE_LEVEL_UPLINK = 8;      // Max code level for UL channel
        public const int DEFAULT_CODE_RANGE = 64;
        /// <summary>
        /// Vertical division count: the full Y range is this times the per-division scale. The
        /// designer also uses it for both graphs' grid tick counts.
        /// </summary>
        public const int NUM_OF_DIVS = 10;
        private IDataDictionary m_data;
        private IBooleanParameter m_dirtyFlag;
        protected IEnumParameter<RadioDevice> m_deviceSelection;
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        private IIntParameter m_codeSpanStartCodeNumber;
        private IIntParameter m_codeSpanStopCodeNumber;
        private IBooleanParameter m_codeSpanExpand;
        private IEnumParameter m_measType;
        private IEnumParameter m_themes;

        // Private field
        private Color[] m_drawColors = new Color[] { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };
        /// <summary>
        /// Applied identically to both graphs in InitializeGraph; m_drawColors fills CDraw.Color
        /// slots 0 to 3 in order.
        /// </summary>
        private Color[] m_altColors = new Color[] { Color.Red, Color.Violet };		// alt draw colors for each trace
        private Int32[] m_drawOrder = new int[] { 1, 0 };							// order to draw traces
        /// <summary>
        /// Default (3D color) bar palette; Themes_ValueChanged swaps in one of the three
        /// alternative palettes below depending on the selected theme.
        /// </summary>
        private Color[] m_barColors = new Color[] { Color.Yellow, Color.Red };				// colors to draw bars
        private Color[] m_barColors3DM = new Color[] { Color.FromArgb(248, 248, 248), Color.FromArgb(131, 131, 131) };
        private Color[] m_barColorsFlat = new Color[] { Color.FromArgb(255, 162, 0), Color.Red };
        private Color[] m_barColorsFlatM = new Color[] { Color.White, Color.Gray };
        private GraphDrawType[] m_graphType = new GraphDrawType[] { GraphDrawType.BARGRAPH };
        /// <summary>
        /// Per-code bar values from CalcBarValue, rebuilt on each trace update and released by
        /// ReleaseResources.
        /// </summary>
        private short[] m_barsIPhase;
        private short[] m_barsQPhase;
        /// <summary>
        /// Per-code color indices; all zero unless the composite result flag is set.
        /// </summary>
        private int[] m_barToColorsI;
        private int[] m_barToColorsQ;
        /// <summary>
        /// Y values handed to CData[0].DataSet; I-phase values are positive and Q-phase values
        /// negative, matching each graph's 0..range or -range..0 scale.
        /// </summary>
        private double[] m_drawDataI;
        private double[] m_drawDataQ;
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphIPhase;
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraphQPhase;
        private BarGraphTraceType m_barGraphTraceType;

        /// <summary>
        /// Indexed result list: index 2 is code domain power, 13 is code domain error, 4 holds the
        /// per-code colors.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IListParameter m_traceSymbolWidth;
        private IIntParameter m_sresMeasOffsetSlotIndex;
        private IBooleanParameter m_sresCodeDomainComposite;
        private IIntParameter m_scrambleCode;

        public event EventHandler TraceRefreshed;

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public CodeDomainBarGraphIqPhase()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // InitializeComponent must already have created both graphs before the title and graph
            // setup below touch them.
            m_barGraphTraceType = BarGraphTraceType.CodeDomainPower;
            m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Power";
            InitializeGraph();

            // The I-phase graph is registered as the control's default graph.
            DefaultGraph = m_codeDomainOvsfBarGraphIPhase;
        }

        #endregion Constructor

        /// <summary>
        /// Changes only the stored type and the title; the bars switch to the other trace on the
        /// next OnTraceDataUpdate or Y-scale change, which call GetCdxListValue.
        /// </summary>
        public void SetTraceType(BarGraphTraceType barGraphTraceType) 
        {
            m_barGraphTraceType = barGraphTraceType;
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower) {
                m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Power";
            }
            else
            {
                m_codeDomainOvsfBarGraphIPhase.Title = "Code Domain Error";
            }
        }

        #region Override methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the base class handles the rest, and
			// it must run even when disposing is false.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion Override methods

        #region Event delegates

        private delegate void TraceUpdateDel(object sender, EventArgs e);
        private delegate void RefreshAllDel();
        private delegate void ValueChangedDel(object sender, EventArgs e);

        #endregion Event delegates

        #region Public methods

		public void InitializeGraph()
		{
            // initialize CData
            m_codeDomainOvsfBarGraphIPhase.CData.Count = 1;
            m_codeDomainOvsfBarGraphQPhase.CData.Count = 1;
            m_codeDomainOvsfBarGraphIPhase.CData[0].IsXScaled = false;
            m_codeDomainOvsfBarGraphQPhase.CData[0].IsXScaled = false;

            // Copies the four colors into CDraw.Color slots 0 to 3.
            for (int i = 0; i < m_drawColors.Length; i++)
            {
                m_codeDomainOvsfBarGraphIPhase.CDraw.Color[i] = m_drawColors[i];
                m_codeDomainOvsfBarGraphQPhase.CDraw.Color[i] = m_drawColors[i];
            }
            m_codeDomainOvsfBarGraphIPhase.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraphIPhase.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraphQPhase.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraphIPhase.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraphIPhase.CDraw.BarType = BarDrawType.COLUMN;

            m_codeDomainOvsfBarGraphQPhase.CDraw.BarType = BarDrawType.COLUMN;

            m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColors);
            m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors);

            // The phase type is set after the shared colors and types, so these calls see the
            // configuration above.
            m_codeDomainOvsfBarGraphIPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.IPAHSE);
            m_codeDomainOvsfBarGraphQPhase.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.QPHASE);
            m_codeDomainOvsfBarGraphQPhase.YRef = null;
            m_codeDomainOvsfBarGraphQPhase.DirtyMarker.Visible = false;
        }

		/// <summary>
		/// m_data must be assigned first because the lookups and both helper calls read it. Event
		/// handlers are wired last, so no handler runs before every parameter field is filled.
		/// Scale parameters are found by concatenating the shared display name with the name
		/// argument.
		/// </summary>
		public void InitializeParameters(string name, IDataDictionary data)
		{
            m_data = data;
            // A direct cast instead of SafeGet, so a value of another type raises
            // InvalidCastException. IsMobile later dereferences this field.
            m_deviceSelection = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + name);
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + name);
            m_codeSpanStartCodeNumber = m_data.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber);
            m_codeSpanStopCodeNumber = m_data.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber);
            m_codeSpanExpand = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.Expand);
            m_scrambleCode = m_data.SafeGet<IIntParameter>("Scramble Code");

            m_measType = m_data.SafeGet<IEnumParameter>(NameStrings.MeasType);
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_themes = m_data.SafeGet<IEnumParameter>("Themes");

            InitializeResultObjects();
            ConnectEventsToMgr();
        }
       
        /// <summary>
        /// Fetches the result parameters that OnTraceDataUpdate reads. PrepareResources fetches the
        /// symbol-width trace again after ReleaseResources clears it.
        /// </summary>
        private void InitializeResultObjects()
        {
            m_traceArray               = m_data.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
            m_traceSymbolWidth         = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceSymbolWidth);
            m_sresMeasOffsetSlotIndex  = m_data.SafeGet<IIntParameter>(NameStrings.SresMeasOffsetSlotIndex);
            m_sresCodeDomainComposite  = m_data.SafeGet<IBooleanParameter>(NameStrings.SresCodeDomainComposite);
        }

        /// <summary>
        /// Connect the ValueChanged Event of the parameters to the event handler.
        /// </summary>
        private void ConnectEventsToMgr()
        {
            // Y scale per-division and reference share one handler, as do the start and stop code
            // numbers, because each pair feeds a single rescale.
            EventConnectionManager.Add(m_yScaleDiv, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_codeSpanStartCodeNumber, CodeSpanRange_ValueChanged);
            EventConnectionManager.Add(m_codeSpanStopCodeNumber, CodeSpanRange_ValueChanged);
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
            EventConnectionManager.Add(m_themes, Themes_ValueChanged);
        }

        #endregion Public methods
        #region Properties

        /// <summary>
        /// For Demod TraceBlock to get the cod domain ovsf bar graph object
        /// </summary>
        public CodeDomainOvsfBarGraph CdpOvsfGraphIPhase
        {
            get
            {
                return m_codeDomainOvsfBarGraphIPhase;
            }
        }

        /// <summary>
        /// For Demod TraceBlock to get the cod domain ovsf bar graph object
        /// </summary>
        public CodeDomainOvsfBarGraph CdpOvsfGraphQPhase
        {
            get
            {
                return m_codeDomainOvsfBarGraphQPhase;
            }
        }

        /// <summary>
        /// Splits the control's height evenly between the two graphs; for example, 432 gives 216
        /// each. With an odd height, integer division leaves one pixel unused.
        /// </summary>
        public void Resize()
        {
            m_codeDomainOvsfBarGraphIPhase.Size = new Size(Width, Height / 2);
            m_codeDomainOvsfBarGraphQPhase.Size = new Size(Width, Height / 2);
        }
        #endregion Properties

        #region Private methods

        /// <summary>
        /// Gates the scale and span handlers, which act only when the radio device is the mobile
        /// station.
        /// </summary>
        private bool IsMobile()
        {
            return m_deviceSelection.Value == RadioDevice.MS;
        }

        private bool IsRelative()
        {
            return (MeasResultsType)m_measType.Value == MeasResultsType.Relative;
        }

        /// <summary>
        /// Only the top graph carries a reference readout, so only its unit changes: dB for
        /// relative results, dBm otherwise.
        /// </summary>
        private void SetupYRefUnit()
        {
            if (IsRelative())
            {
                m_codeDomainOvsfBarGraphIPhase.YRef.UnitType = YUnitType.dB;
            }
            else
            {
                m_codeDomainOvsfBarGraphIPhase.YRef.UnitType = YUnitType.dBm;
            }
        }

        private void SetupYScale()
        {
            double yRange = NUM_OF_DIVS * m_yScaleDiv.Value;
            double yRef = m_yScaleRef.Value;

            m_codeDomainOvsfBarGraphIPhase.SetUpYRange(yRef - yRange, yRef);
            m_codeDomainOvsfBarGraphQPhase.SetUpYRange(yRef, yRef - yRange);

            m_codeDomainOvsfBarGraphIPhase.CScale.YMax = yRange;
            m_codeDomainOvsfBarGraphIPhase.CScale.YMin = 0;
            m_codeDomainOvsfBarGraphIPhase.CScale.YStyle = YAxisType.NORMAL;
            m_codeDomainOvsfBarGraphQPhase.CScale.YMax = 0;
            m_codeDomainOvsfBarGraphQPhase.CScale.YMin = -yRange;
            m_codeDomainOvsfBarGraphQPhase.CScale.YStyle = YAxisType.NORMAL;

            m_codeDomainOvsfBarGraphIPhase.YRef.Value = yRef;
            SetupYRefUnit();
            SetupYDivScale();
        }

        /// <summary>
        /// Gives each code one X unit, starting at 0. The axis range extends one past the stop code
        /// so the last bar has width, while the data limits and edge labels show the inclusive
        /// span. For example, with a start of 0 and a stop of 255 the range is 0..256, and the Q
        /// graph's center label is (0+255)/2 = 127.5, which truncates to 127.
        /// </summary>
        private void SetupXScale()
        {
            double stopCode = m_codeSpanStopCodeNumber.Value;
            double startCode = m_codeSpanStartCodeNumber.Value;
            double xFirst = 0;
            double xDelta = 1;

            m_codeDomainOvsfBarGraphIPhase.SetUpXRange(startCode, stopCode + 1);
            m_codeDomainOvsfBarGraphQPhase.SetUpXRange(startCode, stopCode + 1);

            m_codeDomainOvsfBarGraphIPhase.CScale.XStyle = XAxisType.INCREASE;
            m_codeDomainOvsfBarGraphIPhase.CScale.LimitData = ScaleLimitType.XDATA;
            m_codeDomainOvsfBarGraphIPhase.CScale.XDataMax = stopCode;
            m_codeDomainOvsfBarGraphIPhase.CScale.XDataMin = startCode;
            m_codeDomainOvsfBarGraphQPhase.CScale.XStyle = XAxisType.INCREASE;
            m_codeDomainOvsfBarGraphQPhase.CScale.LimitData = ScaleLimitType.XDATA;
            m_codeDomainOvsfBarGraphQPhase.CScale.XDataMax = stopCode;
            m_codeDomainOvsfBarGraphQPhase.CScale.XDataMin = startCode;

            m_codeDomainOvsfBarGraphIPhase.CData[0].XFirst = xFirst;
            m_codeDomainOvsfBarGraphIPhase.CData[0].XDelta = xDelta;
            m_codeDomainOvsfBarGraphQPhase.CData[0].XFirst = xFirst;
            m_codeDomainOvsfBarGraphQPhase.CData[0].XDelta = xDelta;

            m_codeDomainOvsfBarGraphIPhase.XLeftText.Value = startCode;
            m_codeDomainOvsfBarGraphQPhase.XLeftText.Value = startCode;
            m_codeDomainOvsfBarGraphIPhase.XRightText.Value = stopCode;
            m_codeDomainOvsfBarGraphQPhase.XRightText.Value = stopCode;
            // Only the bottom graph gets a center label.
            m_codeDomainOvsfBarGraphQPhase.XCenterText.Value = (int)((startCode + stopCode) / 2);
        }

        private void SetupYDivScale()
        {
            double yRef = m_yScaleRef.Value;
            double yDiv = m_yScaleDiv.Value;

            m_codeDomainOvsfBarGraphIPhase.Graticule.AnnotUnit = "";
            double[] iPhaseAnnotValues = new double[m_codeDomainOvsfBarGraphIPhase.Graticule.YDivision + 1];
            for (int i = 0; i < iPhaseAnnotValues.Length; i++)
            {
                iPhaseAnnotValues[i] = yRef - yDiv * i;
            }
            m_codeDomainOvsfBarGraphIPhase.Graticule.YAnnotValues = iPhaseAnnotValues;

            m_codeDomainOvsfBarGraphQPhase.Graticule.AnnotUnit = "";
            double[] qPhaseAnnotValues = new double[m_codeDomainOvsfBarGraphQPhase.Graticule.YDivision + 1];
            for (int i = 0; i < qPhaseAnnotValues.Length; i++)
            {
                qPhaseAnnotValues[i] = yRef - yDiv * (NUM_OF_DIVS - i);
            }
            m_codeDomainOvsfBarGraphQPhase.Graticule.YAnnotValues = qPhaseAnnotValues;
        }

        private void TraceToDrawdata(ListValue traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef, bool isNormal)
        {
            if (traceListValue == null || traceListValue.Length < BASE_CODE_LENGTH_DOWNLINK)
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, BASE_CODE_LENGTH_UPLINK);
                for (int i = 0; i < BASE_CODE_LENGTH_UPLINK; i++)
                {
                    drawData[i] = -999;
                }
                return;
            }

            int count = traceListValue.Length / 2;
            WcdmaCommonUtil.AllocateArray(ref drawData, count);
            if (isNormal)
            {
                for (int i = 0; i < count; i++)
                {
                    drawData[i] = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(traceListValue[2 * i]));
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    drawData[i] = -(yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(traceListValue[2 * i + 1])));
                }
            }
        }

        /// <summary>
        /// Picks the bar-height trace for the current trace type: power at index 2, and error at
        /// index 13 for any other value.
        /// </summary>
        private ListValue GetCdxListValue()
        {
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                return m_traceArray[2].Value;
            }
            return m_traceArray[13].Value;
        }

        private void RefreshAll()
        {
            ControlsHelper.SafeBeginInvoke(m_codeDomainOvsfBarGraphIPhase, new MethodInvoker(() =>
            {
                if (m_codeDomainOvsfBarGraphIPhase.Themes.CurrentValue == ColorThemes.Type.ThreeDColor)
                {
                    m_codeDomainOvsfBarGraphIPhase.Traces[0].NormalColor = Color.GreenYellow;
                }
                if (m_codeDomainOvsfBarGraphQPhase.Themes.CurrentValue == ColorThemes.Type.ThreeDColor)
                {
                    m_codeDomainOvsfBarGraphQPhase.Traces[0].NormalColor = Color.GreenYellow;
                }
                m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.ALL);
                m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.ALL);
                m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.DATA);
                m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.DATA);
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }));
        }

        /// <summary>
        /// Shows or hides the dirty marker on the top graph only, matching InitializeGraph, and
        /// repaints it without invalidating child controls.
        /// </summary>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_codeDomainOvsfBarGraphIPhase.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
            }));
        }

        /// <summary>
        /// Maps the application theme to a bar palette, a graph color theme and a dirty-marker text
        /// color. Both flat color variants share one palette, and any unlisted theme falls back to
        /// the 3D color set.
        /// </summary>
        private void Themes_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                ColorThemes.Type colorTheme;
                Color dirtyMarkerColor;
                switch ((Themes)m_themes.Value)
                {
                    case Themes.FlatColor:
                    case Themes.FlatColorHighContrast:
                        m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColorsFlat);
                        m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColorsFlat);
                        colorTheme = ColorThemes.Type.FlatColor;
                        dirtyMarkerColor = Color.Orange;
                        break;
                    case Themes.ThreeDMonochrome:
                        m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColors3DM);
                        m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors3DM);
                        colorTheme = ColorThemes.Type.ThreeDMonochrome;
                        dirtyMarkerColor = Color.White;
                        break;
                    case Themes.FlatMonochrome:
                        m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColorsFlatM);
                        m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColorsFlatM);
                        colorTheme = ColorThemes.Type.FlatMonochrome;
                        dirtyMarkerColor = Color.Black;
                        break;
                    default:
                        m_codeDomainOvsfBarGraphIPhase.CDraw.SetBarColors(m_barColors);
                        m_codeDomainOvsfBarGraphQPhase.CDraw.SetBarColors(m_barColors);
                        colorTheme = ColorThemes.Type.ThreeDColor;
                        dirtyMarkerColor = Color.Yellow;
                        break;
                }
                // Both graphs always end on the same theme, which RefreshAll checks before
                // recoloring traces.
                m_codeDomainOvsfBarGraphIPhase.Themes.CurrentValue = colorTheme;
                m_codeDomainOvsfBarGraphQPhase.Themes.CurrentValue = colorTheme;
                m_codeDomainOvsfBarGraphIPhase.DirtyMarker.TextColor = dirtyMarkerColor;
                m_codeDomainOvsfBarGraphQPhase.DirtyMarker.TextColor = dirtyMarkerColor;
            }));
        }

        #endregion Private methods

        #region Event handlers

        /// <summary>
        /// Runs on the UI thread. It returns without changes when the symbol-width trace was
        /// released or is empty, or when any required trace is null or has fewer than 512 entries,
        /// so the graphs keep their previous data.
        /// </summary>
        public void OnTraceDataUpdate(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null)
                {
                    return;
                }

                bool isComposite = m_sresCodeDomainComposite.Value;
                ListValue colorTrace = m_traceArray[4].Value;
                ListValue symbolWidthTrace = m_traceSymbolWidth.Value;
                ListValue cdxTrace = GetCdxListValue();
                if (colorTrace == null || symbolWidthTrace == null || cdxTrace == null
                    || colorTrace.Length < BASE_CODE_LENGTH_DOWNLINK
                    || symbolWidthTrace.Length < BASE_CODE_LENGTH_DOWNLINK
                    || cdxTrace.Length < BASE_CODE_LENGTH_DOWNLINK)
                {
                    return;
                }

                // Each bar takes an I/Q pair, so 512 entries yield 256 bars. The arrays are
                // allocated through AllocateArray with barCount each time.
                int barCount = colorTrace.Length / 2;
                WcdmaCommonUtil.AllocateArray(ref m_barsIPhase, barCount);
                WcdmaCommonUtil.AllocateArray(ref m_barsQPhase, barCount);
                WcdmaCommonUtil.AllocateArray(ref m_barToColorsI, barCount);
                WcdmaCommonUtil.AllocateArray(ref m_barToColorsQ, barCount);
                for (int i = 0; i < barCount; i++)
                {
                    m_barsIPhase[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_UPLINK, Convert.ToInt32(symbolWidthTrace[2 * i]));
                    m_barsQPhase[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_UPLINK, Convert.ToInt32(symbolWidthTrace[2 * i + 1]));
                    m_barToColorsI[i] = isComposite ? Convert.ToInt32(colorTrace[2 * i]) : 0;
                    m_barToColorsQ[i] = isComposite ? Convert.ToInt32(colorTrace[2 * i + 1]) : 0;
                }

                // Both graphs read the same interleaved trace; the boolean selects the I (true) or
                // Q (false) conversion at the current scale, with the uplink code count.
                CdpTraceUpdateUtil.TraceToDrawdata(cdxTrace, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true, BASE_CODE_LENGTH_UPLINK);
                CdpTraceUpdateUtil.TraceToDrawdata(cdxTrace, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false, BASE_CODE_LENGTH_UPLINK);

                // Scales are recomputed from the current parameters before the new data is
                // attached.
                SetupYScale();
                SetupXScale();

                // Bar shapes, colors and draw data are assigned before each graph's data refresh,
                // so the refresh draws the new set.
                m_codeDomainOvsfBarGraphIPhase.CData.Bars = m_barsIPhase;
                m_codeDomainOvsfBarGraphQPhase.CData.Bars = m_barsQPhase;
                m_codeDomainOvsfBarGraphIPhase.CData.BarBase = MAX_CODE_LEVEL_UPLINK;
                m_codeDomainOvsfBarGraphQPhase.CData.BarBase = MAX_CODE_LEVEL_UPLINK;
                m_codeDomainOvsfBarGraphIPhase.CData.BarToColors = m_barToColorsI;
                m_codeDomainOvsfBarGraphQPhase.CData.BarToColors = m_barToColorsQ;
                m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length, 0);
                m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length, 0);
                m_codeDomainOvsfBarGraphIPhase.Refresh(RefreshType.DATA);
                m_codeDomainOvsfBarGraphQPhase.Refresh(RefreshType.DATA);

                // Slot and scramble-code labels are formatted here rather than by the graph and
                // are shown only on the bottom graph.
                m_codeDomainOvsfBarGraphQPhase.SlotNumberText.UseExternalFormat = true;
                m_codeDomainOvsfBarGraphQPhase.SlotNumberText.FormatedString = "Slot#" + m_sresMeasOffsetSlotIndex.Value.ToString();
                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.UseExternalFormat = true;
                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Scramble Code " + m_scrambleCode.Value.ToString();

                // Layout, reference unit and repaint come last, after all data and scales are in
                // place.
                Resize();
                SetupYRefUnit();
                m_codeDomainOvsfBarGraphIPhase.Invalidate(false);
                m_codeDomainOvsfBarGraphQPhase.Invalidate(false);
            }));
        }

        /// <summary>
        /// Ignores any event that is not a RefreshEventArgs, and any refresh type other than
        /// "TraceResults".
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            RefreshEventArgs rea = e as RefreshEventArgs;
            if (rea != null)
            {
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                {
                    if (rea.RefreshType == "TraceResults")
                    {
                        RefreshAll();
                    }
                }));
            }
        }

        /// <summary>
        /// Draw data depends on the per-division and reference values, so the current trace is
        /// converted again and reloaded before rescaling. The handler does nothing unless the
        /// device is the mobile station.
        /// </summary>
        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            if (IsMobile())
            {
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                {
                    ListValue cdxTrace = GetCdxListValue();
                    CdpTraceUpdateUtil.TraceToDrawdata(cdxTrace, ref m_drawDataI, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, true, BASE_CODE_LENGTH_UPLINK);
                    CdpTraceUpdateUtil.TraceToDrawdata(cdxTrace, ref m_drawDataQ, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value, false, BASE_CODE_LENGTH_UPLINK);
                    m_codeDomainOvsfBarGraphIPhase.CData[0].DataSet(m_drawDataI, false, false, m_drawDataI.Length, 0);
                    m_codeDomainOvsfBarGraphQPhase.CData[0].DataSet(m_drawDataQ, false, false, m_drawDataQ.Length, 0);
                    SetupYScale();
                    RefreshAll();
                }));
            }
        }

        /// <summary>
        /// A span change needs only new X limits and labels; the bar data is unchanged.
        /// </summary>
        public void CodeSpanRange_ValueChanged(object sender, EventArgs e)
        {
            if (IsMobile())
            {
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
                {
                    SetupXScale();
                    RefreshAll();
                }));
            }
        }

        /// <summary>
        /// Updates only the bottom graph's label, in the same format OnTraceDataUpdate uses.
        /// </summary>
        public void ScrambleCode_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.UseExternalFormat = true;
                m_codeDomainOvsfBarGraphQPhase.ScrambleCode.FormatedString = "Scramble Code " + m_scrambleCode.Value.ToString();
            }));
        }

        #endregion Event handlers

        #region Resources

        /// <summary>
        /// Restores the symbol-width trace cleared by ReleaseResources; until then,
        /// OnTraceDataUpdate returns early.
        /// </summary>
        public void PrepareResources()
        {
            m_traceSymbolWidth = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceSymbolWidth);
        }

        /// <summary>
        /// Drops the cached arrays and the symbol-width trace, then releases both graphs' trace
        /// resources. AllocateArray receives the null arrays on the next update.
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

        #endregion Resources
	}
}
