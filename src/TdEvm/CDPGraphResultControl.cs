/*
 * Draws a code domain power bar graph for 16 codes from three list parameters in the measurement's
 * data dictionary. The constructor builds the graph, and Initialize must then run once: it stores
 * the measurement and display, configures the graph's colours and bars, looks up the parameters,
 * and subscribes to the view's trace updates and to three display flags. Each trace update is
 * forwarded through ControlsHelper.SafeBeginInvoke to the parameterless OnResultsUpdated. That
 * method builds bar widths and colour indices, sets the Y and X scales, converts powers to heights
 * above the bottom grid line, hands them to the graph and raises TraceRefreshed. Dispose removes
 * the subscriptions, and ReleaseResources drops the cached arrays.
 */
namespace Agilent.SA.Measurements.TdEvm
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Agilent.SA.Types;
    using Agilent.SA.Graph;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Utils;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Dsp;

    #endregion
    using Agilent.SA.Measurements.DemodMeasUtil;

    [DesignerCategory("")]
    public class CDPGraphResultControl : ResultControl
    {
        private CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraph;

        /// <summary>
        /// Its length (4) also sets the graph's NumOfTraces in InitializeGraph.
        /// </summary>
        private Color[] m_drawColors = { Color.GreenYellow, Color.Cyan, Color.LightSalmon, Color.Beige };
        private Color[] m_altColors = { Color.Red, Color.Violet };
        private int[] m_drawOrder = { 1, 0 };
        private Color[] m_barColors = { Color.Yellow, Color.Red };
        /// <summary>
        /// Number of vertical divisions; the Y range, the height conversion and the draw data all
        /// span NUM_OF_DIVS times the Y per-division value.
        /// </summary>
        private static readonly int NUM_OF_DIVS = 10;
        /// <summary>
        /// The code count is 1 &lt;&lt; MAX_CODE_LEVEL, which is 16, and the same value is passed
        /// as the graph's BarBase.
        /// </summary>
        private static readonly int MAX_CODE_LEVEL = 4;

        private CDPView m_parentView;

        private System.ComponentModel.Container components;

        private delegate void TraceUpdateDel(object sender, EventArgs e);

        private IEvmMeasurement m_parentMeas;
        private IDataDictionary m_data;
        private IEvmViewContainer m_parentDisplay;
        public event EventHandler TraceRefreshed;

        private Agilent.SA.Graph.DrawEngine.GraphDrawType[] m_graphType = new Agilent.SA.Graph.DrawEngine.GraphDrawType[] { Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar };

        /// <summary>
        /// Per-update buffers kept as fields and passed by ref to WcdmaCommonUtil.AllocateArray;
        /// ReleaseResources sets them back to null.
        /// </summary>
        short[] m_bars;
        int[] m_barToColors;
        double[] m_drawData;

        // result
        SAListParameter<double> m_displayCdpVector;
        /// <summary>
        /// Per-code values that are rounded to int and used as each bar's colour index.
        /// </summary>
        SAListParameter<double> m_displayCdActiveFlagVector;
        /// <summary>
        /// Per-code bar widths that are rounded to int and turned into bar values with
        /// MAX_CODE_LEVEL.
        /// </summary>
        SAListParameter<double> m_displayCdpBarWidthVector;

        // vars
        IIntParameter m_scrambleCode;
        IEnumParameter m_timeSlot;

        // scale & graph setup
        IRelativeAmplitudeParameter m_yScaleDiv;
        IDoubleParameter m_yScaleRef;
        IEnumParameter m_yScaleRefPos;
        IIntParameter m_xScaleDiv;
        IIntParameter m_xScaleRef;
        IEnumParameter m_xScaleRefPos;
        IBooleanParameter m_normalize;
        IBooleanParameter m_dirtyMarkerFlag;
        IBooleanParameter m_screenAnnoOn;
        IBooleanParameter m_graticuleOn;

        /// <summary>
        /// The view is stored here so that InitializeParameters can subscribe to its
        /// TraceUpdateEvent and Dispose can unsubscribe. InitializeComponent must run first because
        /// it creates the graph that the next lines configure.
        /// </summary>
        public CDPGraphResultControl(CDPView view)
        {
            m_parentView = view;

            InitializeComponent();

            m_codeDomainOvsfBarGraph.Graticule.XDivision = 1;

            this.DefaultGraph = m_codeDomainOvsfBarGraph;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_parentView.TraceUpdateEvent -= OnResultsUpdated;

                // m_parentDisplay is set only by Initialize, so a control disposed without
                // Initialize has no connections to remove.
                if (m_parentDisplay != null)
                {
                    m_parentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, OnScreenAnnoUpdated, "ValueChanged");
                    m_parentDisplay.EventConnectionManager.Remove(m_graticuleOn, OnGraticuleUpdated, "ValueChanged");
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// m_data must be assigned before InitializeParameters and InitializeResults, because both
        /// read every parameter from it.
        /// </summary>
        public void Initialize(IEvmMeasurement parent, IEvmViewContainer display)
        {
            m_parentMeas = parent;
            m_data = m_parentMeas.DataDictionary;
            m_parentDisplay = display;

            m_codeDomainOvsfBarGraph.Title = "Code Domain Power";

            InitializeGraph();
            InitializeParameters();
            InitializeResults();
        }

        private void InitializeGraph()
        {
            // A single data set holds all 16 code powers, and its X positions come from XFirst and
            // XDelta, which SetupXScale sets.
            m_codeDomainOvsfBarGraph.CData.Count = 1;
            m_codeDomainOvsfBarGraph.CData[0].IsXScaled = false;
            m_codeDomainOvsfBarGraph.CDraw.SetColor(m_drawColors);
            m_codeDomainOvsfBarGraph.CDraw.SetAltColors(m_altColors);
            m_codeDomainOvsfBarGraph.CDraw.Order = m_drawOrder;
            m_codeDomainOvsfBarGraph.NumOfTraces = m_drawColors.Length;
            m_codeDomainOvsfBarGraph.CDraw.SetGraphType(m_graphType);
            m_codeDomainOvsfBarGraph.CDraw.BarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Bar;
            m_codeDomainOvsfBarGraph.CDraw.SetBarColors(m_barColors);

            // Runs after the colours, bar type and bar colours are set.
            m_codeDomainOvsfBarGraph.InitializeGraph(CodeDomainOvsfBarGraph.IqPhaseGraphType.Phase1Phase2);

            m_codeDomainOvsfBarGraph.Graticule.XMarginLeft = 40;

            // set Y side annotation display format
            for (int i = 0; i < m_codeDomainOvsfBarGraph.Graticule.YDivision; i++)
            {
                // Shows Y side annotations with one decimal place.
                m_codeDomainOvsfBarGraph.Graticule.YSideAnnotation[i].FormatType = "F1";
            }
        }

        private void InitializeParameters()
        {
            m_parentView.TraceUpdateEvent += OnResultsUpdated;

            m_yScaleDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCdp");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefCdp");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCdp");
            m_xScaleDiv = m_data.SafeGet<IIntParameter>("XScaleDivCdp");
            m_xScaleRef = m_data.SafeGet<IIntParameter>("XScaleRefCdp");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCdp");
            m_scrambleCode = m_data.SafeGet<IIntParameter>("Scramble Code");
            m_timeSlot = m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_normalize = m_data.SafeGet<IBooleanParameter>("Normalize");

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Registered through the display's connection manager, so Dispose can remove it with
            // the same parameter, handler and "ValueChanged" event name.
            m_parentDisplay.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);

            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_graticuleOn = m_data.SafeGet<IBooleanParameter>("Cdp Graticule On");
            
            m_parentDisplay.EventConnectionManager.Add(m_screenAnnoOn, OnScreenAnnoUpdated);
            m_parentDisplay.EventConnectionManager.Add(m_graticuleOn, OnGraticuleUpdated);
        }

        private void InitializeResults()
        {
            m_displayCdpVector = m_data.SafeGet<SAListParameter<double>>("Display CDP Vector");
            m_displayCdActiveFlagVector = m_data.SafeGet<SAListParameter<double>>("Display CD Active Flag Vector");
            m_displayCdpBarWidthVector = m_data.SafeGet<SAListParameter<double>>("Display CDP Bar Width Vector");
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates m_codeDomainOvsfBarGraph and sets its default look; nothing may use the graph
        /// before this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_codeDomainOvsfBarGraph = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(728, 312);
            // 
            // m_codeDomainOvsfBarGraph
            // 
            this.m_codeDomainOvsfBarGraph.AllowDrop = true;
            this.m_codeDomainOvsfBarGraph.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraph.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Set;
            this.m_codeDomainOvsfBarGraph.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraph.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Set;
            this.m_codeDomainOvsfBarGraph.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraph.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_codeDomainOvsfBarGraph.DataAsStrings = new string[] { ""};
            this.m_codeDomainOvsfBarGraph.DataCount = 6;
            this.m_codeDomainOvsfBarGraph.DataXUnit = "";
            this.m_codeDomainOvsfBarGraph.DataYUnit = "";
            this.m_codeDomainOvsfBarGraph.DebugMask = 0;
            this.m_codeDomainOvsfBarGraph.DebugName = "";
            this.m_codeDomainOvsfBarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_codeDomainOvsfBarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_codeDomainOvsfBarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Bar;
            this.m_codeDomainOvsfBarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Stick;
            this.m_codeDomainOvsfBarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Clip;
            this.m_codeDomainOvsfBarGraph.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.FreePoint;
            this.m_codeDomainOvsfBarGraph.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Cross;
            this.m_codeDomainOvsfBarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_codeDomainOvsfBarGraph.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            this.m_codeDomainOvsfBarGraph.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Line;
            this.m_codeDomainOvsfBarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraph.GridText = new string[] { ""};
            this.m_codeDomainOvsfBarGraph.GridVisible = true;
            this.m_codeDomainOvsfBarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Major;
            this.m_codeDomainOvsfBarGraph.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraph.GridXTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Major;
            this.m_codeDomainOvsfBarGraph.GridYTicks = ((short)(10));
            this.m_codeDomainOvsfBarGraph.IsChanged = false;
            this.m_codeDomainOvsfBarGraph.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraph.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraph.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraph.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_codeDomainOvsfBarGraph.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.MkrVisible = false;
            this.m_codeDomainOvsfBarGraph.Name = "m_codeDomainOvsfBarGraph";
            this.m_codeDomainOvsfBarGraph.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_codeDomainOvsfBarGraph.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraph.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_codeDomainOvsfBarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinearLeft;
            this.m_codeDomainOvsfBarGraph.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraph.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_codeDomainOvsfBarGraph.SelectedMarker = 1;
            this.m_codeDomainOvsfBarGraph.SelectedTrace = 1;
            this.m_codeDomainOvsfBarGraph.Size = new System.Drawing.Size(728, 312);
            this.m_codeDomainOvsfBarGraph.TabIndex = 1;
            this.m_codeDomainOvsfBarGraph.Text = "";
            this.m_codeDomainOvsfBarGraph.Title = "Code Domain Power";
            this.m_codeDomainOvsfBarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_codeDomainOvsfBarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_codeDomainOvsfBarGraph.YCenter = null;
            // 
            // CDPGraphResultControl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.m_codeDomainOvsfBarGraph);
            this.Name = "CDPGraphResultControl";
            this.Size = new System.Drawing.Size(728, 312);
            this.Controls.SetChildIndex(this.m_codeDomainOvsfBarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }


        #endregion

        public void OnResultsUpdated(object sender, EventArgs e)
        {
            // Does no graph work itself; it forwards to the parameterless overload through
            // SafeBeginInvoke, the same route the flag handlers use to change the graph.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(OnResultsUpdated));
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                // Shows or hides the graph's dirty marker to match the flag, then repaints only
                // the graph.
                m_codeDomainOvsfBarGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_codeDomainOvsfBarGraph.Invalidate(false);
            }));
        }

        public void OnScreenAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                m_codeDomainOvsfBarGraph.AnnotationOn = m_screenAnnoOn.Value;
            }));
        }

        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
            {
                m_codeDomainOvsfBarGraph.GraticuleOn = m_graticuleOn.Value;
            }));
        }

        /// <summary>
        /// Returns without changing the graph if any result parameter or value is null or has fewer
        /// than 16 entries, so the last drawn trace stays on screen.
        /// </summary>
        public void OnResultsUpdated()
        {
            bool bar = true;

            int totalCodes = 1 << MAX_CODE_LEVEL;

            if (m_displayCdActiveFlagVector == null || m_displayCdpBarWidthVector == null || m_displayCdpVector == null) return;

            var cdActiveFlagVector = m_displayCdActiveFlagVector.Value;
            var cdpBarWidthVector = m_displayCdpBarWidthVector.Value;
            var cdpVector = m_displayCdpVector.Value;
            if (cdActiveFlagVector == null || cdpBarWidthVector == null || cdpVector == null ||
                cdActiveFlagVector.Length < totalCodes || cdpBarWidthVector.Length < totalCodes || cdpVector.Length < totalCodes)
                return;

            // Prepare the cdp-bar datasets
            WcdmaCommonUtil.AllocateArray(ref m_bars, totalCodes);
            WcdmaCommonUtil.AllocateArray(ref m_barToColors, totalCodes);

            // CDP-Bars
            for (int i = 0; i < totalCodes; i++)
            {
                // Convert.ToInt32 rounds the width to the nearest integer, with ties going to the
                // even value: 2.5 becomes 2 and 3.5 becomes 4.
                m_bars[i] = WcdmaCommonUtil.CalcBarValue(MAX_CODE_LEVEL, Convert.ToInt32(cdpBarWidthVector[i]));
                // bar is always true here, so every bar takes its colour index from the rounded
                // active flag.
                m_barToColors[i] = bar ? Convert.ToInt32(cdActiveFlagVector[i]) : 0;
            }

            m_codeDomainOvsfBarGraph.CData.Bars = m_bars;
            // The bar base is the same code level used to compute the bar values.
            m_codeDomainOvsfBarGraph.CData.BarBase = (short)MAX_CODE_LEVEL;
            m_codeDomainOvsfBarGraph.CData.BarToColors = m_barToColors;

            // Sets CScale Y to 0..NUM_OF_DIVS*div, the same span into which TraceToDrawdata
            // converts the powers.
            SetupYScale();
            SetupXScale();

            // The length check above guarantees at least 16 entries, so TraceToDrawdata always
            // takes its conversion branch on this path.
            TraceToDrawdata(cdpVector, ref m_drawData, NUM_OF_DIVS, m_yScaleDiv.Value, m_yScaleRef.Value);

            m_codeDomainOvsfBarGraph.CData[0].DataSet(m_drawData, false, false, m_drawData.Length, 0);
            
            // Raised after the new data is set but before the slot and scramble code texts are
            // updated.
            if (TraceRefreshed != null)
            {
                TraceRefreshed(m_codeDomainOvsfBarGraph, EventArgs.Empty);
            }

            m_codeDomainOvsfBarGraph.SlotNumberText.UseExternalFormat = true;
            m_codeDomainOvsfBarGraph.SlotNumberText.FormatedString = m_timeSlot.Value.ToString();
            m_codeDomainOvsfBarGraph.ScrambleCodePri.UseExternalFormat = true;
            m_codeDomainOvsfBarGraph.ScrambleCodePri.FormatedString = "Scramble Code " + m_scrambleCode.Value;
            m_codeDomainOvsfBarGraph.ScrambleCodeOfs.UseExternalFormat = true;
            m_codeDomainOvsfBarGraph.ScrambleCodeOfs.FormatedString = "";

            m_codeDomainOvsfBarGraph.Invalidate(false);
        }

        // convert the trace data into draw data
        private void TraceToDrawdata(ListValue traceListValue, 
            ref double[] drawData, int numOfDivs, double yDiv, double yRef)
        {
            var totalCodes = 1 << MAX_CODE_LEVEL;
            // A null or short trace yields 16 values of negative infinity instead of a partial
            // trace.
            if (traceListValue == null || traceListValue.Length < totalCodes)
            {
                WcdmaCommonUtil.AllocateArray(ref drawData, totalCodes);

                // fill the drawdata as -inf
                for (int i = 0; i < totalCodes; i++)
                {
                    drawData[i] = double.NegativeInfinity;
                }
            }
            else
            {
                // convert to display data
                WcdmaCommonUtil.AllocateArray(ref drawData, totalCodes);

                for (int i = 0; i < totalCodes; i++)
                {
                    // Each code's power becomes a height above the bottom grid line, based on the
                    // current reference position.
                    drawData[i] = GetYValue(yDiv, yRef, numOfDivs, Convert.ToDouble(traceListValue[i]));
                }
            }
        }

        /// <summary>
        /// Returns a height measured up from the bottom grid line, with a maximum of
        /// yDiv*numOfDivs. Example for TopGrid with yRef 0, yDiv 10 and 10 divisions: a value of
        /// -30 gives 100 - 30 = 70. For CenterGrid the top line is yRef + 50, so -30 gives 100 - 80
        /// = 20. A value more than ten divisions below the top line gives a negative height.
        /// </summary>
        private double GetYValue(double yDiv, double yRef, int numOfDivs, double yValue)
        {
            double displayedYValue;
            switch (m_yScaleRefPos.Value)
            {
                // Any reference position not listed is treated as TopGrid.
                default:
                case YRefPosition.TopGrid:
                    // above top line => clipped to 0
                    displayedYValue = yDiv * numOfDivs 
                        - WcdmaCommonUtil.ClipAsPositive(yRef - yValue);

                    break;

                case YRefPosition.CenterGrid:
                    displayedYValue = yDiv * numOfDivs 
                        - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs / 2.0 - yValue);
                    break;

                case YRefPosition.BottomGrid:
                    // below bottom line => clipped to numOfDivs
                    displayedYValue = yDiv * numOfDivs 
                        - WcdmaCommonUtil.ClipAsPositive(yRef + yDiv * numOfDivs - yValue);
                    break;
            }

            return displayedYValue;
        }

        
        /// <summary>
        /// The absolute range passed to SetUpYRange follows the reference position. Example for
        /// CenterGrid with reference -20 and division 10: yMax = -20 + 50 = 30 and yMin = 30 - 100
        /// = -70. There is no default case, so another position keeps the TopGrid values set above
        /// the switch.
        /// </summary>
        private void SetupYScale()
        {
            double yMax = m_yScaleRef.Value;
            double yMin = yMax - NUM_OF_DIVS * m_yScaleDiv.Value;
            bool normalize = m_normalize.Value;

            switch (m_yScaleRefPos.Value)
            {
                case YRefPosition.TopGrid:
                    yMax = m_yScaleRef.Value;
                    yMin = yMax - NUM_OF_DIVS * m_yScaleDiv.Value;
                    break;

                case YRefPosition.CenterGrid:
                    yMax = m_yScaleRef.Value + NUM_OF_DIVS * m_yScaleDiv.Value / 2.0;
                    yMin = yMax - NUM_OF_DIVS * m_yScaleDiv.Value;
                    break;

                case YRefPosition.BottomGrid:
                    yMax = m_yScaleRef.Value + NUM_OF_DIVS * m_yScaleDiv.Value;
                    yMin = yMax - NUM_OF_DIVS * m_yScaleDiv.Value;
                    break;
            }

            // sets range between yMin to yMax on the CDP bar graph
            m_codeDomainOvsfBarGraph.SetUpYRange(yMin, yMax);

            // The drawing scale is relative (0..NUM_OF_DIVS*div) and matches the heights from
            // GetYValue, not the absolute values.
            m_codeDomainOvsfBarGraph.CScale.YMax = NUM_OF_DIVS * (double)m_yScaleDiv.Value;
            m_codeDomainOvsfBarGraph.CScale.YMin = 0;

            m_codeDomainOvsfBarGraph.CScale.YStyle = YAxisType.Linear;

            m_codeDomainOvsfBarGraph.YRef.Value = m_yScaleRef.Value;
            // With Normalize on, the reference is labelled in dB; otherwise it is labelled in dBm.
            if (normalize) m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.Db;
            else m_codeDomainOvsfBarGraph.YRef.UnitType = YUnitType.Dbm;

            SetupYDivScale();
        }

        /// <summary>
        /// Finds the first visible code from the reference and its position; the window is one X
        /// division wide in codes. Example for Center with reference 8 and division 16: xMin = 8 -
        /// 8 = 0 and xMax = 15. Integer division means a division of 15 gives 7 for the half.
        /// </summary>
        private void SetupXScale()
        {
            int xMin = 0, xMax;
            double xFirst = 0, xDelta = 1;

            switch (m_xScaleRefPos.Value)
            {
                default:
                case XRefPositionIQ.Left:
                    xMin = m_xScaleRef.Value;
                    break;

                case XRefPositionIQ.Center:
                    xMin = m_xScaleRef.Value - m_xScaleDiv.Value / 2;
                    break;

                case XRefPositionIQ.Right:
                    xMin = m_xScaleRef.Value - m_xScaleDiv.Value;
                    break;
            }

            xMax = xMin + m_xScaleDiv.Value - 1;

            // The range ends one past the last shown code, while XDataMax below stays at the last
            // code.
            m_codeDomainOvsfBarGraph.SetUpXRange(xMin, xMax + 1);

            m_codeDomainOvsfBarGraph.CScale.XStyle = XAxisType.Linear;
            m_codeDomainOvsfBarGraph.CScale.LimitData = ScaleLimitType.DataMax;

            m_codeDomainOvsfBarGraph.CScale.XDataMax = xMax;
            m_codeDomainOvsfBarGraph.CScale.XDataMin = xMin;
                    
            // the xFirst & xDelta are for Write Data
            m_codeDomainOvsfBarGraph.CData[0].XFirst = xFirst;
            m_codeDomainOvsfBarGraph.CData[0].XDelta = xDelta;
                    
            m_codeDomainOvsfBarGraph.XLeftText.Visible = false;
            m_codeDomainOvsfBarGraph.XRightText.Visible = false;
            m_codeDomainOvsfBarGraph.XCenterText.Visible = false;
        }

        /// <summary>
        /// Labels the Y grid from the top line down in steps of one division, giving YDivision + 1
        /// values. Example for TopGrid with reference 0, division 10 and 10 divisions: 0, -10, ...,
        /// -100. The missing default keeps yTop at the reference.
        /// </summary>
        private void SetupYDivScale()
        {
            double yMax = m_yScaleRef.Value;
            double yDiv = m_yScaleDiv.Value;
            double yTop = yMax;

            switch (m_yScaleRefPos.Value)
            {
                case YRefPosition.TopGrid:
                    yTop = yMax;
                    break;

                case YRefPosition.CenterGrid:
                    yTop = yMax + NUM_OF_DIVS * yDiv / 2;
                    break;

                case YRefPosition.BottomGrid:
                    yTop = yMax + NUM_OF_DIVS * yDiv;
                    break;
            }

            m_codeDomainOvsfBarGraph.Graticule.AnnotUnit = "";

            double[] yAnnotationValues;
            yAnnotationValues = new double[m_codeDomainOvsfBarGraph.Graticule.YDivision + 1];

            for (int i = 0; i < yAnnotationValues.Length; i++)
            {
                yAnnotationValues[i] = yTop - yDiv * i;
            }
           
            m_codeDomainOvsfBarGraph.Graticule.YAnnotValues = yAnnotationValues;
        }

        public CodeDomainOvsfBarGraph CodeDomainGraph
        {
            get { return m_codeDomainOvsfBarGraph; }
        }

        public void PrepareResources()
        {
            
        }

        /// <summary>
        /// Drops the cached bar, colour and draw arrays and asks the graph's traces to release
        /// their own resources.
        /// </summary>
        public void ReleaseResources()
        {
            m_bars = null;
            m_barToColors = null;
            m_drawData = null;

            m_codeDomainOvsfBarGraph.Traces.ReleaseResources();
        }
    }
}
