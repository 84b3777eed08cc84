/*
 * Shows a WLAN power-versus-time RF envelope on one PvTRFEnvelopeGraphWlan graph, fed from the
 * parent measurement's data dictionary. After construction, Initialize binds dictionary parameters
 * by name, registers change handlers with the event connection manager, then pushes current
 * settings into the graph. That order matters because the later steps read the fields the binding
 * fills. Each change handler defers its work through ControlsHelper.SafeBeginInvoke, which
 * rescales axes, updates annotation text, toggles hold traces or moves burst and ramp lines. Trace
 * data and markers reach the graph only when a caller invokes UpdateResults or UpdateMarkers.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using System.Diagnostics;

using Xsa.Presentation.BaseColor;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Display;
using Agilent.SA.Measurements.UI.Controls;
using Agilent.SA.Measurements.WlanPvT;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Graph.Tokens;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.WlanPvT
{
    [DesignerCategory("")]
    public class PvTRfEnvelopeGraphControl : ResultControl
    {
        /// <summary>
        /// Designer container released in Dispose; Dispose checks it for null before disposing it.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// The one graph this control hosts, created in InitializeComponent, installed as
        /// base.DefaultGraph and exposed through RfEnvelopeTraceGraph.
        /// </summary>
        private PvTRFEnvelopeGraphWlan m_RfEnvelopeTraceGraph;
        /// <summary>
        /// The parent measurement's dictionary, captured in BindData; the hold-state handlers and
        /// the marker readout look parameters up in it again by name each time they run.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Set by the two-argument constructor and again by Initialize.
        /// </summary>
        private WlanPvTMeasurement m_parentMeas;
        /// <summary>
        /// Set only by the two-argument constructor; InitializeEventConnectionMgr registers every
        /// handler with it, so Initialize needs that constructor to have been used.
        /// </summary>
        private EventConnectionManager m_EventConnectionMgr;
        /// <summary>
        /// Supplies marker state, type, reference, trace and position to UpdateMarkers; taken from
        /// the parent measurement at construction.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Envelope, max hold and min hold, at indices 0, 1 and 2 of the graph's Traces in every
        /// method here.
        /// </summary>
        private const int TOTAL_NUM_TRACES = 3;

        #region Graph Parameters

        #region Scalar DataType
        
        // PVT_RfEnvelopeTrace trace data 
        private SAListParameter<float> m_RfEnvelopeTrace;
        // PVT_MaxHoldTrace trace data 
        private SAListParameter<float> m_MaxHoldTrace;
        // PVT_MinHoldTrace trace data 
        private SAListParameter<float> m_MinHoldTrace;
        // PVT_InfoBwResult
        private IFrequencyParameter m_IFBw;
        // PVT_IFFilterType
        private IEnumParameter m_IFFilterType;
        // PVT_ActualAcqPoints
        private IIntParameter m_NumOfSamples;
        // PvT_StartTime
        private ITimeParameter m_StartTime;
        // PvT_StopTime
        private ITimeParameter m_StopTime;
        // PVT_ActualSampleInterval
        private ITimeParameter m_SampleInterval;

        // PVT_TriggerTime
        private ITimeParameter m_TriggerTime;

        // PVT_BurstStart
        private ITimeParameter m_BurstStartTime;

        // PVT_BurstStop
        private ITimeParameter m_BurstStopTime;

        // PVT_RampUpStart
        private ITimeParameter m_RampUpStartTime;

        // PVT_RampUpStop
        private ITimeParameter m_RampUpStopTime;

        // PVT_RampDownStart
        private ITimeParameter m_RampDownStartTime;

        // PVT_RampDownStop
        private ITimeParameter m_RampDownStopTime;

        // PVT_MaxHoldState
        private IBooleanParameter m_MaxHoldState;

        // PVT_MinHoldState
        private IBooleanParameter m_MinHoldState;
        // PVT_AllowToShowLimitMask
        private IBooleanParameter m_AllowToShowLimitMask;

        // DirtyMarker
        private IBooleanParameter m_dirtyMarkerFlag;

        // Min value of x axis
        private double m_xMin;
        // Max value of x axis
        private double m_xMax;
        // Dwell time
        private double m_sampleInterval;

        // PvT_XRefLevel_RfEnv
        private ITimeParameter m_XRefLevelRfEnv;
        // PvT_XScalePerDiv_RfEnv
        private ITimeParameter m_XScalePerDivRfEnv;
        // PvT_XRefPosition_RfEnv
        private IEnumParameter m_XRefPositionRfEnv;

        // PvT_YRefLevel_RfEnv
        private IAmplitudeParameter m_YRefLevelRfEnv;
        // PVT_YScalePerDiv_RfEnv
        private IRelativeAmplitudeParameter m_YScalePerDivRfEnv;
        // PvT_YRefPosition_RfEnv
        private IEnumParameter m_YRefPositionRfEnv;

        // PvT_BurstLineState
        private IBooleanParameter m_BurstLineState;

        // PvT_RampLineState
        private IBooleanParameter m_RampLineState;

        // PvT_MaskSelection
        private IEnumParameter m_MaskSelection;

        #endregion
        #endregion

        /// <summary>
        /// Builds the graph and installs it as the default graph, with no measurement or event
        /// manager attached.
        /// </summary>
        public PvTRfEnvelopeGraphControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_markerDataHandler = m_parentMeas != null ? m_parentMeas.MarkerDataHandler : null;

            // Load the graph on this usercontrol. (This is RF Envelope graph)
            base.DefaultGraph = m_RfEnvelopeTraceGraph;
        }

        /// <summary>
        /// Custom constructor.  Used by PvT measurement Factory Constants File to create.
        /// </summary>
        /// <param name="theMeas"></param>
        /// <param name="eventConnectionMgr"></param>
        public PvTRfEnvelopeGraphControl(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
        {
            m_EventConnectionMgr = eventConnectionMgr;
            // Assign the parent measurement
            m_parentMeas = theMeas as WlanPvTMeasurement;
            // theMeas must be a WlanPvTMeasurement: the as-cast yields null for any other type,
            // and reading MarkerDataHandler from null throws NullReferenceException.
            m_markerDataHandler = m_parentMeas.MarkerDataHandler;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Load the graph on this usercontrol.
            base.DefaultGraph = m_RfEnvelopeTraceGraph;
        }

        /// <summary>
        /// Call after the two-argument constructor and before UpdateResults or UpdateMarkers. Event
        /// registration and graph setup both read fields that BindData fills, so the three steps
        /// must stay in this order.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            // A direct cast, unlike the constructor's as-cast, so another measurement type throws
            // InvalidCastException instead of leaving a null parent.
            m_parentMeas = (WlanPvTMeasurement)theMeas;
            
            BindData();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, following the standard
            // disposing pattern.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_RfEnvelopeTraceGraph = new Agilent.SA.Graph.PvTRFEnvelopeGraphWlan();
            this.SuspendLayout();
            // 
            // m_RfEnvelopeTraceGraph
            // 
            this.m_RfEnvelopeTraceGraph.AllowDrop = true;
            this.m_RfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeTraceGraph.AnnotationOn = true;
            this.m_RfEnvelopeTraceGraph.AnnXColor = System.Drawing.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
            this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeTraceGraph.AnnYColor = System.Drawing.Color.White;
            this.m_RfEnvelopeTraceGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
            this.m_RfEnvelopeTraceGraph.BackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] { "" };
            this.m_RfEnvelopeTraceGraph.DataCount = 6;
            this.m_RfEnvelopeTraceGraph.DataXUnit = "";
            this.m_RfEnvelopeTraceGraph.DataYUnit = "";
            this.m_RfEnvelopeTraceGraph.DebugMask = 0;
            this.m_RfEnvelopeTraceGraph.DebugName = "";
            this.m_RfEnvelopeTraceGraph.DirtyFlag = true;
            this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTraceGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeTraceGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.None;
            this.m_RfEnvelopeTraceGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_RfEnvelopeTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_RfEnvelopeTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.None;
            this.m_RfEnvelopeTraceGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.None;
            this.m_RfEnvelopeTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Off;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Off;
            this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
            this.m_RfEnvelopeTraceGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeTraceGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeTraceGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RfEnvelopeTraceGraph.GridColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeTraceGraph.GridText = new string[] { "" };
            this.m_RfEnvelopeTraceGraph.GridVisible = true;
            this.m_RfEnvelopeTraceGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_RfEnvelopeTraceGraph.GridXMaxDecades = 10D;
            this.m_RfEnvelopeTraceGraph.GridXTicks = ((short)(10));
            this.m_RfEnvelopeTraceGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_RfEnvelopeTraceGraph.GridYTicks = ((short)(10));
            this.m_RfEnvelopeTraceGraph.IFBWText = 0D;
            this.m_RfEnvelopeTraceGraph.IsChanged = false;
            this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeTraceGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTraceGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
            this.m_RfEnvelopeTraceGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.MkrVisible = false;
            this.m_RfEnvelopeTraceGraph.Name = "m_RfEnvelopeTraceGraph";
            this.m_RfEnvelopeTraceGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeTraceGraph.NumOfSamplesText = 0D;
            this.m_RfEnvelopeTraceGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Absolute;
            this.m_RfEnvelopeTraceGraph.SclXDataMax = 0D;
            this.m_RfEnvelopeTraceGraph.SclXDataMin = 0D;
            this.m_RfEnvelopeTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_RfEnvelopeTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Absolute;
            this.m_RfEnvelopeTraceGraph.SclYMax = 0D;
            this.m_RfEnvelopeTraceGraph.SclYMin = -120D;
            this.m_RfEnvelopeTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
            this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
            this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(528, 300);
            this.m_RfEnvelopeTraceGraph.StartX = 0D;
            this.m_RfEnvelopeTraceGraph.StopX = 0D;
            this.m_RfEnvelopeTraceGraph.TabIndex = 0;
            this.m_RfEnvelopeTraceGraph.Text = "";
            this.m_RfEnvelopeTraceGraph.Title = "";
            this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.YRefLevelBottom = 0D;
            this.m_RfEnvelopeTraceGraph.YRefLevelTop = 0D;
            // 
            // PvTRfEnvelopeGraphControl
            // 
            this.Controls.Add(this.m_RfEnvelopeTraceGraph);
            this.Name = "PvTRfEnvelopeGraphControl";
            this.Size = new System.Drawing.Size(528, 300);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Bind to measurement data parameters.
        /// </summary>
        private void BindData()
        {
            // The measurement itself is the data container, so every parameter below comes from
            // its dictionary.
            IDataContainer container = m_parentMeas;
            m_data = container.DataDictionary;

            // The three traces are float lists. UpdateResults checks them for null and length
            // before use, unlike the scalar parameters, which the handlers read directly.
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            m_MaxHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            m_MinHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");

            // Reference time, time per division and reference position; CalculateXRange combines
            // them into the X span.
            m_XRefLevelRfEnv = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnv");
            m_XScalePerDivRfEnv = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnv");
            m_XRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");
            // Y axis inputs for CalculateYRange; the per-division value is looked up under the
            // plain name YScalePerDiv.
            m_YRefLevelRfEnv = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_RfEnv");
            m_YScalePerDivRfEnv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_RfEnv");

            // Results of both binding helpers are cast with as, so a parameter of another type
            // leaves the field null rather than throwing here.
            m_IFBw = DicUtil.SafeBind(m_data, "PVT_InfoBwResult", typeof(IFrequencyParameter)) as IFrequencyParameter;
            m_IFFilterType = DicUtil.SafeBind(m_data, "PVT_IFFilterType", typeof(IEnumParameter)) as IEnumParameter;
            m_NumOfSamples = DicUtil.SafeBind(m_data, "PVT_ActualAcqPoints", typeof(IIntParameter)) as IIntParameter;
            m_SampleInterval = DicUtil.SafeBind(m_data, "PVT_ActualSampleInterval", typeof(ITimeParameter)) as ITimeParameter;
            // Bound from the Start Frequency and Stop Frequency entries as time parameters.
            // InitializeGraph copies them into StartX and StopX once, and the deferred
            // UpdateXRefLevel later overwrites both.
            m_StartTime = DicUtil.SafeBind(m_data, "Start Frequency", typeof(ITimeParameter)) as ITimeParameter;
            m_StopTime = DicUtil.SafeBind(m_data, "Stop Frequency", typeof(ITimeParameter)) as ITimeParameter;
            
            // Hold states decide which traces UpdateResults validates and feeds, and whether
            // traces 1 and 2 are switched on.
            m_MaxHoldState = DicUtil.SafeBind(m_data, "PVT_MaxHoldState", typeof(IBooleanParameter)) as IBooleanParameter;
            m_MinHoldState = DicUtil.SafeBind(m_data, "PVT_MinHoldState", typeof(IBooleanParameter)) as IBooleanParameter;

            // Mirrored into the graph's dirty-marker visibility by its handler.
            m_dirtyMarkerFlag = DicUtil.SafeBind(m_data, "DirtyMarker", typeof(IBooleanParameter)) as IBooleanParameter;

            m_AllowToShowLimitMask = DicUtil.SafeBind(m_data, "PVT_AllowToShowLimitMask", typeof(IBooleanParameter)) as IBooleanParameter;

            // Trigger, burst and ramp times get no handlers of their own. A changed time reaches
            // the graph on the next UpdateResults or the next line-state change.
            m_TriggerTime = m_data.SafeGet<ITimeParameter>("PVT_TriggerTime");

            m_BurstStartTime = m_data.SafeGet<ITimeParameter>("PVT_BurstStart");

            m_BurstStopTime = m_data.SafeGet<ITimeParameter>("PVT_BurstStop");

            m_RampUpStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStart");

            m_RampUpStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStop");

            m_RampDownStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStart");

            m_RampDownStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStop");

            m_BurstLineState = m_data.SafeGet<IBooleanParameter>("PVT_BurstLineState");

            m_RampLineState = m_data.SafeGet<IBooleanParameter>("PVT_RampLineState");

            m_MaskSelection = m_data.SafeGet<IEnumParameter>("PvT_MaskSelection");
        }
        /// <summary>
        /// Bind EventHandler to parameters
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            // Each registration pairs a parameter with the handler that refreshes the matching
            // part of the graph.
            m_EventConnectionMgr.Add(m_IFBw, this.OnIFBwValueChanged);
            m_EventConnectionMgr.Add(m_IFFilterType, this.OnIFFilterType_ValueChanged);
            m_EventConnectionMgr.Add(m_NumOfSamples, this.OnNumOfSamples_ValueChanged);
            m_EventConnectionMgr.Add(m_SampleInterval, this.OnSampleInterval_ValueChanged);

            m_EventConnectionMgr.Add(m_MaxHoldState, this.OnMaxHoldState_ValueChanged);
            m_EventConnectionMgr.Add(m_MinHoldState, this.OnMinHoldState_ValueChanged);

            m_EventConnectionMgr.Add(m_dirtyMarkerFlag, this.OnDirtyMarkerFlag_ValueChanged);

            // For XRefConfig
            m_EventConnectionMgr.Add(m_XRefLevelRfEnv, this.OnXRefLevelValueChanged);
            // All three X settings share one handler because the range depends on them together.
            m_EventConnectionMgr.Add(m_XScalePerDivRfEnv, this.OnXRefLevelValueChanged);
            m_EventConnectionMgr.Add(m_XRefPositionRfEnv, this.OnXRefLevelValueChanged);

            // For YRefConfig
            m_EventConnectionMgr.Add(m_YRefLevelRfEnv, this.OnYScaleValueChanged);
            // Likewise the three Y settings share one handler that recomputes the whole Y range.
            m_EventConnectionMgr.Add(m_YScalePerDivRfEnv, this.OnYScaleValueChanged);
            m_EventConnectionMgr.Add(m_YRefPositionRfEnv, this.OnYScaleValueChanged);

            m_EventConnectionMgr.Add(m_RampLineState, this.OnRampLineStateValueChanged);
            m_EventConnectionMgr.Add(m_BurstLineState, this.OnBurstLineStateValueChanged);
        }

        /// <summary>
        /// Initialize the graph and set it's parameters.
        /// </summary>
        private void InitializeGraph()
        {
            m_RfEnvelopeTraceGraph.Title = "";

            // Initial X span from the bound start and stop values, replaced once the deferred
            // X-range update runs.
            m_RfEnvelopeTraceGraph.StartX = m_StartTime.Value;
            m_RfEnvelopeTraceGraph.StopX = m_StopTime.Value;

            // Handlers are called with null arguments to seed the graph from current values. None
            // of them reads sender or e, and each one only queues its update.
            OnIFBwValueChanged(this, null);
            OnIFFilterType_ValueChanged(this, null);
            OnNumOfSamples_ValueChanged(this, null);
            OnSampleInterval_ValueChanged(this, null);

            OnXRefLevelValueChanged(this, null);
            OnYScaleValueChanged(this, null);

            // Trace
            m_RfEnvelopeTraceGraph.NumOfTraces = TOTAL_NUM_TRACES;
            // The order lists trace indices in reverse: min hold 2, then max hold 1, then envelope
            // 0.
            int[] drawOrder = { 2, 1, 0 };
            m_RfEnvelopeTraceGraph.CDraw.Order = drawOrder;

            // Only colours are set here; visibility and positions come later from UpdateBurstLine
            // and UpdateRampLine.
            m_RfEnvelopeTraceGraph.BurstStartLine.LineColor = System.Drawing.Color.FromArgb(255, 0, 0); // red
            m_RfEnvelopeTraceGraph.BurstStopLine.LineColor = System.Drawing.Color.FromArgb(255, 0, 0); // red
            m_RfEnvelopeTraceGraph.RampUpStartLine.LineColor = System.Drawing.Color.FromArgb(0, 0, 255); // blue
            m_RfEnvelopeTraceGraph.RampUpStopLine.LineColor = System.Drawing.Color.FromArgb(0, 0, 255); // blue
            m_RfEnvelopeTraceGraph.RampDownStartLine.LineColor = System.Drawing.Color.FromArgb(0, 0, 255); // blue
            m_RfEnvelopeTraceGraph.RampDownStopLine.LineColor = System.Drawing.Color.FromArgb(0, 0, 255); // blue
        }

        /// <summary>
        /// Updates Results
        /// </summary>
        public void UpdateResults()
        {
            // Returns with nothing drawn until the envelope has at least two points and every hold
            // trace that is on has at least two points. Hold traces that are off are not checked
            // and may be null.
            if (m_RfEnvelopeTrace == null || m_RfEnvelopeTrace.Value.Length < 2 ||
                (m_MaxHoldState.Value && (m_MaxHoldTrace == null || m_MaxHoldTrace.Value.Length < 2)) ||
                (m_MinHoldState.Value && (m_MinHoldTrace == null || m_MinHoldTrace.Value.Length < 2)))
            {
                //make sure data are not set yet or not enough data points
                return;
            }

            int numOfPoints = m_RfEnvelopeTrace.Value.Length;
            if (numOfPoints < 2)
            {
                return;
            }

            // A hold trace whose length differs from the envelope also stops the whole update.
            // Example: envelope 1001 points, max hold on with 1001, min hold on with 1000. The min
            // check returns, and no trace, line or refresh is updated.
            if (m_MaxHoldState.Value && (m_MaxHoldTrace.Value.Length != numOfPoints))
            {
                return;
            }
            if (m_MinHoldState.Value && (m_MinHoldTrace.Value.Length != numOfPoints))
            {
                return;
            }

            // The X step is m_sampleInterval, copied in by UpdateSampleInterval; it stays 0 until
            // that deferred update has run. A hold trace that is off is not updated and keeps its
            // last data; the hold-state handlers hide it through its On flag.
            this.m_RfEnvelopeTraceGraph.Traces[0].Update(0, m_sampleInterval, m_RfEnvelopeTrace.Value, numOfPoints, numOfPoints);
            if (m_MaxHoldState.Value)
            {
                this.m_RfEnvelopeTraceGraph.Traces[1].Update(0, m_sampleInterval, this.m_MaxHoldTrace.Value, numOfPoints, numOfPoints);
            }
            if (m_MinHoldState.Value)
            {
                this.m_RfEnvelopeTraceGraph.Traces[2].Update(0, m_sampleInterval, m_MinHoldTrace.Value, numOfPoints, numOfPoints);
            }

            // Line positions are refreshed with every result because the burst and ramp times have
            // no handlers. Both methods are called directly here, not deferred.
            UpdateRampLine();
            UpdateBurstLine();

            m_RfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.UpdateByClient);
        }

        /// <summary>
        /// Updates the Markers in the Graph, typically when the data associated
        /// with the traces or markers has changed.  Generally used internally.
        /// </summary>
        public void UpdateMarkers()
        {
            // Walks marker indices 0 to 11. A marker that is off only gets Mode Off and keeps its
            // previous position and trace.
            for (int i = 0; i < 12; i++)
            {
                if (!this.m_markerDataHandler.GetMarkerState(i))
                {
                    m_RfEnvelopeTraceGraph.Markers[i].Mode = MarkerMode.Off;
                }
                else
                {
                    // A type not listed here leaves Mode unchanged. Noise density markers are
                    // switched off on this graph, yet they still receive a position and trace
                    // below.
                    switch (m_markerDataHandler.GetMarkerType(i))
                    {
                        case MarkerDepInfos.MarkerType.Normal:
                            m_RfEnvelopeTraceGraph.Markers[i].Mode = MarkerMode.Normal;
                            break;

                        case MarkerDepInfos.MarkerType.Delta:
                            m_RfEnvelopeTraceGraph.Markers[i].RefNumber = m_markerDataHandler.GetMarkerReference(i);
                            m_RfEnvelopeTraceGraph.Markers[i].Mode = MarkerMode.Delta;
                            break;

                        case MarkerDepInfos.MarkerType.NoiseDensity:
                            m_RfEnvelopeTraceGraph.Markers[i].Mode = MarkerMode.Off;
                            break;
                    }

                    // Positions are absolute values from the handler. GetMarkerTrace must return
                    // 0, 1 or 2 to index one of the three traces.
                    m_RfEnvelopeTraceGraph.Markers[i].X = (double)m_markerDataHandler.GetMarkerAbsXPosition(i);
                    m_RfEnvelopeTraceGraph.Markers[i].Y = (double)m_markerDataHandler.GetMarkerAbsYPosition(i);
                    m_RfEnvelopeTraceGraph.Markers[i].TraceData = m_RfEnvelopeTraceGraph.Traces[m_markerDataHandler.GetMarkerTrace(i)];
                }
            }
            m_RfEnvelopeTraceGraph.SelectedMarker = m_markerDataHandler.GetSelectedMarker();

            
            // The readout shows only the selected marker. Example: selected marker 3 gives index
            // 2, so entry [2] of MarkerXValue and MarkerYValue fills the two readout lines. The Y
            // line gets dBm appended for a normal marker and dB for a delta marker.
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                int selectedIndex = m_markerDataHandler.GetSelectedMarker() - 1;
                string yUnit = "";
                switch (m_markerDataHandler.GetMarkerType(selectedIndex))
                {
                    case MarkerDepInfos.MarkerType.Normal:
                        yUnit = "dBm";
                        break;
                    case MarkerDepInfos.MarkerType.Delta:
                        yUnit = "dB";
                        break;
                    case MarkerDepInfos.MarkerType.NoiseDensity:
                        yUnit = "";
                        break;
                }

                // MarkerXValue
                var xParameterArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
                // The arrays are fetched by name on every call; a missing array leaves that
                // readout line as it was.
                if (xParameterArray != null)
                {
                    m_RfEnvelopeTraceGraph.MarkerReadOut.FirstLineText.Value = xParameterArray[selectedIndex].Value;
                }

                // MarkerYValue
                var yParameterArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
                if (yParameterArray != null)
                {
                    m_RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.FormatedString = yParameterArray[selectedIndex].FormattedValue + yUnit;
                }

            }

            // Invalidate(false) requests a repaint of the graph alone, without invalidating its
            // child controls.
            m_RfEnvelopeTraceGraph.Invalidate(false);
        }

        public void ReleaseResources()
        {
            // Frees what the graph's trace collection holds; the rest of the control is left as
            // is.
            m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Gives callers the hosted graph, the same instance installed as DefaultGraph.
        /// </summary>
        public PvTRFEnvelopeGraphWlan RfEnvelopeTraceGraph
        {
            get
            {
                return m_RfEnvelopeTraceGraph;
            }
        }

        #region delegate functions
        private delegate void DrawTraceDel(double[] trace);
        private delegate void UpdateScalarBool2Del(bool val, bool val2);
        private delegate void UpdateScalarBoolDel(bool val);
        private delegate void UpdateScalarDouble2Del(double val, double val2); 
        private delegate void UpdateScalarDoubleDel(double val);
        private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
        private delegate void UpdateScalarStringDel(string val); 
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handler for IFBw change events.  Parameter is displayed in X axis units.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            // Like every handler here, it ignores sender and e and passes the real update to
            // ControlsHelper.SafeBeginInvoke, which is what lets InitializeGraph call it with
            // nulls.
            ControlsHelper.SafeBeginInvoke(this, this.UpdateIFBw);
        }

        private void UpdateIFBw()
        {
            // The information bandwidth result becomes annotation text before the content refresh.
            m_RfEnvelopeTraceGraph.IFBWText = m_IFBw.Value;
            m_RfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.UpdateByNewContents);
        }

        private void OnIFFilterType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateIFFilterType);
        }

        private void UpdateIFFilterType()
        {
            // The filter type is shown by the enum value's ToString name.
            m_RfEnvelopeTraceGraph.IFFilterTypeText = m_IFFilterType.Value.ToString();
            m_RfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.UpdateByNewContents);
        }

        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateNumOfSamples);
        }

        private void UpdateNumOfSamples()
        {
            // The integer sample count is widened to double, the type NumOfSamplesText takes.
            m_RfEnvelopeTraceGraph.NumOfSamplesText = (double)m_NumOfSamples.Value;
            m_RfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.UpdateByNewContents);
        }

        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateSampleInterval);
        }

        private void UpdateSampleInterval()
        {
            // Cached for UpdateResults, which uses it as the X step for all three traces, and also
            // shown as time-per-sample text.
            m_sampleInterval = m_SampleInterval.Value;
            m_RfEnvelopeTraceGraph.TimePerSampleText = m_SampleInterval.Value;
            m_RfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.UpdateByNewContents);
        }

        private void OnMaxHoldState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Reads the state again from the dictionary instead of using m_MaxHoldState. If
                // the name is missing, trace 1 keeps its current On state.
                var state = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                if (state == null)
                {
                    return;
                }
                m_RfEnvelopeTraceGraph.Traces[1].On = state.Value;
            });
        }

        private void OnMinHoldState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Same as the max hold handler, applied to trace 2.
                var state = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                if (state == null)
                {
                    return;
                }
                m_RfEnvelopeTraceGraph.Traces[2].On = state.Value;
            });
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Mirrors the flag into the dirty-marker visibility, then repaints without a
                // content refresh.
                m_RfEnvelopeTraceGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                m_RfEnvelopeTraceGraph.Invalidate(false);
            });
            
        }

        /// <summary>
        /// the handler for the the change of the XRefConfig params 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnXRefLevelValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateXRefLevel);
        }

        private void UpdateXRefLevel()
        {
            // The enum position is cast to int. Only 0, 1 and 2 are accepted; anything else makes
            // CalculateXRange throw inside the deferred call.
            CalculateXRange(m_XRefLevelRfEnv.Value, m_XScalePerDivRfEnv.Value, (int)m_XRefPositionRfEnv.Value);

            // Refresh content
            m_RfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.UpdateByNewContents);
        }
        
        /// <summary>
        /// Handler for when YScale changes in the measurement.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateYScale);
        }

        private void UpdateYScale()
        {
            // The reference level goes to the graph's YRef and is also used to compute the range.
            m_RfEnvelopeTraceGraph.YRef.Value = m_YRefLevelRfEnv.Value;
            CalculateYRange(m_YRefLevelRfEnv.Value, m_YScalePerDivRfEnv.Value, (int)m_YRefPositionRfEnv.Value);

            // Refresh content
            m_RfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.UpdateByNewContents);
        }

        private void OnRampLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateRampLine);
        }

        private void UpdateRampLine()
        {
            // With lines on, each ramp line is shown only when its time differs from -999; a time
            // of -999 hides that line.
            if (m_RampLineState.Value)
            {
                if (m_RampUpStartTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.RampUpStartLine.Visible = true;
                    m_RfEnvelopeTraceGraph.RampUpStartLine.Value = m_RampUpStartTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.RampUpStartLine.Visible = false;
                }
                if (m_RampUpStopTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.RampUpStopLine.Visible = true;
                    m_RfEnvelopeTraceGraph.RampUpStopLine.Value = m_RampUpStopTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.RampUpStopLine.Visible = false;
                }
                if (m_RampDownStartTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.RampDownStartLine.Visible = true;
                    m_RfEnvelopeTraceGraph.RampDownStartLine.Value = m_RampDownStartTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.RampDownStartLine.Visible = false;
                }
                if (m_RampDownStopTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.RampDownStopLine.Visible = true;
                    m_RfEnvelopeTraceGraph.RampDownStopLine.Value = m_RampDownStopTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.RampDownStopLine.Visible = false;
                }
            }
            else
            {
                // With lines off, positions are still copied from times other than -999, but all
                // four lines are hidden. The stored positions therefore stay current while hidden.
                if (m_RampUpStartTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.RampUpStartLine.Value = m_RampUpStartTime.Value;
                }
                if (m_RampUpStopTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.RampUpStopLine.Value = m_RampUpStopTime.Value;
                }
                if (m_RampDownStartTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.RampDownStartLine.Value = m_RampDownStartTime.Value;
                }
                if (m_RampDownStopTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.RampDownStopLine.Value = m_RampDownStopTime.Value;
                }

                m_RfEnvelopeTraceGraph.RampUpStartLine.Visible = false;
                m_RfEnvelopeTraceGraph.RampUpStopLine.Visible = false;
                m_RfEnvelopeTraceGraph.RampDownStartLine.Visible = false;
                m_RfEnvelopeTraceGraph.RampDownStopLine.Visible = false;
            }
            m_RfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.UpdateByClient);
        }

        private void OnBurstLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, this.UpdateBurstLine);
        }

        private void UpdateBurstLine()
        {
            // Unlike the ramp lines, switching burst lines off hides them without copying the
            // times.
            if (m_BurstLineState.Value)
            {
                if (m_BurstStartTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.BurstStartLine.Visible = true;
                    m_RfEnvelopeTraceGraph.BurstStartLine.Value = m_BurstStartTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.BurstStartLine.Visible = false;
                }
                if (m_BurstStopTime.Value != -999)
                {
                    m_RfEnvelopeTraceGraph.BurstStopLine.Visible = true;
                    m_RfEnvelopeTraceGraph.BurstStopLine.Value = m_BurstStopTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.BurstStopLine.Visible = false;
                }
            }
            else
            {
                m_RfEnvelopeTraceGraph.BurstStartLine.Visible = false;
                m_RfEnvelopeTraceGraph.BurstStopLine.Visible = false;
            }
            m_RfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.UpdateByClient);
        }
        #endregion

        #region Internal Functions

        /// <summary>
        /// Calculates and reassigns X Scale parameters.
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="xRefPos"></param>
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            // The axis spans ten divisions, placed by the reference position. Example: reference 0
            // and 1e-6 per division give -5e-6 to 5e-6 at position 1, 0 to 1e-5 at position 0, and
            // -1e-5 to 0 at position 2.
            double xMin, xMax;

            // Using XRefPosition to determine the start and stop time.
            switch (xRefPos)
            {
                case 0: // Ref lvl at left
                    xMin = refLevel;
                    xMax = refLevel + scalePerDiv * 10;
                    break;
                case 1: // Ref lvl at center
                    xMin = refLevel - scalePerDiv * 5;
                    xMax = refLevel + scalePerDiv * 5;
                    break;
                case 2: // Ref lvl at right
                    xMin = refLevel - scalePerDiv * 10;
                    xMax = refLevel;
                    break;
                default:
                    // Positions outside 0 to 2 throw a plain Exception before any field or graph
                    // range changes.
                    throw new Exception("No valid XRefPositionRfEnv exists in PvTRfEnvelopeGraphControl.cs");
            }
            // The span is kept in fields and also given to the graph, both as its X range and as
            // StartX and StopX.
            this.m_xMin = xMin;
            this.m_xMax = xMax;
            this.m_RfEnvelopeTraceGraph.SetUpXRange(xMin, xMax);
            m_RfEnvelopeTraceGraph.StartX = xMin;
            m_RfEnvelopeTraceGraph.StopX = xMax;
        }

        /// <summary>
        /// Calculates and reassigns Y Scale parameters.
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="yRefPos"></param>
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            // Ten divisions again, with larger values toward the top. Example: reference 0 and 10
            // per division give -100 to 0 at position 0, -50 to 50 at position 1, and 0 to 100 at
            // position 2.
            double yMin, yMax;

            // Using YRefPosition to determine the top and bottom of the Y axis.
            switch (yRefPos)
            {
                case 0: // Ref lvl at top
                    yMax = refLevel;
                    yMin = refLevel - scalePerDiv * 10;
                    break;
                case 1: // Ref lvl at center
                    yMax = refLevel + scalePerDiv * 5;
                    yMin = refLevel - scalePerDiv * 5;
                    break;
                case 2: // Ref lvl at bottom
                    yMax = refLevel + scalePerDiv * 10;
                    yMin = refLevel;
                    break;
                default:
                    // An unsupported position throws before SetUpYRange, so the previous Y range
                    // stays on the graph.
                    throw new Exception("No valid YRefPositionRfEnv exists in PvT PvTRfEnvelopeGraphControl.cs");
            }
            m_RfEnvelopeTraceGraph.SetUpYRange(yMin, yMax);
        }

        #endregion
    }
}
