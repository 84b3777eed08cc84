/*
 * Shows one code-domain bar graph, either Code Domain Power or Code Domain Error, built from trace
 * results read out of a shared data dictionary. The constructor creates and styles the graph, and
 * InitializeParameters must run next, because it looks up every parameter by name and then sets up
 * both axes. DrawResults does a full redraw: it builds per-code bar levels and colors, highlights
 * codes linked to the selected marker, and turns the chosen trace into bar heights. The Y-scale
 * and dirty-marker handlers each update only their own part. All graph changes go through
 * SafeBeginInvoke so they run on the control's UI thread.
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

using Keysight.SA.Data;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
     [DesignerCategory("")]
    public class RLCDPBarGraphIQCombined : ResultControl
    {
         /// <summary>
         /// The only child graph; it is created in InitializeComponent, so it is null until the
         /// constructor has called that method.
         /// </summary>
         private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraph;
        /// <summary>
        /// Chooses which trace GetCdxListValue reads and which title the graph shows.
        /// </summary>
        public enum BarGraphTraceType
        {
            CodeDomainPower = 0,
            CodeDomainError
        }

        /// <summary>
        /// InitializeComponent has to run first because it creates the graph that the Title and
        /// InitializeGraph calls use; the parameter fields stay null until InitializeParameters is
        /// called.
        /// </summary>
        public RLCDPBarGraphIQCombined(IDataDictionary data)
        {
            _data = data;
            InitializeComponent();
            m_barGraphTraceType = BarGraphTraceType.CodeDomainPower ;
            m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
            InitializeGraph();
        }

        /// <summary>
        /// Changes only the title and the source trace; nothing is redrawn until DrawResults or a
        /// Y-scale change runs.
        /// </summary>
        public void SetTraceType(BarGraphTraceType barGraphTraceType)
        {
            m_barGraphTraceType = barGraphTraceType;
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
            }
            else {
                m_codeDomainOvsfBarGraph.Title = "Code Domain Error";
            }
        }

        public const int BASE_CODE_LENGTH_DOWNLINK = 512;
        /// <summary>
        /// Used both as the BarBase handed to the graph and as the level passed to CalcBarValue for
        /// every bar.
        /// </summary>
        public const int MAX_CODE_LEVEL_DOWNLINK = 9;

        public const int BASE_CODE_LENGTH_UPLINK = 256;
        /// <summary>
        /// GetBaseCodeLength returns 16 or 32 codes, which sets the X-axis width and the minimum
        /// trace length DrawResults accepts.
        /// </summary>
        public const int SUBTYPE01_BASE_CODE_LENGTH_UPLINK = 16;
        public const int SUBTYPE23_BASE_CODE_LENGTH_UPLINK = 32;
        public const int DEFAULT_CODE_RANGE = 64;
        /// <summary>
        /// Number of vertical divisions; full bar height is one division times this count.
        /// </summary>
        public const int NUM_OF_DIVS = 10;

        #region Graph Setup

        // Setup the colors
        public void InitializeGraph()
        {
            // One data trace; IsXScaled is off because X positions come from XFirst and XDelta set
            // in SetupXScale.
            m_codeDomainOvsfBarGraph.CData.Count  = 1;
            m_codeDomainOvsfBarGraph.CData[0].IsXScaled = false;

            m_codeDomainOvsfBarGraph.CDraw.SetColor(m_drawColors);
            m_codeDomainOvsfBarGraph.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraph.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraph.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraph.CDraw.BarType = BarDrawType.Bar3d;
            m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors);
            // Called only after the colors, order and bar type are set on CDraw.
            m_codeDomainOvsfBarGraph.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.Single);
            m_codeDomainOvsfBarGraph.Graticule.XDivision = 1 ;
        }

        #region Colors
       private Color[] m_drawColors = new Color[] {
            Color.GreenYellow ,// Default trace color 
            Color.Cyan, // Highlight
            Color.LightSalmon,// Highlight by code
            Color.Beige  // muted color for area not being highlighted at this time
        };

        private Color[] m_altColors = new Color[] {
            Color.Red, // alt default
            Color.Violet // alt highlight
        };

        private int[] m_drawOrder = new int[] { 1, 0 };

        private Color[] m_barColors = new Color[] {
            Color.Yellow,
            Color.Red,
            Color.Blue,
            Color.LightBlue
        };
        #endregion

        private GraphDrawType[] m_graphType = new GraphDrawType[] {GraphDrawType.GraphBmap};

        #endregion

        #region Param Setup
        /// <summary>
        /// These fields are looked up by name in InitializeParameters; until then they are null,
        /// and the event and draw code dereferences them.
        /// </summary>
        protected IEnumParameter<RadioDevice> m_deviceSelection;
        protected IDoubleParameter m_yScaleDiv;
        protected IDoubleParameter m_yScaleRef;
        private IEnumParameter m_measType;
        private IEnumParameter m_SubType;
        private IEnumParameter m_codeOrder;
        private IIntParameter m_selectedMarker;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_consolidatedMarker;
        private IDoubleParameterArray m_markerAbsXArray;
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Its value only toggles the visibility of the graph's dirty marker.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;

        private BarGraphTraceType m_barGraphTraceType;
        /// <summary>
        /// Buffers kept across redraws and resized through AllocateArray; ReleaseResources sets
        /// them to null.
        /// </summary>
        private short[] m_bars;
        private int[] m_barToColors;
        private double[] m_drawData;

        /// <summary>
        /// The name suffix selects this graph's own Y scale division and reference parameters,
        /// while all other names are shared. The call ends by setting up both axes, so the device,
        /// subtype and scale parameters must exist by then.
        /// </summary>
        public void InitializeParameters(string name)
        {
            m_deviceSelection = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_yScaleDiv = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleDiv + name);
            m_yScaleRef = _data.SafeGet<IDoubleParameter>(RLNameStringDisplay.YScaleRef + name);
            m_measType = _data.SafeGet<IEnumParameter>("MeasType");
            m_SubType = _data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            m_codeOrder = _data.SafeGet<IEnumParameter>("CodeOrder");
            m_selectedMarker = _data.SafeGet<IIntParameter>(RLNameStringMarker.SelectedMarker);
            m_markerStateArray = _data.SafeGet<IBooleanParameterArray>(RLNameStringMarker.MarkerState);
            m_consolidatedMarker = _data.SafeGet<IBooleanParameter>(RLNameStringDisplay.ConsolidatedMarker);
            m_markerAbsXArray = _data.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerAbsXPosition);
            m_markerTraceArray = _data.SafeGet<IEnumParameterArray>(RLNameStringMarker.MarkerTrace);
            m_dirtyFlag = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_traceArray = _data.SafeGet<SAListParameterArray<double>>(RLNameStringResults.TraceArray);
            m_traceSymbolWidth = _data.SafeGet<IListParameter>(RLNameStringResults.TraceSymbolWidth);
            m_sresMeasOffsetSlotIndex = _data.SafeGet<IDoubleParameter>("MeasOffset");
            m_TimeSlot = _data.SafeGet<IIntParameter>(RLNameStringResults.FirstPcgIndex);
            m_CodeOrder = _data.SafeGet<IEnumParameter>("CodeOrder");

            SetupYScale();
            SetupXScale();
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            EventConnectionManager.Add(m_yScaleDiv, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged);
        }
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            EventConnectionManager.Remove(m_yScaleDiv);
            EventConnectionManager.Remove(m_yScaleRef);
            EventConnectionManager.Remove(m_dirtyFlag);
        }

        /// <summary>
        /// Runs both handlers once with a null sender so the scale and dirty marker match the
        /// current parameter values without waiting for a change event.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            YScaleRange_ValueChanged(null, EventArgs.Empty);

            DirtyFlag_ValueChanged(null, EventArgs.Empty);
        }

        protected override void InActivate()
        {
            base.InActivate();
        }

        #endregion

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
            this.m_codeDomainOvsfBarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Number;
            this.m_codeDomainOvsfBarGraph.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraph.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Number;
            this.m_codeDomainOvsfBarGraph.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraph.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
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
            this.m_codeDomainOvsfBarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Bar3d;
            this.m_codeDomainOvsfBarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar;
            this.m_codeDomainOvsfBarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_codeDomainOvsfBarGraph.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.SQUARE;
            this.m_codeDomainOvsfBarGraph.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.NONE;
            this.m_codeDomainOvsfBarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_codeDomainOvsfBarGraph.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.NONE;
            this.m_codeDomainOvsfBarGraph.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_codeDomainOvsfBarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraph.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraph.GridVisible = true;
            this.m_codeDomainOvsfBarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DOT;
            this.m_codeDomainOvsfBarGraph.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraph.GridXTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DOT;
            this.m_codeDomainOvsfBarGraph.GridYTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.IsChanged = false;
            this.m_codeDomainOvsfBarGraph.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraph.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraph.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraph.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NORMAL;
            this.m_codeDomainOvsfBarGraph.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.MkrVisible = false;
            this.m_codeDomainOvsfBarGraph.Name = "m_codeDomainOvsfBarGraph";
            this.m_codeDomainOvsfBarGraph.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LIN;
            this.m_codeDomainOvsfBarGraph.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraph.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.SCALED;
            this.m_codeDomainOvsfBarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LIN;
            this.m_codeDomainOvsfBarGraph.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraph.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.SCALED;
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

        #region Parameter Accessors

        public CodeDomainOvsfBarGraph CodeDomainOvsfGraph
        {
            get
            {
                return m_codeDomainOvsfBarGraph;
            }
        }

        /// <summary>
        /// True only when the device parameter is BTS; CodeSpanRange_ValueChanged acts only in that
        /// case.
        /// </summary>
        private bool IsBase()
        {
            if (m_deviceSelection.Value == RadioDevice.BTS)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Subtype01 gives 16 codes, Subtype02 and Subtype03 give 32, and any other subtype falls
        /// back to 16.
        /// </summary>
        private int GetBaseCodeLength()
        {
            int baseCodeLength = 0;
            switch((int)m_SubType.Value )
            {
                case (int)SubType.Subtype01:
                   baseCodeLength = SUBTYPE01_BASE_CODE_LENGTH_UPLINK;
                    break;
                case (int)SubType.Subtype02:
                case (int)SubType.Subtype03:
                    baseCodeLength = SUBTYPE23_BASE_CODE_LENGTH_UPLINK;
                    break;
                default:
                        baseCodeLength = SUBTYPE01_BASE_CODE_LENGTH_UPLINK;
                    break;
            }
            return baseCodeLength;
        }
        /// <summary>
        /// Turns trace values into bar heights measured up from the grid bottom: the full height
        /// (yDiv times numOfDivs) minus the clipped distance of the value below yRef. Example: yDiv
        /// 10 and 10 divisions give a full height of 100; with yRef 0, a value of -30 gives 100 -
        /// 30 = 70, and a value of -130 gives -30.
        /// </summary>
        private void TraceToDrawdata(ListValue traceListValue, ref double[] drawData, int numOfDivs, double yDiv, double yRef)
        {
            int baseCodeLength = 0;
            baseCodeLength = GetBaseCodeLength();
            // A missing or short trace fills baseCodeLength entries with -999, well under the
            // CScale minimum of 0, rather than leaving the last heights in place.
            if (traceListValue == null || (traceListValue.Length < baseCodeLength))
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, baseCodeLength);
                for (int i = 0; i < baseCodeLength; ++i)
                {
                    drawData[i] = -999;
                }
                return;
            }

            // The array takes the trace's full length, which can be longer than baseCodeLength.
            int codeRange = traceListValue.Length;

            WcdmaCommonUtil.AllocateArray(ref drawData, codeRange);
            for (int i = 0; i < codeRange; ++i)
            {
                drawData[i] =  (yDiv * numOfDivs )- WcdmaCommonUtil.ClipAsPositive((yRef - Convert.ToDouble(traceListValue[i])));
            }
        }
        /// <summary>
        /// True only for the PowerRelative measurement type; SetupYRefUnit uses it to choose dB
        /// rather than dBm.
        /// </summary>
        private bool IsRelative()
        {
            if ((RLMeasType)m_measType.Value == RLMeasType.PowerRelative)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void SetupYRefUnit()
        {
            if (IsRelative())
            {
                m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.Db;
            }
            else
            {
                m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.Dbm;
            }
        }

        /// <summary>
        /// The labelled range runs from yRef minus ten divisions up to yRef, while the internal
        /// CScale runs from 0 to the same span in the height units TraceToDrawdata produces.
        /// Example: 10 per division and ref 0 give a labelled range of -100 to 0 and a CScale of 0
        /// to 100.
        /// </summary>
        private void SetupYScale()
        {
            double yDiv = m_yScaleDiv.Value * NUM_OF_DIVS;
            double yRef = m_yScaleRef.Value;
            // Despite its name, this holds the bottom of the labelled range.
            double yMaxAxis = yRef - yDiv ;
            m_codeDomainOvsfBarGraph.SetUpYRange(yMaxAxis, yRef);

            m_codeDomainOvsfBarGraph.CScale.YMax = yDiv;
            m_codeDomainOvsfBarGraph.CScale.YMin = 0;
            m_codeDomainOvsfBarGraph.CScale.YStyle = YAxisType.SCALED;
            m_codeDomainOvsfBarGraph.YRef.Value = yRef;        
            SetupYRefUnit();
            SetupYDivScale();
        }

        /// <summary>
        /// Sets codes 0 to baseCodeLength-1, one per X step. The range passed to SetUpXRange goes
        /// one past the last code so the last bar gets a full slot. Example: 32 codes give a range
        /// of 0 to 32, edge labels 0 and 31, and a centre label of (0+31)/2 = 15.5, truncated to
        /// 15.
        /// </summary>
        private void SetupXScale()
        {
            double xMin = 0;
            double xMax = GetBaseCodeLength() - 1;
            double xStartPos = 0;
            double xDelta = 1;
            double setUpXLeft = 0;
            double setUpXRight = 0;            

            setUpXLeft=xMin;
            setUpXRight = xMax;

            m_codeDomainOvsfBarGraph.SetUpXRange(xMin, xMax + 1);

            m_codeDomainOvsfBarGraph.CScale.XStyle = XAxisType.SCALED;
            m_codeDomainOvsfBarGraph.CScale.LimitData = ScaleLimitType.Right ;
            m_codeDomainOvsfBarGraph.CScale.XDataMax = xMax;
            m_codeDomainOvsfBarGraph.CScale.XDataMin = xMin;
            m_codeDomainOvsfBarGraph.CData[0].XFirst = xStartPos;
            m_codeDomainOvsfBarGraph.CData[0].XDelta = xDelta;

            m_codeDomainOvsfBarGraph.XLeftText.Value = setUpXLeft;
            m_codeDomainOvsfBarGraph.XRightText.Value = setUpXRight;
            m_codeDomainOvsfBarGraph.XCenterText.Value = (int) (( setUpXLeft + setUpXRight)/2.0);
        }

        /// <summary>
        /// Builds YDivision+1 labels that step down one division at a time from yRef. Example: ref
        /// 0, 10 per division and 10 divisions give 0, -10, … down to -100.
        /// </summary>
        private void SetupYDivScale()
        {
            double yRef = m_yScaleRef.Value;
            double yDiv = m_yScaleDiv.Value;

            m_codeDomainOvsfBarGraph.Graticule.AnnotUnit = "";
            double[] annotValues = new double[m_codeDomainOvsfBarGraph.Graticule.YDivision + 1];
            for (int i = 0; i < annotValues.Length; i++)
            {
                annotValues[i] = yRef - yDiv * i;
            }
            m_codeDomainOvsfBarGraph.Graticule.YAnnotValues = annotValues;
        }


        #endregion
        
        #region Drawing
        /// <summary>
        /// Picks the Cdp trace for power and the CodeDomainError trace otherwise, matching the
        /// title set in SetTraceType.
        /// </summary>
        private ListValue GetCdxListValue()
        {
            ListValue cdxListValue;
            if (m_barGraphTraceType == BarGraphTraceType.CodeDomainPower)
            {
                cdxListValue = m_traceArray[(int)RLTraceType.Cdp].Value;
            }
            else
            {
                cdxListValue = m_traceArray[(int)RLTraceType.CodeDomainError].Value;
            }
            return cdxListValue;
        }

        /// <summary>
        /// Leaves the graph as it was when the symbol width parameter is missing, or when any of
        /// the three traces is null or shorter than baseCodeLength.
        /// </summary>
        public void DrawResults()
        {
            if (m_traceSymbolWidth == null || m_traceSymbolWidth.Value == null)
            {
                return;
            }

            ListValue codeClassTraceListValue = m_traceArray[(int)RLTraceType.CodeClass].Value;
            ListValue spreadCodeTraceListValue = m_traceSymbolWidth.Value;
            ListValue traceListValue = GetCdxListValue();

            int baseCodeLength = GetBaseCodeLength();
            if ((codeClassTraceListValue == null) || (spreadCodeTraceListValue == null) || (traceListValue == null))
            {
                return;
            }

            if (codeClassTraceListValue.Length < baseCodeLength || spreadCodeTraceListValue.Length < baseCodeLength || traceListValue.Length < baseCodeLength)
            {
                return;
            }

            // The code class trace sets how many bars are built, so it may be longer than the X
            // axis.
            int codeRange = codeClassTraceListValue.Length;
            if (codeRange < baseCodeLength)
            {
                return;
            }

            WcdmaCommonUtil.AllocateArray(ref m_bars, codeRange);
            WcdmaCommonUtil.AllocateArray(ref m_barToColors, codeRange);
            // In Walsh order every bar gets the same level, 1; otherwise each code's level comes
            // from its symbol width entry. The color index starts as the code's class value.
            for (int i = 0; i < codeRange; ++i)
            {
                if ((CodeOrder)m_codeOrder.Value == CodeOrder.Walsh)
                {
                    m_bars[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_DOWNLINK, 1);
                }
                else
                {
                    m_bars[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL_DOWNLINK, Convert.ToInt32(spreadCodeTraceListValue[i]));
                }
                m_barToColors[i] = Convert.ToInt32(codeClassTraceListValue[i]);
            }

            // All codes of the same set of channel
            if ((m_codeDomainOvsfBarGraph.Markers.SelectedMarkerNum == m_selectedMarker.Value) &&
                (m_markerStateArray[m_selectedMarker.Value - 1].Value) &&
                ((CodeOrder)m_codeOrder.Value == CodeOrder.Walsh) &&
                (m_consolidatedMarker.Value))
            {
                // Marker parameters are 1-based and the parameter arrays are 0-based, so every
                // index here subtracts 1.
                var traceType = (RLMarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value;
                // Highlights appear only when the marker's trace matches the trace this graph
                // shows, judged by the graph's Name.
                if ((m_codeDomainOvsfBarGraph.Name == RLNameStringDisplay.GraphCodeDomainPower && traceType == RLMarkerTrace.CodeDomainPower) ||
                    (m_codeDomainOvsfBarGraph.Name == RLNameStringDisplay.GraphCodeDomainError && traceType == RLMarkerTrace.CodeDomainError))
                {

                    // The marker's X position is truncated to a code index and must fall on the X
                    // axis.
                    int markerX = (int)m_markerAbsXArray[m_selectedMarker.Value - 1].Value;
                    if ((markerX >= 0) && (markerX < GetBaseCodeLength()))
                    {
                        int codeClass = Convert.ToInt32(spreadCodeTraceListValue[markerX]);

                        // A value of 1 or less means no linked codes, so nothing is highlighted.
                        if (codeClass > 1)
                        {
                            var codeClassTrraceListValue = m_traceArray[(int)RLTraceType.SpreadCode].Value;
                            int spreadCode = Convert.ToInt32(codeClassTrraceListValue[markerX]);
                            // The level from the spread code is used as the stride between linked
                            // codes.
                            int codeLevel = CalculateUtil.GetCodeLevel(spreadCode);
                            m_barToColors[markerX] = (int)BarGraphCodeHighlightedColor.Selected;
                            // Marks codeClass-1 further codes, each codeLevel apart, wrapping
                            // modulo baseCodeLength. Example: codeClass 4, stride 4, markerX 14
                            // and 16 codes give (14+4)%16=2, then 6 and 10.
                            for (int j = 1; j < codeClass; j++)
                            {
                                int index = (markerX + j * codeLevel) % GetBaseCodeLength();
                                m_barToColors[index] = (int)BarGraphCodeHighlightedColor.Same;
                            }
                        }
                    }
                }
            }
            // The reused buffers are handed to the graph, so later draws overwrite what the graph
            // holds.
            m_codeDomainOvsfBarGraph.CData.Bars = m_bars;
            m_codeDomainOvsfBarGraph.CData.BarBase = (short)MAX_CODE_LEVEL_DOWNLINK;
            m_codeDomainOvsfBarGraph.CData.BarToColors = m_barToColors;

            // Heights are recomputed from the current scale values, so a redraw also picks up any
            // scale change.
            TraceToDrawdata(traceListValue, ref m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value);

            m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);


            m_codeDomainOvsfBarGraph.SlotNumberText.UseExternalFormat = true;
            // The slot is the measurement offset plus the first PCG index, shown modulo 16.
            // Example: 3 + 14 = 17 shows as Slot#1.
            float slotNumber = (float)m_sresMeasOffsetSlotIndex.Value + m_TimeSlot.Value;
            m_codeDomainOvsfBarGraph.SlotNumberText.FormatedString = "Slot#" + (slotNumber % 16);

            m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
            // Reads the same "CodeOrder" parameter as m_codeOrder, cast to CodeOrderType, to label
            // the graph Ovsf or Walsh.
            if ((CodeOrderType)m_CodeOrder.Value == CodeOrderType.OVSF)
            {
                m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Ovsf";
            }
            else
            {
                m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Walsh";
            }

            m_codeDomainOvsfBarGraph.ScrambleCodeOfs.Visible = false;
            // The unit and X axis are set again on each draw, so measurement type or subtype
            // changes show without calling InitializeParameters again.
            SetupYRefUnit();
            SetupXScale();

            m_codeDomainOvsfBarGraph.Invalidate();
            RefreshAll();
        }

        public event EventHandler TraceRefreshed;

        private delegate void RefreshAllDel();
        /// <summary>
        /// Posted to the graph's UI thread; display and data are refreshed before TraceRefreshed is
        /// raised, so handlers see the updated graph.
        /// </summary>
        private void RefreshAll()
        {
            ControlsHelper.SafeBeginInvoke(this.m_codeDomainOvsfBarGraph, new MethodInvoker(
            delegate()
            {
                this.m_codeDomainOvsfBarGraph.Refresh(RefreshType.Display);
                this.m_codeDomainOvsfBarGraph.Refresh(RefreshType.Data);
                if (this.TraceRefreshed != null)
                {
                    this.TraceRefreshed(this, EventArgs.Empty);
                }
            }));
        }


        private delegate void TraceUpdateDel(object sender, EventArgs e);

        /// <summary>
        /// Acts only on RefreshEventArgs whose type is "TraceResults"; it repaints without
        /// rebuilding bars or heights, which only DrawResults does.
        /// </summary>
        public void OnRefresh(object sender, EventArgs e)
        {
            var rea = e as RefreshEventArgs;
            if (rea != null)
            {
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                    delegate()
                    {
                        switch (rea.RefreshType)
                        {
                            case "TraceResults":
                                RefreshAll();
                                break;
                        }
                    }));
            }
        }

        private delegate void ValueChangedDel(object sender, EventArgs e);
        /// <summary>
        /// Rescales and recomputes the heights but keeps the existing bar levels and colors; if the
        /// trace is missing, the -999 placeholder heights are drawn.
        /// </summary>
        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                this.SetupYScale();

                ListValue cdxListValue = GetCdxListValue();
                TraceToDrawdata(cdxListValue, ref m_drawData, NUM_OF_DIVS, 
                    m_yScaleDiv.Value, m_yScaleRef.Value);
                m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);
                RefreshAll();
            }));
        }

        /// <summary>
        /// Only rebuilds the X axis, and only for the BTS device.
        /// </summary>
        public void CodeSpanRange_ValueChanged(object sender, EventArgs e)
        {
            if (IsBase())
            {
                ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                    delegate()
                    {
                        SetupXScale();
                        RefreshAll();
                    }));
            }
        }

        /// <summary>
        /// Shows or hides the graph's dirty marker to follow the flag, on the UI thread.
        /// </summary>
        private void DirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                m_codeDomainOvsfBarGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_codeDomainOvsfBarGraph.Invalidate();
            }));
        }

        private IListParameter m_traceSymbolWidth;
        private IDataDictionary _data;
       

        private SAListParameterArray<double> m_traceArray;

        private IDoubleParameter m_sresMeasOffsetSlotIndex;

        private IIntParameter m_TimeSlot;
        private IEnumParameter m_CodeOrder;
        /// <summary>
        /// Fetches the symbol width parameter again; after ReleaseResources, DrawResults exits
        /// early until this has run.
        /// </summary>
        public void PrepareResources()
        {
            m_traceSymbolWidth = _data.SafeGet<IListParameter>(RLNameStringResults.TraceSymbolWidth);
        }

        /// <summary>
        /// Drops the draw buffers and the symbol width reference and releases the graph's trace
        /// resources; PrepareResources is needed before full redraws work again.
        /// </summary>
        public void ReleaseResources()
        {
            m_bars = null;
            m_barToColors = null;
            m_drawData = null;
            m_traceSymbolWidth = null;

            m_codeDomainOvsfBarGraph.Traces.ReleaseResources();
        }


        #endregion
        
    }
}
