/*
 * Shows the LTE power-versus-time RF envelope on a graph. It lays out up to seven traces: the
 * envelope, max and min hold, the upper and lower limit masks, a 70 µs RMS trace and an off-power
 * limit line. It also draws the trigger, burst and ramp time lines and the marker readout.
 * Initialize wires it to a measurement in three steps: BindData fetches parameters by key,
 * InitializeEventConnectionMgr hooks change handlers, and InitializeGraph seeds the display.
 * Afterwards UpdateResults and UpdateMarkers push new data into the graph. Parameter handlers post
 * their work to the control's thread and redraw only the affected part. The multicarrier and 70 µs
 * RMS paths run only when the measurement is an LteAdvPvTMeasurement.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using MarkerMode = Agilent.SA.Graph.MarkerMode;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LtePvT
{
    [DesignerCategory("")]
    public class PvTRfEnvelopeGraphControl : ResultControl
    {
        #region Private Data
        private Container components;
        /// <summary>
        /// Declared as the plain TDD graph type, but InitializeComponent stores the advanced
        /// subclass here when the parent measurement is an LteAdvPvTMeasurement.
        /// </summary>
        private PvTRFEnvelopeGraphTDDLTE m_RfEnvelopeTraceGraph;
        private IDataDictionary m_data;
        private LtePvTMeasurement m_parentMeas;
        /// <summary>
        /// Supplied by the two-argument constructor; InitializeEventConnectionMgr registers every
        /// parameter change handler through it.
        /// </summary>
        private EventConnectionManager m_EventConnectionMgr;
        /// <summary>
        /// Taken from the parent measurement at construction; UpdateMarkers reads all marker state,
        /// type, position and trace choices from it.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Graph trace indices used throughout: 0 RF envelope, 1 max hold, 2 min hold, 3 upper
        /// limit, 4 lower limit, 5 70 µs RMS, 6 off-power limit. NumOfTraces is set to this count
        /// for both measurement types.
        /// </summary>
        private const int TOTAL_NUM_TRACES = 7;
        #region Parameters in data dictionary
        private SAListParameter<float> m_RfEnvelopeTrace;
        private SAListParameter<float> m_MaxHoldTrace;
        private SAListParameter<float> m_MinHoldTrace;
        private SAListParameter<float> m_UpperLimitMaskTrace;
        private IFrequencyParameter m_IFBw;
        private IEnumParameter m_IFFilterType;
        private IIntParameter m_NumOfSamples;
        private ITimeParameter m_StartTime;
        private ITimeParameter m_StopTime;
        private ITimeParameter m_SampleInterval;
        private ITimeParameter m_TriggerTime;
        private ITimeParameter m_BurstStartTime;
        private ITimeParameter m_BurstStopTime;
        private ITimeParameter m_RampUpStartTime;
        private ITimeParameter m_RampUpStopTime;
        private ITimeParameter m_RampDownStartTime;
        private ITimeParameter m_RampDownStopTime;
        private IBooleanParameter m_MaxHoldState;
        private IBooleanParameter m_MinHoldState;
        private IBooleanParameter m_LimitMaskState;
        private IBooleanParameter m_AllowToShowLimitMask;
        private IBooleanParameter m_dirtyMarkerFlag;
        private double m_xMin;
        private double m_xMax;
        /// <summary>
        /// Cached copy of the sample interval, written only by OnSampleInterval_ValueChanged. Every
        /// trace Update passes it, so traces pushed before that handler runs get 0.
        /// </summary>
        private double m_sampleInterval;
        private ITimeParameter m_XRefLevelRfEnv;
        private ITimeParameter m_XScalePerDivRfEnv;
        private IEnumParameter m_XRefPositionRfEnv;
        private IAmplitudeParameter m_YRefLevelRfEnv;
        private IRelativeAmplitudeParameter m_YScalePerDivRfEnv;
        private IEnumParameter m_YRefPositionRfEnv;
        private IBooleanParameter m_TriggerLineState;
        private IBooleanParameter m_BurstLineState;
        private IBooleanParameter m_RampLineState;

        // LTEA Multicarrier parameters.
        private IEnumParameter _linkType;
        /// <summary>
        /// These multicarrier fields, like the Pmax and 5b ones below, are bound only for an
        /// LteAdvPvTMeasurement. Each code path that reads them sits behind that same type check.
        /// </summary>
        private IEnumParameter _currentComponentCarrier;
        private IIntParameter _numActiveCC;
        private IBooleanParameterArray _measureCarrierArray;

        // Pmax
        private SAListParameter<float> _entireRf70usRMStrace;
        private IBooleanParameter _power70usRMSTraceState;
        private IBooleanParameter _burstTraceState;

        // 5b
        private SAListParameter<float> _offPowerLimitMaskTrace;
        #endregion Parameters in data dictionary
        #endregion Private Data

        #region Construction
        public PvTRfEnvelopeGraphControl()
        {
            InitializeComponent();
            m_markerDataHandler = m_parentMeas.MarkerDataHandler;

            DefaultGraph = m_RfEnvelopeTraceGraph;
        }

        public PvTRfEnvelopeGraphControl(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
        {
            m_EventConnectionMgr = eventConnectionMgr;
            // The measurement is stored before InitializeComponent because InitializeComponent
            // chooses the graph subclass from its type; reversing the two lines would always build
            // the plain graph.
            m_parentMeas = theMeas as LtePvTMeasurement;
            InitializeComponent();

            m_markerDataHandler = m_parentMeas.MarkerDataHandler;

            DefaultGraph = m_RfEnvelopeTraceGraph;
        }

        public void Initialize(IMeasurement theMeas)
        {
            // The cast throws if the measurement is not an LtePvTMeasurement. BindData must run
            // before InitializeEventConnectionMgr, because the handlers are attached to the
            // parameter objects it fetches. Both must come before InitializeGraph, which reads
            // those parameters and calls the handlers directly.
            m_parentMeas = (LtePvTMeasurement)theMeas;
            BindData();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Builds the graph and sets its designer-style defaults inside SuspendLayout/ResumeLayout
        /// so layout runs once. The graph starts with a Y scale of -120 to 0 and fills the whole
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            if (m_parentMeas is LteAdvPvTMeasurement)
            {
                this.m_RfEnvelopeTraceGraph = new PvTRFEnvelopeGraphTDDLTEADV();
            }
            else
            {
                this.m_RfEnvelopeTraceGraph = new PvTRFEnvelopeGraphTDDLTE();
            }

            this.SuspendLayout();


            /// 
            /// m_RfEnvelopeTraceGraph
            /// 
            this.m_RfEnvelopeTraceGraph.AllowDrop = true;
            this.m_RfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeTraceGraph.AnnotationOn = true;
            this.m_RfEnvelopeTraceGraph.AnnXColor = Color.White;
            this.m_RfEnvelopeTraceGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
            this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeTraceGraph.AnnYColor = Color.White;
            this.m_RfEnvelopeTraceGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
            this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
            this.m_RfEnvelopeTraceGraph.BackColor = Color.Black;
            this.m_RfEnvelopeTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
            ""};
            this.m_RfEnvelopeTraceGraph.DataCount = 6;
            this.m_RfEnvelopeTraceGraph.DataXUnit = "";
            this.m_RfEnvelopeTraceGraph.DataYUnit = "";
            this.m_RfEnvelopeTraceGraph.DebugMask = 0;
            this.m_RfEnvelopeTraceGraph.DebugName = "";
            this.m_RfEnvelopeTraceGraph.DirtyFlag = true;
            this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTraceGraph.DrawAltColor = Color.Red;
            this.m_RfEnvelopeTraceGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Bar;
            this.m_RfEnvelopeTraceGraph.DrawColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Colored;
            this.m_RfEnvelopeTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.RectPoints;
            this.m_RfEnvelopeTraceGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.UserDraw;
            this.m_RfEnvelopeTraceGraph.DrawSymColor = Color.Lime;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeTraceGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.BothSym;
            this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
            this.m_RfEnvelopeTraceGraph.GridBackColor = Color.Black;
            this.m_RfEnvelopeTraceGraph.GridBorderColor = Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeTraceGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_RfEnvelopeTraceGraph.GridColor = Color.Gray;
            this.m_RfEnvelopeTraceGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeTraceGraph.GridText = new string[] {
            ""};
            this.m_RfEnvelopeTraceGraph.GridVisible = true;
            this.m_RfEnvelopeTraceGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Plus;
            this.m_RfEnvelopeTraceGraph.GridXMaxDecades = 10;
            this.m_RfEnvelopeTraceGraph.GridXTicks = 10;
            this.m_RfEnvelopeTraceGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Plus;
            this.m_RfEnvelopeTraceGraph.GridYTicks = 10;
            this.m_RfEnvelopeTraceGraph.IFBWText = 0;
            this.m_RfEnvelopeTraceGraph.IsChanged = false;
            this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeTraceGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTraceGraph.MkrColor = Color.Red;
            this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
            this.m_RfEnvelopeTraceGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Normal;
            this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
            this.m_RfEnvelopeTraceGraph.MkrsLineWidth = 0F;
            this.m_RfEnvelopeTraceGraph.MkrVisible = false;
            this.m_RfEnvelopeTraceGraph.Name = "m_RfEnvelopeTraceGraph";
            this.m_RfEnvelopeTraceGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeTraceGraph.NumOfSamplesText = 0;
            this.m_RfEnvelopeTraceGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LinearCoord;
            this.m_RfEnvelopeTraceGraph.SclXDataMax = 0;
            this.m_RfEnvelopeTraceGraph.SclXDataMin = 0;
            this.m_RfEnvelopeTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.System;
            this.m_RfEnvelopeTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LinearCoord;
            this.m_RfEnvelopeTraceGraph.SclYMax = 0;
            this.m_RfEnvelopeTraceGraph.SclYMin = -120;
            this.m_RfEnvelopeTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.System;
            this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
            this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
            this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(528, 300);
            this.m_RfEnvelopeTraceGraph.StartX = 0;
            this.m_RfEnvelopeTraceGraph.StopX = 0;
            this.m_RfEnvelopeTraceGraph.TabIndex = 0;
            this.m_RfEnvelopeTraceGraph.Text = "";
            this.m_RfEnvelopeTraceGraph.Title = "";
            this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.YRefLevelBottom = 0;
            this.m_RfEnvelopeTraceGraph.YRefLevelTop = 0;

            this.Controls.Add(this.m_RfEnvelopeTraceGraph);
            this.Name = "PvTRfEnvelopeGraphControl";
            this.Size = new System.Drawing.Size(528, 300);
            this.ResumeLayout(false);
        }

        void BindData()
        {
            // The measurement doubles as the data container; every parameter below is looked up by
            // string key in its data dictionary.
            IDataContainer dataContainer = (IDataContainer)m_parentMeas;
            m_data = dataContainer.DataDictionary;

            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
            m_MaxHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            m_MinHoldTrace = m_data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            m_UpperLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
            m_XRefLevelRfEnv = m_data.SafeGet<ITimeParameter>("PVT_XRefLevel_RfEnv");
            m_XScalePerDivRfEnv = m_data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_RfEnv");
            m_XRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv");
            m_YRefLevelRfEnv = m_data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_RfEnv");
            m_YScalePerDivRfEnv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("PVT_YRefPosition_RfEnv");
            m_IFBw = m_data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_IFFilterType = m_data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_NumOfSamples = m_data.SafeGet<IIntParameter>("PVT_ActualAcqPoints");
            m_SampleInterval = m_data.SafeGet<ITimeParameter>("PVT_SampleInterval");
            // Start and stop times come from the keys "Start Frequency" and "Stop Frequency" as
            // time parameters. They seed StartX/StopX only once, in InitializeGraph.
            m_StartTime = m_data.SafeGet<ITimeParameter>("Start Frequency");
            m_StopTime = m_data.SafeGet<ITimeParameter>("Stop Frequency");
            m_MaxHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            m_MinHoldState = m_data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            m_LimitMaskState = m_data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_AllowToShowLimitMask = m_data.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask");
            m_TriggerTime = m_data.SafeGet<ITimeParameter>("PVT_TriggerTime");
            m_BurstStartTime = m_data.SafeGet<ITimeParameter>("PVT_BurstStart");
            m_BurstStopTime = m_data.SafeGet<ITimeParameter>("PVT_BurstStop");
            m_RampUpStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStart");
            m_RampUpStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampUpStop");
            m_RampDownStartTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStart");
            m_RampDownStopTime = m_data.SafeGet<ITimeParameter>("PVT_RampDownStop");
            m_TriggerLineState = m_data.SafeGet<IBooleanParameter>("PVT_TriggerLineState");
            m_BurstLineState = m_data.SafeGet<IBooleanParameter>("PVT_BurstLineState");
            m_RampLineState = m_data.SafeGet<IBooleanParameter>("PVT_RampLineState");

            // Only the advanced measurement supplies link type, component carrier, 70 µs RMS and
            // off-power keys. For the plain measurement these fields stay null.
            if (m_parentMeas is LteAdvPvTMeasurement)
            {
                _linkType = m_data.SafeGet<IEnumParameter>("DemodLTELinkType");
                _currentComponentCarrier = m_data.SafeGet<IEnumParameter>("Current Component Carrier");
                _numActiveCC = m_data.SafeGet<IIntParameter>("Multi-Carrier Active CC Number");
                _measureCarrierArray = m_data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
                _entireRf70usRMStrace = m_data.SafeGet<SAListParameter<float>>("PVT_EntireRf70usRMSTrace");
                _power70usRMSTraceState = m_data.SafeGet<IBooleanParameter>("PVT_70usRMSTraceState");
                _burstTraceState = m_data.SafeGet<IBooleanParameter>("PVT_BurstTraceState");
                _offPowerLimitMaskTrace = m_data.SafeGet<SAListParameter<float>>("PVT_OffPowerLimitMaskLine");
            }
        }
        void InitializeEventConnectionMgr()
        {

            // Each Add ties a parameter's change event to a handler. The handler re-reads the
            // current values, so it works the same when called with a null or empty EventArgs.
            m_EventConnectionMgr.Add(m_IFBw, OnIFBwValueChanged);
            m_EventConnectionMgr.Add(m_IFFilterType, OnIFFilterType_ValueChanged);
            m_EventConnectionMgr.Add(m_NumOfSamples, OnNumOfSamples_ValueChanged);
            m_EventConnectionMgr.Add(m_SampleInterval, OnSampleInterval_ValueChanged);
            m_EventConnectionMgr.Add(m_MaxHoldState, OnMaxHoldState_ValueChanged);
            m_EventConnectionMgr.Add(m_MinHoldState, OnMinHoldState_ValueChanged);
            // Both AllowToShowLimitMask and LimitMaskState go to the same handler because trace 3
            // is shown only when both are true.
            m_EventConnectionMgr.Add(m_AllowToShowLimitMask, OnLimitMaskState_ValueChanged);
            m_EventConnectionMgr.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            // Reference level, scale per division and reference position all map to one handler,
            // since the X range depends on all three together. The Y group below follows the same
            // pattern.
            m_EventConnectionMgr.Add(m_XRefLevelRfEnv, OnXRefLevelValueChanged);
            m_EventConnectionMgr.Add(m_XScalePerDivRfEnv, OnXRefLevelValueChanged);
            m_EventConnectionMgr.Add(m_XRefPositionRfEnv, OnXRefLevelValueChanged);
            m_EventConnectionMgr.Add(m_YRefLevelRfEnv, OnYScaleValueChanged);
            m_EventConnectionMgr.Add(m_YScalePerDivRfEnv, OnYScaleValueChanged);
            m_EventConnectionMgr.Add(m_YRefPositionRfEnv, OnYScaleValueChanged);
            m_EventConnectionMgr.Add(m_LimitMaskState, OnLimitMaskState_ValueChanged);
            m_EventConnectionMgr.Add(m_RampLineState, OnRampLineStateValueChanged);
            m_EventConnectionMgr.Add(m_TriggerLineState, this.OnTriggerLineStateValueChanged);
            m_EventConnectionMgr.Add(m_BurstLineState, this.OnBurstLineStateValueChanged);

            if (m_parentMeas is LteAdvPvTMeasurement)
            {
                m_EventConnectionMgr.Add(_linkType, CCInfo_ValueChanged);
                m_EventConnectionMgr.Add(_currentComponentCarrier, CCInfo_ValueChanged);
                m_EventConnectionMgr.Add(_numActiveCC, CCInfo_ValueChanged);
                m_EventConnectionMgr.Add(_measureCarrierArray, CCInfo_ValueChanged);
                // Called once by hand so the carrier text is filled in at start-up rather than
                // waiting for the first change of one of the four carrier parameters.
                CCInfo_ValueChanged(this, EventArgs.Empty);
                m_EventConnectionMgr.Add(_power70usRMSTraceState, On70usRMSTraceState_ValueChanged);
                m_EventConnectionMgr.Add(_burstTraceState, OnBurstTraceState_ValueChanged);
            }
        }

        void InitializeGraph()
        {
            m_RfEnvelopeTraceGraph.Title = "";
            // These start and stop values are temporary. OnXRefLevelValueChanged below recomputes
            // the X range and overwrites StartX/StopX when its posted delegate runs.
            m_RfEnvelopeTraceGraph.StartX = m_StartTime.Value;
            m_RfEnvelopeTraceGraph.StopX = m_StopTime.Value;
            // The handlers are called directly to seed the annotations from the current parameter
            // values. Each posts its work through ControlsHelper.SafeBeginInvoke rather than
            // applying it inline.
            this.OnIFBwValueChanged(this, null);
            this.OnIFFilterType_ValueChanged(this, null);
            this.OnNumOfSamples_ValueChanged(this, null);
            this.OnSampleInterval_ValueChanged(this, null);
            this.OnXRefLevelValueChanged(this, null);
            this.OnYScaleValueChanged(this, null);
            m_RfEnvelopeTraceGraph.NumOfTraces = TOTAL_NUM_TRACES;
            int[] order;

            // Pmax ordering has power70usRMSTrace added.
            if (m_parentMeas is LteAdvPvTMeasurement)
            {
                // The advanced order lists all seven trace indices, adding 5 (70 µs RMS) and 6
                // (off-power limit). The plain order lists only indices 0 through 4.
                order = new int[] { 2, 1, 0, 5, 4, 3, 6 };
            }
            else
            {
                order = new int[] { 2, 1, 0, 4, 3 };
            }

            m_RfEnvelopeTraceGraph.CDraw.Order = order;

            // Upper Limit
            m_RfEnvelopeTraceGraph.Traces[3].Label.Name = "Upper Limit";
            // Upper and lower limits share a bright green normal colour and a dark green view
            // colour. Their labels are hidden.
            m_RfEnvelopeTraceGraph.Traces[3].NormalColor = Color.FromArgb(0, 255, 0);
            m_RfEnvelopeTraceGraph.Traces[3].ViewColor = Color.DarkGreen;
            m_RfEnvelopeTraceGraph.Traces[3].Label.Visible = false;

            // Lower Limit
            m_RfEnvelopeTraceGraph.Traces[4].Label.Name = "Lower Limit";
            m_RfEnvelopeTraceGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 0);
            m_RfEnvelopeTraceGraph.Traces[4].ViewColor = Color.DarkGreen;
            m_RfEnvelopeTraceGraph.Traces[4].Label.Visible = false;
            // The lower-limit trace starts off, and OnLimitMaskState_ValueChanged only ever
            // switches it off.
            m_RfEnvelopeTraceGraph.Traces[4].On = false;

            // Off Power Limit
            m_RfEnvelopeTraceGraph.Traces[6].Label.Name = "Off Power Limit";
            m_RfEnvelopeTraceGraph.Traces[6].NormalColor = Color.FromArgb(255, 0, 255);
            m_RfEnvelopeTraceGraph.Traces[6].ViewColor = Color.Pink;
            m_RfEnvelopeTraceGraph.Traces[6].Label.Visible = false;
            // The off-power limit trace starts off; Update70usRMSTrace turns it and its label on
            // only for downlink with the 70 µs RMS state enabled.
            m_RfEnvelopeTraceGraph.Traces[6].On = false;

            // The trigger line is white, the burst start and stop lines are red, and all four ramp
            // lines are blue.
            m_RfEnvelopeTraceGraph.TriggerLine.LineColor = Color.FromArgb(255, 255, 255);
            m_RfEnvelopeTraceGraph.BurstStartLine.LineColor = Color.FromArgb(255, 0, 0);
            m_RfEnvelopeTraceGraph.BurstStopLine.LineColor = Color.FromArgb(255, 0, 0);
            m_RfEnvelopeTraceGraph.RampUpStartLine.LineColor = Color.FromArgb(0, 0, 255);
            m_RfEnvelopeTraceGraph.RampUpStopLine.LineColor = Color.FromArgb(0, 0, 255);
            m_RfEnvelopeTraceGraph.RampDownStartLine.LineColor = Color.FromArgb(0, 0, 255);
            m_RfEnvelopeTraceGraph.RampDownStopLine.LineColor = Color.FromArgb(0, 0, 255);
        }
        #endregion Initialization

        bool RFEnvelopTraceAvailable
        {
            // A trace counts as available only when bound and holding at least two points. For
            // example, a bound but empty list, or one with a single point, makes UpdateResults
            // return early.
            get { return m_RfEnvelopeTrace != null && m_RfEnvelopeTrace.Value.Length >= 2; }
        }

        bool MaxHoldTraceAvailable
        {
            get { return m_MaxHoldTrace != null && m_MaxHoldTrace.Value.Length >= 2; }
        }

        bool MinHoldTraceAvailable
        {
            get { return m_MinHoldTrace != null && m_MinHoldTrace.Value.Length >= 2; }
        }

        bool UpperLimitMaskTraceAvailable
        {
            get { return m_UpperLimitMaskTrace != null && m_UpperLimitMaskTrace.Value.Length >= 2; }
        }

        bool EntireRf70usRMStraceAvailable
        {
            get { return _entireRf70usRMStrace != null && _entireRf70usRMStrace.Value.Length >= 2; }
        }

        bool IsDownlink
        {
            // Reads _linkType, which is bound only for the advanced measurement. It is evaluated
            // only inside the advanced branch of UpdateResults.
            get { return ((LteLinkType)_linkType.Value) == LteLinkType.Downlink; }
        }

        #region Update Result
        public void UpdateResults()
        {
            if (this.m_parentMeas is LteAdvPvTMeasurement)
            {
                // For the advanced measurement the envelope is required only when the burst trace
                // is enabled. The 70 µs RMS trace is required only for downlink with its state on.
                // Max and min hold are required only when enabled, and the upper limit mask is
                // always required.
                if (this._burstTraceState.Value && !this.RFEnvelopTraceAvailable ||
                     this.m_MaxHoldState.Value && !this.MaxHoldTraceAvailable ||
                      this.m_MinHoldState.Value && !this.MinHoldTraceAvailable ||
                      !this.UpperLimitMaskTraceAvailable ||
                      this.IsDownlink && _power70usRMSTraceState.Value && !this.EntireRf70usRMStraceAvailable)
                {
                    return;
                }
            }
            else
            {
                // For the plain measurement the envelope and upper limit mask are always required;
                // max and min hold only when enabled.
                if (!this.RFEnvelopTraceAvailable ||
                     this.m_MaxHoldState.Value && !this.MaxHoldTraceAvailable ||
                      this.m_MinHoldState.Value && !this.MinHoldTraceAvailable ||
                      !this.UpperLimitMaskTraceAvailable)
                {
                    return;
                }
            }

            // The envelope length is the reference count that every other drawn trace must match.
            int rfEnvelopeLength = m_RfEnvelopeTrace.Value.Length;
            if (rfEnvelopeLength < 2)
            {
                return;
            }

            ///////////////////////////////////////////////////////////////////////////
            // LIMITS MUST BE DRAWN AFTER OTHER TRACES because of marker update

            if (m_UpperLimitMaskTrace.Value.Length != rfEnvelopeLength
                 || (m_MaxHoldState.Value && (m_MaxHoldTrace.Value.Length != rfEnvelopeLength))
                 || (m_MinHoldState.Value && (m_MinHoldTrace.Value.Length != rfEnvelopeLength)))
            {
                // We trust that the event :on Flag Invalidated always called after bind data event
                return;
            }
            else
            {
                // Every trace Update below receives the same leading arguments and the envelope
                // length as both counts, so all traces share one x spacing built from
                // m_sampleInterval.
                if (m_parentMeas is LteAdvPvTMeasurement)
                {
                    if (_burstTraceState.Value)
                    {
                        m_RfEnvelopeTraceGraph.Traces[0].Update
                          (-0.0001, m_sampleInterval, m_RfEnvelopeTrace.Value, rfEnvelopeLength, rfEnvelopeLength);
                    }
                }
                else
                {
                    m_RfEnvelopeTraceGraph.Traces[0].Update
                          (-0.0001, m_sampleInterval, m_RfEnvelopeTrace.Value, rfEnvelopeLength, rfEnvelopeLength);
                }


                if (m_MaxHoldState.Value)
                    m_RfEnvelopeTraceGraph.Traces[1].Update
                        (-0.0001, m_sampleInterval, m_MaxHoldTrace.Value, rfEnvelopeLength, rfEnvelopeLength);

                if (m_MinHoldState.Value)
                    m_RfEnvelopeTraceGraph.Traces[2].Update
                        (-0.0001, m_sampleInterval, m_MinHoldTrace.Value, rfEnvelopeLength, rfEnvelopeLength);

                // The upper limit only gets new data here when showing it is allowed; otherwise it
                // is turned off. Turning it back on is left to OnLimitMaskState_ValueChanged.
                if (m_AllowToShowLimitMask.Value)
                    m_RfEnvelopeTraceGraph.Traces[3].Update
                        (-0.0001, m_sampleInterval, m_UpperLimitMaskTrace.Value, rfEnvelopeLength, rfEnvelopeLength);
                else
                    m_RfEnvelopeTraceGraph.Traces[3].On = false;
            }

            if (m_parentMeas is LteAdvPvTMeasurement)
            {
                // Runs after the limit mask update, and before the time lines and the final
                // redraw.
                Update70usRMSTrace(rfEnvelopeLength);
            }

            // Each line update triggers its own Draw refresh. The Refresh below then draws once
            // more with all traces in place.
            UpdateRampLine(m_RampLineState.Value);
            UpdateTriggerLine(m_TriggerLineState.Value);
            UpdateBurstLine(m_BurstLineState.Value);
            ////////////////////////////////////////////////////////////////////////

            m_RfEnvelopeTraceGraph.Refresh(RefreshType.Draw);
        }

        /// <summary>
        /// Shows trace 5 and trace 6 only for downlink with the 70 µs RMS state on. It returns
        /// without changing their On state when the RMS trace length differs from the envelope
        /// length. Otherwise both are hidden.
        /// </summary>
        private void Update70usRMSTrace(int rfEnvelopeLength)
        {
            /*  This way, we should be good for all link direction and captured subframe number.
                Guidelines for 70usec RMS Traces
                o 70usec RMS Traces should be Shown ONLY when,
                    ** Power Meas with Burst Subchase is enabled AND
                    ** Link Direction is Downlink
                Guidelines for OFF Power Limit Line
                o OFF Power Limit Line should be turned on ONLY when,
                    ** Power Meas is enabled AND
                    ** Link Direction is Downlink
             */

            // If power Meas is on AND Downlink
            if (_power70usRMSTraceState.Value && (LteLinkType)_linkType.Value == LteLinkType.Downlink)
            {
                if (_entireRf70usRMStrace.Value.Length != rfEnvelopeLength)
                {
                    // We trust that the event :on Flag Invalidated always called after bind data event
                    return;
                }

                // The pass/fail flag is read from the dictionary on every call rather than cached.
                IBooleanParameter powerOff = m_data["PVT_OffPower_Fail"] as IBooleanParameter;
                if (powerOff.Value == true)
                {
                    // On an off-power failure, trace 5's upper alternate limit points at trace
                    // index 6, the off-power limit line; -1 clears both limit links. For example,
                    // PVT_OffPower_Fail true gives Upper 6, Lower -1, and false gives -1 and -1.
                    m_RfEnvelopeTraceGraph.CData[5].AltLimitTraceUpper = 6;
                    m_RfEnvelopeTraceGraph.CData[5].AltLimitTraceLower = -1;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.CData[5].AltLimitTraceUpper = -1;
                    m_RfEnvelopeTraceGraph.CData[5].AltLimitTraceLower = -1;
                }

                m_RfEnvelopeTraceGraph.Traces[5].Update
                            (-0.0001, m_sampleInterval, _entireRf70usRMStrace.Value, rfEnvelopeLength, rfEnvelopeLength);

                m_RfEnvelopeTraceGraph.Traces[6].Update
                            (-0.0001, m_sampleInterval, _offPowerLimitMaskTrace.Value, rfEnvelopeLength, rfEnvelopeLength);

                // The label name is set again on each update before being made visible, so it
                // always reads "Off Power Limit" while shown.
                m_RfEnvelopeTraceGraph.Traces[6].Label.Name = "Off Power Limit";
                m_RfEnvelopeTraceGraph.Traces[6].Label.Visible = true;

                m_RfEnvelopeTraceGraph.Traces[5].On = true;
                m_RfEnvelopeTraceGraph.Traces[6].On = true;
            }
            else
            {
                m_RfEnvelopeTraceGraph.Traces[5].On = false;
                m_RfEnvelopeTraceGraph.Traces[6].On = false;
                m_RfEnvelopeTraceGraph.Traces[6].Label.Visible = false;
            }
        }

        /// <summary>
        /// Copies the state of markers 0 to 11 from the marker data handler into the graph. It then
        /// fills the two-line readout for the selected marker and repaints.
        /// </summary>
        public void UpdateMarkers()
        {
            for (int iMaker = 0; iMaker < 12; iMaker++)
            {
                // I want to check and see if the marker I'm trying to
                // update is even visible.  If not, then set the state to
                // NORMAL mode and skip updating it.

                if (!m_markerDataHandler.GetMarkerState(iMaker))
                {
                    // A marker whose state is off is set to None and keeps its previous position
                    // and trace.
                    this.m_RfEnvelopeTraceGraph.Markers[iMaker].Mode = MarkerMode.None;
                    continue; // to the next marker
                }
                switch (m_markerDataHandler.GetMarkerType(iMaker))
                {
                    case MarkerDepInfos.MarkerType.Normal:
                        this.m_RfEnvelopeTraceGraph.Markers[iMaker].Mode = MarkerMode.Normal;
                        break;
                    case MarkerDepInfos.MarkerType.Delta:
                        // A delta marker needs its reference marker number set along with its
                        // mode.
                        this.m_RfEnvelopeTraceGraph.Markers[iMaker].RefNumber =
                                        m_markerDataHandler.GetMarkerReference(iMaker);
                        this.m_RfEnvelopeTraceGraph.Markers[iMaker].Mode = MarkerMode.Delta;
                        break;
                    case MarkerDepInfos.MarkerType.Off:
                        this.m_RfEnvelopeTraceGraph.Markers[iMaker].Mode = MarkerMode.None;
                        break;
                }

                this.m_RfEnvelopeTraceGraph.Markers[iMaker].X = m_markerDataHandler.GetMarkerAbsXPosition(iMaker);
                this.m_RfEnvelopeTraceGraph.Markers[iMaker].Y = m_markerDataHandler.GetMarkerAbsYPosition(iMaker);
                // The trace number from the handler is used directly as an index into the graph's
                // trace list, using the index map given with TOTAL_NUM_TRACES.
                this.m_RfEnvelopeTraceGraph.Markers[iMaker].TraceData =
                        this.m_RfEnvelopeTraceGraph.Traces[m_markerDataHandler.GetMarkerTrace(iMaker)];
            }
            this.m_RfEnvelopeTraceGraph.SelectedMarker = m_markerDataHandler.GetSelectedMarker();

            // update marker readout
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                // The selected marker number is treated as one-based, so selected marker 3 reads
                // index 2 from the handler and the value arrays.
                int markerNumZeroBased = m_markerDataHandler.GetSelectedMarker() - 1;

                MarkerTraceType type = (MarkerTraceType)m_markerDataHandler.GetMarkerTrace(markerNumZeroBased);
                string yUnits = string.Empty;
                switch (m_markerDataHandler.GetMarkerType(markerNumZeroBased))
                {
                    case MarkerDepInfos.MarkerType.Normal:
                        // PssNorm traces read in dBm/MHz whether the marker is normal or delta.
                        // Other traces read dBm for a normal marker and dB for a delta.
                        if (type == MarkerTraceType.PssNorm)
                        {
                            yUnits = "dBm/MHz";
                        }
                        else
                        {
                            yUnits = "dBm";
                        }
                        break;

                    case MarkerDepInfos.MarkerType.Delta:
                        if (type == MarkerTraceType.PssNorm)
                        {
                            yUnits = "dBm/MHz";
                        }
                        else
                        {
                            yUnits = "dB";
                        }
                        break;

                    case MarkerDepInfos.MarkerType.Off:
                        yUnits = string.Empty;
                        break;
                    default:
                        break;
                }
                // The X readout takes the raw value; an absent or wrongly typed MarkerXValue entry
                // leaves the first line unchanged.
                IDoubleParameterArray markerXvals = m_data["MarkerXValue"] as IDoubleParameterArray;
                if (markerXvals != null)
                {
                    m_RfEnvelopeTraceGraph.MarkerReadOut.FirstLineText.Value = markerXvals[markerNumZeroBased].Value;
                }

                IDoubleParameterArray markerYvals = m_data["MarkerYValue"] as IDoubleParameterArray;
                if (markerYvals != null)
                {
                    // The Y readout uses the parameter's own formatted text with the unit
                    // appended, in place of the graph's formatting.
                    m_RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                    m_RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.FormatedString =
                        markerYvals[markerNumZeroBased].FormattedValue + yUnits;
                }

            }
            // Invalidate(false) repaints the graph without also invalidating its child controls.
            m_RfEnvelopeTraceGraph.Invalidate(false);
        }
        #endregion Region Update Result

        public void ReleaseResources()
        {
            // Releases the resources held by the graph's trace collection.
            m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        #region Event Handlers
        /// <summary>
        /// Shows carrier information in the slot the graph uses for time-per-sample text. Downlink
        /// shows the active carrier count, and other link types show the current component carrier.
        /// </summary>
        private void CCInfo_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if ((LteLinkType)_linkType.Value == LteLinkType.Downlink)
                {
                    // PadRight(30) pads the value text to 30 characters. For example, two active
                    // carriers give "Active CC(s) : 2" followed by 29 spaces.
                    m_RfEnvelopeTraceGraph.TimePerSampleTextDisplay.Name =
                        "Active CC(s) : " + _numActiveCC.Value.ToString().PadRight(30);
                }
                else
                {
                    m_RfEnvelopeTraceGraph.TimePerSampleTextDisplay.Name =
                        "Current CC : " + _currentComponentCarrier.Value.ToString().PadRight(30);
                }

                // Format, unit and value are cleared so the display shows only the name text built
                // above.
                m_RfEnvelopeTraceGraph.TimePerSampleTextDisplay.FormatedString = String.Empty;
                m_RfEnvelopeTraceGraph.TimePerSampleTextDisplay.FormatType = String.Empty;
                m_RfEnvelopeTraceGraph.TimePerSampleTextDisplay.Unit = String.Empty;
                m_RfEnvelopeTraceGraph.TimePerSampleTextDisplay.Value = 0;
                m_RfEnvelopeTraceGraph.TimePerSampleTextDisplay.Visible = true;
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Serial);
            });
        }

        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            // Each handler posts its work to the control's thread through
            // ControlsHelper.SafeBeginInvoke, because parameter change events are not assumed to
            // arrive on that thread.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.m_RfEnvelopeTraceGraph.IFBWText = m_IFBw.Value;
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Serial);
            });
        }

        private void OnIFFilterType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.m_RfEnvelopeTraceGraph.IFFilterTypeText = m_IFFilterType.Value.ToString();
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Serial);
            });
        }

        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_RfEnvelopeTraceGraph.NumOfSamplesText = m_NumOfSamples.Value;
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Serial);
            });
        }

        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The interval is cached in m_sampleInterval so UpdateResults and
                // Update70usRMSTrace use it for trace x spacing, and it is shown as the
                // time-per-sample annotation.
                m_sampleInterval = m_SampleInterval.Value;
                m_RfEnvelopeTraceGraph.TimePerSampleText = m_sampleInterval;
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Serial);
            });
        }

        private void OnMaxHoldState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The state is fetched from the dictionary by key rather than from the bound
                // field. A missing or wrongly typed entry leaves trace 1 unchanged, and the
                // min-hold handler below works the same way for trace 2.
                IBooleanParameter Enablemaxhold = m_data["PVT_MaxHoldState"] as IBooleanParameter;
                if (Enablemaxhold != null)
                {
                    if (Enablemaxhold.Value == true)
                    {
                        m_RfEnvelopeTraceGraph.Traces[1].On = true;
                    }
                    else
                    {
                        m_RfEnvelopeTraceGraph.Traces[1].On = false;
                    }
                }
            });
        }

        private void OnMinHoldState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                IBooleanParameter Enableminhold = m_data["PVT_MinHoldState"] as IBooleanParameter;
                if (Enableminhold != null)
                {
                    if (Enableminhold.Value == true)
                    {
                        m_RfEnvelopeTraceGraph.Traces[2].On = true;
                    }
                    else
                    {
                        m_RfEnvelopeTraceGraph.Traces[2].On = false;
                    }
                }
            });
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Shows or hides the graph's dirty-marker indicator to match the flag, then
                // repaints.
                m_RfEnvelopeTraceGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;

                // Invalidate Traces
                m_RfEnvelopeTraceGraph.Invalidate(false);
            });
        }

        private void On70usRMSTraceState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Acts only when the envelope has more than two points, a stricter test than the
                // two-point minimum used by the availability properties.
                if (m_RfEnvelopeTrace.Value.Length > 2)
                {
                    Update70usRMSTrace(m_RfEnvelopeTrace.Value.Length);
                    m_RfEnvelopeTraceGraph.Refresh(RefreshType.Draw);
                }
            });
        }

        private void OnBurstTraceState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Switches trace 0, the RF envelope, on or off from the burst trace state. A
                // missing entry leaves it unchanged.
                IBooleanParameter EnableburstTrace = m_data["PVT_BurstTraceState"] as IBooleanParameter;
                if (EnableburstTrace != null)
                {
                    if (EnableburstTrace.Value == true)
                    {
                        m_RfEnvelopeTraceGraph.Traces[0].On = true;
                    }
                    else
                    {
                        m_RfEnvelopeTraceGraph.Traces[0].On = false;
                    }
                }
            });
        }

        private void OnXRefLevelValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The X range is recomputed from all three current values, whichever one changed.
                CalculateXRange(m_XRefLevelRfEnv.Value, m_XScalePerDivRfEnv.Value, (int)m_XRefPositionRfEnv.Value);
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Serial);
            });
        }


        private void OnXScalePerDivValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                CalculateXRange(m_XRefLevelRfEnv.Value, m_XScalePerDivRfEnv.Value, (int)m_XRefPositionRfEnv.Value);
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Serial);
            });
        }

        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The Y reference marker follows the reference level before the visible range is
                // recomputed around it.
                m_RfEnvelopeTraceGraph.YRef.Value = m_YRefLevelRfEnv.Value;
                CalculateYRange(m_YRefLevelRfEnv.Value, m_YScalePerDivRfEnv.Value, (int)m_YRefPositionRfEnv.Value);
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Serial);
            });
        }

        private void OnLimitMaskState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // Trace 3 needs both the user's limit mask state and the measurement's permission.
                // When either is false, both limit traces are turned off.
                if (m_LimitMaskState.Value && m_AllowToShowLimitMask.Value)
                {
                    m_RfEnvelopeTraceGraph.Traces[3].On = true;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.Traces[3].On = false;
                    m_RfEnvelopeTraceGraph.Traces[4].On = false;
                }
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Draw);
            });
        }

        private void OnRampLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                UpdateRampLine(m_RampLineState.Value);
            });
        }

        /// <summary>
        /// When enabled, each of the four ramp lines is shown only if its time is a number; a NaN
        /// time hides that line. When disabled, all four are hidden, but any valid times are still
        /// copied so positions are current when the lines are turned back on.
        /// </summary>
        private void UpdateRampLine(bool RampLineState)
        {
            if (RampLineState == true)
            {
                if (!double.IsNaN(m_RampUpStartTime.Value))
                {
                    m_RfEnvelopeTraceGraph.RampUpStartLine.Visible = true;
                    m_RfEnvelopeTraceGraph.RampUpStartLine.Value = m_RampUpStartTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.RampUpStartLine.Visible = false;
                }

                if (!double.IsNaN(m_RampUpStopTime.Value))
                {
                    m_RfEnvelopeTraceGraph.RampUpStopLine.Visible = true;
                    m_RfEnvelopeTraceGraph.RampUpStopLine.Value = m_RampUpStopTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.RampUpStopLine.Visible = false;
                }

                if (!double.IsNaN(m_RampDownStartTime.Value))
                {
                    m_RfEnvelopeTraceGraph.RampDownStartLine.Visible = true;
                    m_RfEnvelopeTraceGraph.RampDownStartLine.Value = m_RampDownStartTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.RampDownStartLine.Visible = false;
                }

                if (!double.IsNaN(m_RampDownStopTime.Value))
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
                if (!double.IsNaN(m_RampUpStartTime.Value))
                {
                    m_RfEnvelopeTraceGraph.RampUpStartLine.Value = m_RampUpStartTime.Value;
                }

                if (!double.IsNaN(m_RampUpStopTime.Value))
                {
                    m_RfEnvelopeTraceGraph.RampUpStopLine.Value = m_RampUpStopTime.Value;
                }

                if (!double.IsNaN(m_RampDownStartTime.Value))
                {
                    m_RfEnvelopeTraceGraph.RampDownStartLine.Value = m_RampDownStartTime.Value;
                }

                if (!double.IsNaN(m_RampDownStopTime.Value))
                {
                    m_RfEnvelopeTraceGraph.RampDownStopLine.Value = m_RampDownStopTime.Value;
                }
                m_RfEnvelopeTraceGraph.RampUpStartLine.Visible = false;
                m_RfEnvelopeTraceGraph.RampUpStopLine.Visible = false;
                m_RfEnvelopeTraceGraph.RampDownStartLine.Visible = false;
                m_RfEnvelopeTraceGraph.RampDownStopLine.Visible = false;
            }
            m_RfEnvelopeTraceGraph.Refresh(RefreshType.Draw);
        }

        private void OnTriggerLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                UpdateTriggerLine(m_TriggerLineState.Value);
            });
        }

        /// <summary>
        /// Shows the trigger line at the trigger time only when enabled and the time is not NaN.
        /// When disabled, the line is hidden without updating its position.
        /// </summary>
        private void UpdateTriggerLine(bool TriggerLineState)
        {
            if (TriggerLineState == true)
            {
                if (!double.IsNaN(m_TriggerTime.Value))
                {
                    m_RfEnvelopeTraceGraph.TriggerLine.Visible = true;
                    m_RfEnvelopeTraceGraph.TriggerLine.Value = m_TriggerTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.TriggerLine.Visible = false;
                }
            }
            else
            {
                m_RfEnvelopeTraceGraph.TriggerLine.Visible = false;
            }

            m_RfEnvelopeTraceGraph.Refresh(RefreshType.Draw);
        }

        private void OnBurstLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                UpdateBurstLine(m_BurstLineState.Value);
            });
        }

        /// <summary>
        /// Shows each burst line only when enabled and its time is not NaN. When disabled, both are
        /// hidden without updating their positions.
        /// </summary>
        private void UpdateBurstLine(bool BurstLineState)
        {
            if (BurstLineState == true)
            {
                if (!double.IsNaN(m_BurstStartTime.Value))
                {
                    m_RfEnvelopeTraceGraph.BurstStartLine.Visible = true;
                    m_RfEnvelopeTraceGraph.BurstStartLine.Value = m_BurstStartTime.Value;
                }
                else
                {
                    m_RfEnvelopeTraceGraph.BurstStartLine.Visible = false;
                }

                if (!double.IsNaN(m_BurstStopTime.Value))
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

            m_RfEnvelopeTraceGraph.Refresh(RefreshType.Draw);
        }
        #endregion Event Handlers

        #region Calculations
        /// <summary>
        /// Positions zero, one and two put the reference level at the left, centre or right of a
        /// ten-division span. For example, reference 0 with 1e-3 per division gives 0 to 0.01 at
        /// left, -0.005 to 0.005 at centre and -0.01 to 0 at right. Any other position throws.
        /// </summary>
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            double min;
            double max;

            switch (xRefPos)
            {
                case 0: // LEFT
                    {
                        min = refLevel;
                        max = min + scalePerDiv * 10;
                        break;
                    }
                case 1: // CENTER
                    {
                        min = refLevel - scalePerDiv * 5;
                        max = refLevel + scalePerDiv * 5;
                        break;
                    }
                case 2: // RIGHT
                    {
                        max = refLevel;
                        min = max - scalePerDiv * 10;
                        break;
                    }
                default:
                    {
                        throw new Exception("No valid XRefPositionRfEnv exists in PvTRfEnvelopeGraphControl.cs");
                    }
            }

            // The range is stored and also pushed to the graph both as the axis range and as
            // StartX/StopX.
            m_xMin = min;
            m_xMax = max;

            m_RfEnvelopeTraceGraph.SetUpXRange(min, max);
            m_RfEnvelopeTraceGraph.StartX = min;
            m_RfEnvelopeTraceGraph.StopX = max;
        }

        /// <summary>
        /// Positions zero, one and two put the reference level at the top, centre or bottom of a
        /// ten-division span. For example, reference 0 with 10 per division gives -100 to 0 at top,
        /// -50 to 50 at centre and 0 to 100 at bottom. Any other position throws.
        /// </summary>
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            double min;
            double max;

            switch (yRefPos)
            {
                case 0: // TOP
                    {
                        max = refLevel;
                        min = refLevel - scalePerDiv * 10;
                        break;
                    }
                case 1: // CENTER
                    {
                        max = refLevel + scalePerDiv * 5;
                        min = refLevel - scalePerDiv * 5;
                        break;
                    }
                case 2: // BOTTOM
                    {
                        max = refLevel + scalePerDiv * 10;
                        min = refLevel;
                        break;
                    }
                default:
                    {
                        throw new Exception("No valid YRefPositionRfEnv exists in PvT PvTRfEnvelopeGraphControl.cs");
                    }
            }

            m_RfEnvelopeTraceGraph.SetUpYRange(min, max);
        }
        #endregion Calculations


        #region Public Methods
        /// <summary>
        /// Returns the graph instance, which is the advanced subclass when the control was built
        /// for an LteAdvPvTMeasurement.
        /// </summary>
        public PvTRFEnvelopeGraphTDDLTE RfEnvelopeTraceGraph
        {
            get { return m_RfEnvelopeTraceGraph; }
        }

        #endregion Public Methods

        private delegate void DrawTraceDel(double[] trace);
    }
}
