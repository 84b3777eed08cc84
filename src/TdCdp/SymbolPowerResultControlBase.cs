namespace Agilent.SA.Measurements.TdCdp
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.Common.MemoryManager;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.MemoryManager;
    using Agilent.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.Util;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using IDataObject = Keysight.SA.Data.IDataObject;
    using Agilent.SA.Application.MemoryManager.Implementation;

    /// <summary>
    /// Class which defines the base class of SymbolPower Result Control.
    /// </summary> 
    [DesignerCategory("")]
    public class SymbolPowerResultControlBase : ResultControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SymbolPowerResultControlBase class.
        /// </summary>
        public SymbolPowerResultControlBase()
        {
            // The graph is created inside InitializeComponent, so it must run before the graph is
            // assigned as DefaultGraph.
            this.InitializeComponent();
            this.DefaultGraph = this.m_cdpTimeDomainGraph;
            this.Name = "Symbol Power Result Control";
        }

        #endregion

        #region Private Members

        /// <summary>
        /// X Scale adjust Range Delegate
        /// </summary>
        private delegate void AdjustRangeDel(IEnumParameter e, IDoubleParameter d1, IDoubleParameter d2, SymbolPowerGraph g);

        /// <summary>
        /// X Scale adjust Range Delegate
        /// </summary>
        private static readonly AdjustRangeDel m_adjustXRange = new AdjustRangeDel(AdjustXRange);

        /// <summary>
        /// Y Scale adjust Range Delegate
        /// </summary>
        private static readonly AdjustRangeDel m_adjustYRange = new AdjustRangeDel(AdjustYRange);

        /// <summary>
        /// Defines the delegate to be called for each graph trace update
        /// </summary>
        /// <param name="sender">Trace that is updating.</param>
        /// <param name="e">No event args.</param>
        private delegate void TraceUpdateDel(object sender, EventArgs e);

        /// <summary>
        /// Parent measurement
        /// </summary>
        private ICdpMeasurement m_parentMeas;

        /// <summary>
        /// Parent display
        /// </summary>
        private ICdpViewContainer m_parentDisplay;

        /// <summary>
        /// View that raises the trace update event
        /// </summary>
        private ITdscdmaCdpResultUpdateView m_view;

        /// <summary>
        /// Dirty marker flag parameter
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;

        #endregion

        #region Protected Fields
        #region Delegate

        /// <summary>
        /// Initialize Display Parameter Delegate 
        /// </summary>
        protected delegate void InitializeDispParamDel();

        protected delegate SAListParameter<double> GetTraceDelegate();

        #endregion

        /// <summary>
        /// Symbol Power Trace Delegate
        /// </summary>
        protected GetTraceDelegate GetTrace;

        /// <summary>
        /// Initialize Display Parameter Delegate
        /// </summary>
        protected InitializeDispParamDel InitParam;

        /// <summary>
        /// Symbol Power Event Delegate
        /// </summary>
        protected InitializeDispParamDel SetEvent;

        /// <summary>
        /// Data dictionary of the parent measurement.
        /// </summary>
        protected IDataDictionary m_data;

        /// <summary>
        /// Display Y scale relative amplitude parameter.
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScaleDiv;

        /// <summary>
        /// Display Y scale reference value parameter.
        /// </summary>
        protected IDoubleParameter m_yScaleRef;

        /// <summary>
        /// Display Y scale position parameter.
        /// </summary>
        protected IEnumParameter m_yScaleRefPos;

        /// <summary>
        /// Display Y scale auto parameter.
        /// </summary>
        protected IBooleanParameter m_yScaleAuto;

        /// <summary>
        /// Display X scale division parameter.
        /// </summary>
        protected IDoubleParameter m_xScaleDiv;

        /// <summary>
        /// Display X scale reference value parameter.
        /// </summary>
        protected IDoubleParameter m_xScaleRef;

        /// <summary>
        /// Display X scale position parameter.
        /// </summary>
        protected IEnumParameter m_xScaleRefPos;

        /// <summary>
        /// Display X scale auto parameter.
        /// </summary>
        protected IBooleanParameter m_xScaleAuto;

        /// <summary>
        /// output trace
        /// </summary>
        protected SAListParameter<double> m_trace;

        /// <summary> 
        /// Time Domain Graphs of the Symbol Power View
        /// </summary>
        private SymbolPowerGraph m_cdpTimeDomainGraph;

        /// <summary>
        /// Array to put into trace
        /// </summary>
        private SpannedArray<float> m_traceArray;

        /// <summary>
        /// Variable for the setting of Screen Annotation on or off
        /// </summary>
        protected IBooleanParameter m_screenAnnoOn;

        /// <summary>
        /// Variable for the setting of Trace Annotation on or off
        /// </summary>
        protected IBooleanParameter m_traceAnnoOn;

        /// <summary>
        /// Variable for the setting of Graticule on or off
        /// </summary>
        protected IBooleanParameter m_graticuleOn;

        #endregion Protected Fields

        #region Public Methods

        /// <summary>
        /// Dispose the managed and unmanaged resorces
        /// </summary>
        /// <param name="disposing">Indicates whether dispose managed or unmanaged objects.</param>
        protected override void Dispose(bool disposing)
        {
            // The removals mirror SetEventHandlers one for one. Each Remove must use the same
            // parameter and handler pair as its Add, or the handler stays connected after
            // disposal.
            if (disposing)
            {
                if (m_view != null)
                {
                    // This is detached so a trace update raised after disposal does not queue work
                    // onto a disposed control.
                    m_view.TraceUpdateEvent -= this.OnResultsUpdated;
                }

                ParentDisplay.EventConnectionManager.Remove(m_yScaleDiv, YScaleValueChanged, "ValueChanged");
                ParentDisplay.EventConnectionManager.Remove(m_yScaleRef, YScaleValueChanged, "ValueChanged");
                ParentDisplay.EventConnectionManager.Remove(m_yScaleRefPos, YScaleValueChanged, "ValueChanged");
                ParentDisplay.EventConnectionManager.Remove(m_xScaleDiv, XScaleValueChanged, "ValueChanged");
                ParentDisplay.EventConnectionManager.Remove(m_xScaleRef, XScaleValueChanged, "ValueChanged");
                ParentDisplay.EventConnectionManager.Remove(m_xScaleRefPos, XScaleValueChanged, "ValueChanged");

                if (m_dirtyMarkerFlag != null)
                {
                    ParentDisplay.EventConnectionManager.Remove(m_dirtyMarkerFlag, this.OnDirtyMarkerFlagValueChanged, "ValueChanged");
                }

                ParentDisplay.EventConnectionManager.Remove(m_screenAnnoOn, this.OnScreenAnnoUpdated, "ValueChanged");
                ParentDisplay.EventConnectionManager.Remove(m_traceAnnoOn, this.OnTraceAnnoUpdated, "ValueChanged");
                ParentDisplay.EventConnectionManager.Remove(m_graticuleOn, this.OnGraticuleUpdated, "ValueChanged");
                
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets CdpTimeDomainGraph
        /// </summary>
        public SymbolPowerGraph CdpTimeDomainGraph
        {
            get
            {
                return this.m_cdpTimeDomainGraph;
            }

            set
            {
                this.m_cdpTimeDomainGraph = value;
            }
        }

        /// <summary>
        /// Gets or sets ParentMeas for ResultUpdateControl
        /// </summary>
        public ICdpMeasurement ParentMeas
        {
            get { return m_parentMeas; }
            set
            {
                m_parentMeas = value;
                if (m_parentMeas != null)
                {
                    // When a measurement is assigned, the hooks run in a fixed order: parameters
                    // first, then events, then the trace lookup. Any hook left null is skipped.
                    // Assigning null clears the measurement but keeps the previous data
                    // dictionary.
                    this.m_data = m_parentMeas.DataDictionary;

                    if (InitParam != null)
                        InitParam();

                    if (SetEvent != null)
                        SetEvent();

                    if (GetTrace != null)
                        m_trace = GetTrace();
                }
            }
        }

        /// <summary>
        /// Gets or sets ParentDisplay for ResultUpdateControl
        /// </summary>
        public ICdpViewContainer ParentDisplay
        {
            get { return m_parentDisplay; }
            set
            {
                m_parentDisplay = value;
            }
        }
        #endregion

        #region Initial Methods

        /// <summary>
        /// Initialize the display parameters, APIs and parent
        /// </summary>
        /// <param name="parent">Parent measurement of symbol power view result control</param>
        /// <param name="display">Display of symbol power view result</param>
        /// <param name="viewSelect">Select which parameters to get</param>
        /// <param name="view">ResultUpdate provide implementation for TraceUpdate event</param>
        public void Initialize(ICdpMeasurement parent, ICdpViewContainer display, ViewSelect viewSelect, ITdscdmaCdpResultUpdateView view)
        {
            // The fields are assigned directly rather than through the ParentMeas setter, so the
            // InitParam, SetEvent and GetTrace hooks do not run here. The steps below depend on
            // each other's order: the data dictionary must be set first, then the scale parameters
            // fetched, then handlers attached to those parameters, then the graph ranges built
            // from their values.
            m_parentMeas = parent;
            m_parentDisplay = display;
            m_view = view;

            this.m_data = this.ParentMeas.DataDictionary;

            // The dirty-marker flag is treated as optional. Its handler is attached in
            // SetEventHandlers and removed in Dispose only when this lookup returned a parameter.
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

            this.InitializeParameters(viewSelect);

            this.SetEventHandlers();

            // Initialize the display paramenters which are bound to CDP graphs.
            this.InitializeTimeDomainGraph("Symbol Power Graph", YUnitType.unitLinear);

            // Get the trace parameter.
            this.m_trace = this.m_data.SafeGet<SAListParameter<double>>("Symbol Power Display Vector");
        }

        /// <summary>
        /// Initialize the display parameters which are bound to CDP graphs.
        /// </summary> 
        /// <param name="viewSelect">Select which parameters to get</param>
        private void InitializeParameters(ViewSelect viewSelect)
        {
            #region ViewControl

            // The view selection picks the parameter set. The second symbol power view uses names
            // with the "2" suffix, so both views can keep separate scale settings.
            if (viewSelect == ViewSelect.SymbolPowerView)
            {
                this.m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivCdsp");
                this.m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefCdsp");
                this.m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCdsp");
                this.m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoCdsp");

                this.m_yScaleDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCdsp");
                this.m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefCdsp");
                this.m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCdsp");
                this.m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoCdsp");
            }
            else if (viewSelect == ViewSelect.SymbolPowerView2)
            {
                this.m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivCdsp2");
                this.m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefCdsp2");
                this.m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosCdsp2");
                this.m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoCdsp2");

                this.m_yScaleDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCdsp2");
                this.m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefCdsp2");
                this.m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCdsp2");
                this.m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoCdsp2");
            }
            #endregion ViewControl

            this.m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            this.m_traceAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Trace Annotation On");
            this.m_graticuleOn = m_data.SafeGet<IBooleanParameter>("Cdp Graticule On");
        }

        /// <summary>
        /// Set event handlers for ViewContainer display updates
        /// </summary>
        protected virtual void SetEventHandlers()
        {
            // These handlers read the scale fields, so InitializeParameters must have run before
            // this method.
            ParentDisplay.EventConnectionManager.Add(this.m_yScaleDiv, this.YScaleValueChanged);
            ParentDisplay.EventConnectionManager.Add(this.m_yScaleRef, this.YScaleValueChanged);
            ParentDisplay.EventConnectionManager.Add(this.m_yScaleRefPos, this.YScaleValueChanged);
            ParentDisplay.EventConnectionManager.Add(this.m_xScaleDiv, this.XScaleValueChanged);
            ParentDisplay.EventConnectionManager.Add(this.m_xScaleRef, this.XScaleValueChanged);
            ParentDisplay.EventConnectionManager.Add(this.m_xScaleRefPos, this.XScaleValueChanged);

            if (this.m_dirtyMarkerFlag != null)
            {
                ParentDisplay.EventConnectionManager.Add(this.m_dirtyMarkerFlag, this.OnDirtyMarkerFlagValueChanged);
            }

            ParentDisplay.EventConnectionManager.Add(this.m_screenAnnoOn, this.OnScreenAnnoUpdated);
            ParentDisplay.EventConnectionManager.Add(this.m_traceAnnoOn, this.OnTraceAnnoUpdated);
            ParentDisplay.EventConnectionManager.Add(this.m_graticuleOn, this.OnGraticuleUpdated);

            // The view is optional. Without one, trace updates arrive only through direct calls to
            // OnResultsUpdated.
            if (this.m_view != null)
            {
                this.m_view.TraceUpdateEvent += this.OnResultsUpdated;
            }
        }

        /// <summary>
        /// Initialize the CDP graphs in the Symbol Power View
        /// </summary>
        /// <param name="graphTitle">Title of the graph</param>
        /// <param name="yUnit">decide xText format is linear or log</param>
        public virtual void InitializeTimeDomainGraph(string graphTitle, YUnitType yUnit)
        {
            // Graph setup is done under a lock on the graph instance, so other code that locks the
            // same graph does not see a half-set range.
            lock (this.CdpTimeDomainGraph)
            {
                #region CDP Time Domain Graph Initialization

                // change title of the corresponding graph
                this.CdpTimeDomainGraph.Title = graphTitle;
                this.CdpTimeDomainGraph.Name = graphTitle;

                double xLeft = 0;
                double xRight = 0;
                double yDown = 0;
                double yUp = 0;
                

                // The position parameter is read through IDataObject to get its raw value, which
                // is then cast to the X position enum. A position outside the three cases leaves
                // both ends at 0.
                XRefPositionIQ tempxPosition = (XRefPositionIQ)((IDataObject)m_xScaleRefPos).Value;
                double xRef = m_xScaleRef.Value;
                double xDiv = m_xScaleDiv.Value;
                switch (tempxPosition)
                {
                    case XRefPositionIQ.XIQrefLeft:
                        xLeft = xRef;
                        // The reference sits at the left edge and the axis spans 10 divisions.
                        // Example: ref 0 and div 1 give 0 to 10.
                        xRight = xRef + xDiv * 10;
                        break;
                    case XRefPositionIQ.XIQrefCenter:
                        // The reference is centred, with 5 divisions on each side. Example: ref 0
                        // and div 1 give -5 to 5.
                        xLeft = xRef - xDiv * 5;
                        xRight = xRef + xDiv * 5;
                        break;
                    case XRefPositionIQ.XIQrefRight:
                        xLeft = xRef - xDiv * 10;
                        xRight = xRef;
                        break;
                }

                // The same scheme applies on the Y axis. A position outside the three cases leaves
                // both ends at 0.
                YRefPosition tempyPosition = (YRefPosition)((IDataObject)m_yScaleRefPos).Value;
                double yRef = m_yScaleRef.Value;
                double yDiv = m_yScaleDiv.Value;

                switch (tempyPosition)
                {
                    case YRefPosition.TopRef:
                        // The reference is the top edge and the axis spans 10 divisions below it.
                        // Example: ref 0 and div 10 give -100 to 0.
                        yDown = yRef - yDiv * 10;
                        yUp = yRef;
                        break;
                    case YRefPosition.CenterRef:
                        yDown = yRef - yDiv * 5;
                        yUp = yRef + yDiv * 5;
                        break;
                    case YRefPosition.BottomRef:
                        yDown = yRef;
                        yUp = yRef + yDiv * 10;
                        break;
                }

                this.CdpTimeDomainGraph.SetUpXRange(xLeft, xRight);
                this.CdpTimeDomainGraph.SetUpYRange(yDown, yUp);
                
                this.CdpTimeDomainGraph.XLeftText.Value = xLeft;
                this.CdpTimeDomainGraph.XRightText.Value = xRight;
                this.CdpTimeDomainGraph.YRef.UnitType = yUnit;
                this.CdpTimeDomainGraph.YRef.Value = yRef;

                // important: traces at least need one trace
                this.CdpTimeDomainGraph.Traces[0].DrawMode = TraceDrawMode.TraceLine;
                // The trace starts hidden and is switched on only by DoUpdateTrace once non-empty
                // data arrives.
                this.CdpTimeDomainGraph.Traces[0].On = false;

                Agilent.SA.Graph.Trace.TraceLabelSettings label = this.CdpTimeDomainGraph.Traces[0].Label;
                label.Name = "Symbol Power";

                // make sure the graticule is big enough to paint all the Y-Axis labels
                this.CdpTimeDomainGraph.Graticule.XMarginLeft = 40;
                // Each Y-division label is formatted with one decimal place, so labels fit within
                // the 40-pixel left margin.
                for (int i = 0; i < this.CdpTimeDomainGraph.Graticule.YDivision; i++)
                {
                    this.CdpTimeDomainGraph.Graticule.YSideAnnotation[i].FormatType = "F1";
                }
                #endregion
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Initialize component of time domain view
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cdpTimeDomainGraph = new SymbolPowerGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new Size(840, 616);
            // 
            // m_cdpTimeDomainGraph
            // 
            this.m_cdpTimeDomainGraph.AllowDrop = true;
            this.m_cdpTimeDomainGraph.AnnIsLinesTopAuto = true;
            this.m_cdpTimeDomainGraph.AnnotationOn = true;
            this.m_cdpTimeDomainGraph.AnnXColor = System.Drawing.Color.White;
            this.m_cdpTimeDomainGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.NumberTypeScientific;
            this.m_cdpTimeDomainGraph.AnnXTitle = "";
            this.m_cdpTimeDomainGraph.AnnXVisible = false;
            this.m_cdpTimeDomainGraph.AnnXYIsForeColor = true;
            this.m_cdpTimeDomainGraph.AnnYColor = System.Drawing.Color.White;
            this.m_cdpTimeDomainGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.NumberTypeScientific;
            this.m_cdpTimeDomainGraph.AnnYTitle = "";
            this.m_cdpTimeDomainGraph.AnnYVisible = false;
            this.m_cdpTimeDomainGraph.BackColor = Color.Black;
            this.m_cdpTimeDomainGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderNone;
            this.m_cdpTimeDomainGraph.DataAsStrings = new string[] {
        ""};
            this.m_cdpTimeDomainGraph.DataCount = 6;
            this.m_cdpTimeDomainGraph.DataXUnit = "";
            this.m_cdpTimeDomainGraph.DataYUnit = "";
            this.m_cdpTimeDomainGraph.DebugMask = ((short)(0));
            this.m_cdpTimeDomainGraph.DebugName = "";
            this.m_cdpTimeDomainGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_cdpTimeDomainGraph.Dock = DockStyle.Fill;
            this.m_cdpTimeDomainGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_cdpTimeDomainGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarNone;
            this.m_cdpTimeDomainGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_cdpTimeDomainGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.GraphDrawXYLine;
            this.m_cdpTimeDomainGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.DrawNoLimits;
            this.m_cdpTimeDomainGraph.DrawLineWidth = 0F;
            this.m_cdpTimeDomainGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.PointNone;
            this.m_cdpTimeDomainGraph.DrawShapeSize = ((short)(180));
            this.m_cdpTimeDomainGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeNone;
            this.m_cdpTimeDomainGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_cdpTimeDomainGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.StateNone;
            this.m_cdpTimeDomainGraph.DrawSymPilotSize = 15.0F;
            this.m_cdpTimeDomainGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.StateNone;
            this.m_cdpTimeDomainGraph.DrawSymStateSize = 15.0F;
            this.m_cdpTimeDomainGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymbolDrawCross;
            this.m_cdpTimeDomainGraph.GraticuleOn = true;
            this.m_cdpTimeDomainGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_cdpTimeDomainGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_cdpTimeDomainGraph.GridBorderLineWidth = 2.0F;
            this.m_cdpTimeDomainGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderNone;
            this.m_cdpTimeDomainGraph.GridColor = System.Drawing.Color.Gray;
            this.m_cdpTimeDomainGraph.GridLineWidth = 1.0F;
            this.m_cdpTimeDomainGraph.GridText = new string[] {
        ""};
            this.m_cdpTimeDomainGraph.GridVisible = true;
            this.m_cdpTimeDomainGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridYLine;
            this.m_cdpTimeDomainGraph.GridXMaxDecades = 10D;
            this.m_cdpTimeDomainGraph.GridXTicks = ((short)(10));
            this.m_cdpTimeDomainGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridYLine;
            this.m_cdpTimeDomainGraph.GridYTicks = ((short)(10));
            this.m_cdpTimeDomainGraph.IsChanged = false;
            this.m_cdpTimeDomainGraph.IsCustomerMarker = false;
            this.m_cdpTimeDomainGraph.IsKeyTranslateEnable = false;
            this.m_cdpTimeDomainGraph.IsRefreshOnChanged = true;
            this.m_cdpTimeDomainGraph.Location = new System.Drawing.Point(0, 0);
            this.m_cdpTimeDomainGraph.MkrColor = System.Drawing.Color.Red;
            this.m_cdpTimeDomainGraph.MkrIsOnDataPoint = true;
            this.m_cdpTimeDomainGraph.MkrsCount = 0;
            this.m_cdpTimeDomainGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrShapeTriangle;
            this.m_cdpTimeDomainGraph.MkrsIsAnnotVisible = true;
            this.m_cdpTimeDomainGraph.MkrsIsCustom = true;
            this.m_cdpTimeDomainGraph.MkrsIsKeyEnable = true;
            this.m_cdpTimeDomainGraph.MkrsIsMouseEnable = true;
            this.m_cdpTimeDomainGraph.MkrsLineWidth = 0F;
            this.m_cdpTimeDomainGraph.MkrVisible = false;
            this.m_cdpTimeDomainGraph.Name = "m_cdpTimeDomainGraph";
            this.m_cdpTimeDomainGraph.NumHDisplayLines = 2;
            this.m_cdpTimeDomainGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.CoordAbsolute;
            this.m_cdpTimeDomainGraph.SclXDataMax = 1E+07D;
            this.m_cdpTimeDomainGraph.SclXDataMin = 1000000D;
            this.m_cdpTimeDomainGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.XAxisLinear;
            this.m_cdpTimeDomainGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.CoordUnits;
            this.m_cdpTimeDomainGraph.SclYMax = 0D;
            this.m_cdpTimeDomainGraph.SclYMin = -120D;
            this.m_cdpTimeDomainGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.YAxisLinear;
            this.m_cdpTimeDomainGraph.SelectedMarker = 1;
            this.m_cdpTimeDomainGraph.SelectedTrace = 1;
            this.m_cdpTimeDomainGraph.Size = new System.Drawing.Size(840, 616);
            this.m_cdpTimeDomainGraph.TabIndex = 1;
            this.m_cdpTimeDomainGraph.Text = "";
            this.m_cdpTimeDomainGraph.Title = "";
            this.m_cdpTimeDomainGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_cdpTimeDomainGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_cdpTimeDomainGraph.YCenter = null;
            // 
            // SymbolPowerResultControlBase
            // 
            this.AllowDrop = true;
            this.BackColor = Color.Black;
            this.Controls.Add(this.m_cdpTimeDomainGraph);
            this.Name = "SymbolPowerResultControlBase";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_cdpTimeDomainGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #region Protected Methods

        /// <summary>
        /// Adjust Y scale range
        /// </summary>
        /// <param name="yScaleRefPos">Y scale reference position</param>
        /// <param name="yScaleRef">Y scale reference value</param>
        /// <param name="yScaleDiv">Y scale division</param>
        /// <param name="CdpGraph">Cdp Time Domain Graph</param>
        private static void AdjustYRange(IEnumParameter yScaleRefPos, IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, SymbolPowerGraph CdpGraph)
        {
            // first convert scaleSetting into our own device units
            int refPos = 10 - (int)((IDataObject)yScaleRefPos).Value;
            // The reference position enum value is turned into a count of divisions below the
            // reference. Example: an enum value of 0 gives refPos 10, so with ref -10 and div 10
            // the range is -110 to -10. An enum value of 10 gives refPos 0 and the range -10 to
            // 90.
            double yDown = yScaleRef.Value - refPos * yScaleDiv.Value;
            double yUp = yScaleRef.Value + (10 - refPos) * yScaleDiv.Value;

            // now adjust the device
            CdpGraph.SetUpYRange(yDown, yUp);
            CdpGraph.YRef.Value = yScaleRef.Value;
        }

        /// <summary>
        /// Adjust X-Axis range
        /// </summary>
        /// <param name="xScaleRefPos">X scale reference position</param>
        /// <param name="xScaleRef">X scale reference value</param>
        /// <param name="xScaleDiv">X scale division</param>
        /// <param name="CdpGraph">Cdp Time Domain Graph</param>
        private static void AdjustXRange(IEnumParameter xScaleRefPos, IDoubleParameter xScaleRef, IDoubleParameter xScaleDiv, SymbolPowerGraph CdpGraph)
        {
            // The enum value is used directly as the number of divisions left of the reference,
            // out of 10 in total. Example: value 5, ref 0 and div 2 give a range of -10 to 10.
            int refPos = (int)((IDataObject)xScaleRefPos).Value;
            double xLeft = xScaleRef.Value - refPos * xScaleDiv.Value;
            double xRight = xScaleRef.Value + (10 - refPos) * xScaleDiv.Value;

            // now set the device
            CdpGraph.SetUpXRange(xLeft, xRight);
            CdpGraph.XLeftText.Value = xLeft;
            CdpGraph.XRightText.Value = xRight;
        }

        /// <summary>
        /// Called when the trace is updated.
        /// </summary>
        public virtual void OnResultsUpdated()
        {
            // The float buffer is reallocated only when the trace length changes, and reused
            // otherwise. An empty trace gives a zero-length buffer, which DoUpdateTrace treats as
            // "no data" and turns the trace off.
            if (m_traceArray == null || m_traceArray.Length != m_trace.Value.Length)
            {
                m_traceArray = new SpannedArray<float>(m_trace.Value.Length);
            }

            for (int i = 0; i < m_trace.Value.Length; ++i)
            {
                // Each point is narrowed from double to float for the graph, so precision beyond
                // float is dropped.
                m_traceArray[i] = (float)m_trace.Value[i];
            }

            this.DoUpdateTrace(m_traceArray);
        }

        /// <summary>
        /// Updates *the checked trace with traceData.
        /// </summary>
        /// <param name="trace">is data to be shown in to the active trace</param>
        private void DoUpdateTrace(SpannedArray<float> trace)
        {
            // A null or empty buffer hides the trace instead of drawing it, so stale data never
            // stays visible.
            if (trace != null && trace.Length > 0)
            {
                this.CdpTimeDomainGraph.Traces[0].Update(0, 1, trace, trace.Length, trace.Length);
                this.CdpTimeDomainGraph.Traces[0].On = true;

                this.CdpTimeDomainGraph.Refresh(GraphDrawRefreshType.GraphDrawRefreshAdapt);
            }
            else
            {
                this.CdpTimeDomainGraph.Traces[0].On = false;
            }
        }

        /// <summary>
        /// Refresh graph
        /// </summary>
        private void RefreshGraphs()
        {
            // A full redraw is followed by an adaptive refresh, so the new axis range and the
            // trace drawn against it are both repainted.
            this.CdpTimeDomainGraph.Refresh(GraphDrawRefreshType.GraphDrawRefreshAll);
            this.CdpTimeDomainGraph.Refresh(GraphDrawRefreshType.GraphDrawRefreshAdapt);
        }

        /// <summary>
        /// Event handler for Y-Scale values changed
        /// </summary>
        /// <param name="sender">Graticule</param>
        /// <param name="e">Event Arguments</param>
        private void YScaleValueChanged(object sender, EventArgs e)
        {
            // Value-changed events may be raised off the UI thread, so graph work is queued onto
            // the control's thread. Because the call is queued, the parameter values are read when
            // the delegate runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustYRange(m_yScaleRefPos, m_yScaleRef, m_yScaleDiv, CdpTimeDomainGraph);
                RefreshGraphs();
            });
        }

        /// <summary>
        /// Event handler for X-Scale values changed
        /// </summary>
        /// <param name="sender">Graticule</param>
        /// <param name="e">Event Arguments</param>
        private void XScaleValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustXRange(m_xScaleRefPos, m_xScaleRef, m_xScaleDiv, this.CdpTimeDomainGraph);
                RefreshGraphs();
            });
        }

        /// <summary>
        /// Event handler for Dirty Marker occurred
        /// </summary>
        /// <param name="sender">Graticule</param>
        /// <param name="e">Event Arguments</param>
        private void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The marker's visibility follows the flag, and Invalidate forces a repaint
                // because setting Visible alone is not relied on to redraw.
                this.m_cdpTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                this.CdpTimeDomainGraph.Invalidate();
            });
        }

        /// <summary>
        /// When the results are updated.
        /// </summary>
        /// <param name="sender">Graticule</param>
        /// <param name="e">Event Arguments</param>
        public virtual void OnResultsUpdated(object sender, EventArgs e)
        {
            // The event may arrive off the UI thread, so the trace copy and redraw are marshalled
            // onto the control's thread.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.OnResultsUpdated();
            });
        }

        /// <summary>
        /// Processes screen annotation updates.
        /// </summary>
        /// <param name="sender">Graticule</param>
        /// <param name="e">Event Arguments</param>
        public void OnScreenAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.CdpTimeDomainGraph.AnnotationOn = m_screenAnnoOn.Value;
            });
        }

        /// <summary>
        /// Show / hide trace annotations.
        /// </summary>
        /// <param name="sender">Graticule</param>
        /// <param name="e">Event Arguments</param>
        public void OnTraceAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Every trace label follows the setting, not only trace 0.
                for (int i = 0; i < this.CdpTimeDomainGraph.Traces.Count; i++)
                {
                    this.CdpTimeDomainGraph.Traces[i].Label.Visible = m_traceAnnoOn.Value;
                }
            });
        }

        /// <summary>
        /// Show or hide the graticule.
        /// </summary>
        /// <param name="sender">Graticule</param>
        /// <param name="e">Event Arguments</param>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.CdpTimeDomainGraph.GraticuleOn = this.m_graticuleOn.Value;
            });
        }
        #endregion

        #region Reserver Resource methods

        /// <summary>
        /// Prepare the resource
        /// </summary>
        public virtual void PrepareResources()
        {
        }

        /// <summary>
        /// Release the resource
        /// </summary>
        public virtual void ReleaseResources()
        {
            // The buffer is dropped here and reallocated on the next results update.
            this.m_traceArray = null;
            this.m_cdpTimeDomainGraph.Traces.ReleaseResources();
        }

        #endregion Reserver Resource methods
    }
}
