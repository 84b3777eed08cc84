/*
 * Draws the RF envelope result of a TdscdmaPvTMeasurement on one graph control. The graph holds up
 * to five traces (envelope, max hold, min hold, upper and lower limit mask) and also shows
 * trigger, burst and ramp marker lines. After the two-argument constructor, Initialize must run:
 * BindData looks up every parameter in the measurement's data dictionary,
 * InitializeEventConnectionMgr hooks their change events, and InitializeGraph pushes the current
 * values and styles the traces. Each change handler queues its work on the control through
 * ControlsHelper.SafeBeginInvoke and reads parameter values only when that work runs.
 * UpdateResults copies the double-valued result lists into reused float buffers, hands them to the
 * traces and redraws the marker lines. CalculateXRange and CalculateYRange turn reference level,
 * scale per division and reference position into axis ranges.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.TDSCDMA;
using Agilent.SA.Physics;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Agilent.SA.Arrays;
using Agilent.SA.Arrays.Interop;
using Agilent.SA.Arrays.Interop.ObjectModel;
using Keysight.SA.Data;
using Keysight.SA.Utilities;
using Agilent.SA.Utils;
using Agilent.SA.Utils.Internal;

using ArrayHelpers = Agilent.SA.Utils.ArrayHelpers;
using Keysight.SA.Data.Linq;
using Agilent.SA.FrameworkPres.ExternalInterfaces;
using Agilent.SA.Vsa.Steps.ServiceInterfaces;
using MeasCorePresCommon.DataSource;
using Agilent.Common.MemoryManager;
using Agilent.SA.Services.ServiceInterfaces;

namespace Agilent.SA.Measurements.TdPvT
{
    /// <summary>
    /// This Control class implements the RF Enevelop Trace of PvT Measurement Gui component.
    ///
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRfEnvelopeGraphControl : ResultControl
    {
        // Declare class member component
        private Container components;

        // Declare member variables
        private Agilent.SA.Graph.PvTRFEnvelopeGraphTDSCDMA m_rfEnvelopeTraceGraph;

		/// <summary>
		/// Data dictionary of the parent measurement, filled by BindData; OnAmplitudeUnitChanged
		/// reads from it again later by key.
		/// </summary>
		private IDataDictionary m_data;
        /// <summary>
        /// Set by the two-argument constructor and again by Initialize; BindData reads the data
        /// dictionary through it, so it must not be null when Initialize runs.
        /// </summary>
        private TdscdmaPvTMeasurement m_parentMeas;

        /// <summary>
        /// Only the two-argument constructor sets this, and InitializeEventConnectionMgr registers
        /// most handlers with it, so Initialize depends on that constructor having been used.
        /// </summary>
        EventConnectionManager m_eventConnectionMgr;

        // Declare class member constants
        private const int TOTAL_NUM_TRACES = 5;

        // To hold the trace input data from pvtInitial
        private SAListParameter<double> m_rfEnvelopeTrace, m_maxHoldTrace, m_minHoldTrace, m_upperLimitMaskTrace, m_lowerLimitMaskTrace;

        // an array of float used to get float traces which will use to pass graph.Traces.Update
        private SpannedArray<float> m_rfEnvTraceFloat;
        /// <summary>
        /// Like the envelope buffer, each of these is allocated once for a given trace length and
        /// reused while the length stays the same.
        /// </summary>
        private SpannedArray<float> m_maxHoldTraceFloat;
        private SpannedArray<float> m_minHoldTraceFloat;
        private SpannedArray<float> m_upperLimitMaskTraceFloat;
        private SpannedArray<float> m_lowerLimitMaskTraceFloat;

		// For Graph
		private IFrequencyParameter m_ifBw;
		/// <summary>
		/// The next parameter fields are all filled by BindData and read again inside the queued
		/// update delegates, so they must be bound before any event fires.
		/// </summary>
		private IEnumParameter m_ifFilterType;
        private IIntParameter m_numOfSamples;

		/// <summary>
		/// Bound from the keys "Start Frequency" and "Stop Frequency"; InitializeGraph copies their
		/// values into the graph's StartX and StopX.
		/// </summary>
		private ITimeParameter m_startTime;
		private ITimeParameter m_stopTime;
        private ITimeParameter m_sampleInterval;

        /// <summary>
        /// Times at which UpdateTriggerLine and UpdateBurstLine place their vertical lines; a value
        /// of -999 hides the matching line when its line state is on.
        /// </summary>
        private ITimeParameter m_triggerTime;
        private ITimeParameter m_burstStartTime;
        private ITimeParameter m_burstStopTime;

        /// <summary>
        /// The four ramp times used by UpdateRampLine; a value equal to -999 is skipped, as for the
        /// trigger and burst times.
        /// </summary>
        private ITimeParameter m_rampUpStartTime;
        private ITimeParameter m_rampUpStopTime;
        private ITimeParameter m_rampDownStartTime;
        private ITimeParameter m_rampDownStopTime;

        /// <summary>
        /// The max hold and min hold states switch traces 1 and 2 on and off and decide whether
        /// UpdateResults copies and checks those traces.
        /// </summary>
        private IBooleanParameter m_maxHoldState;
        private IBooleanParameter m_minHoldState;
        private IBooleanParameter m_limitMaskState;
        /// <summary>
        /// Trace 3 is switched on only when both this flag and the limit mask state are true.
        /// </summary>
        private IBooleanParameter m_allowToShowLimitMask;
        /// <summary>
        /// Its value sets the visibility of the graph's DirtyMarker.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;
        
        #region Parameters for X&Y Scale

        /// <summary>
        /// The X parameters are read from measurement-specific keys, while the Y parameters use the
        /// shared keys "YRefValue", "YScalePerDiv" and "YRefPosition".
        /// </summary>
        private ITimeParameter m_xRefLevelRfEnv;
        private ITimeParameter m_xScalePerDivRfEnv;
        /// <summary>
        /// Cast to int before use, so its numeric value has to be 0, 5 or 10 or CalculateXRange
        /// throws.
        /// </summary>
        private IEnumParameter m_xRefPositionRfEnv;
        private IAmplitudeParameter m_yRefLevelRfEnv;
        private IRelativeAmplitudeParameter m_yScalePerDivRfEnv;
        /// <summary>
        /// Cast to int the same way; CalculateYRange accepts only 0, 5 or 10.
        /// </summary>
        private IEnumParameter m_yRefPositionRfEnv;
        #endregion
        #region mask state variables

        /// <summary>
        /// Each line state decides whether UpdateRampLine, UpdateTriggerLine and UpdateBurstLine
        /// show their lines or hide them.
        /// </summary>
        private IBooleanParameter m_triggerLineState;
        private IBooleanParameter m_burstLineState;
        private IBooleanParameter m_rampLineState;

        /// <summary>
        /// UpdateResults compares this with MaskSelection.PredefinedPA before it switches on the
        /// limit labels and the lower limit trace.
        /// </summary>
        private IEnumParameter m_maskSelection;
        #endregion

        /// <summary>
        /// Builds only the graph and its Y axis settings; it stores no measurement or event
        /// manager, so this instance is not ready for Initialize.
        /// </summary>
        public PvTRfEnvelopeGraphControl()
        {
            InitializeComponent();
            DefaultGraph = m_rfEnvelopeTraceGraph;
            // Both Y axis settings come before DefaultGraph is assigned in the other constructor;
            // the order of these three steps does not depend on any measurement data.
            m_rfEnvelopeTraceGraph.Graticule.AutoYAxisUnitConversion = true;
            m_rfEnvelopeTraceGraph.YRef.UseExternalFormat = true;
        }

        /// <summary>
        /// A measurement that is not a TdscdmaPvTMeasurement leaves m_parentMeas null here because
        /// of the as-cast; Initialize then sets it again with a direct cast.
        /// </summary>
        public PvTRfEnvelopeGraphControl(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
        {
            //store maanger in memory
            m_eventConnectionMgr = eventConnectionMgr;

            // Cast IMeasurement to the measurement type to hold as a class attribute
            m_parentMeas = theMeas as TdscdmaPvTMeasurement;

            // Build the control    
            InitializeComponent();

            m_rfEnvelopeTraceGraph.Graticule.AutoYAxisUnitConversion = true;
            m_rfEnvelopeTraceGraph.YRef.UseExternalFormat = true;

            DefaultGraph = m_rfEnvelopeTraceGraph;
        }

        /// <summary>
        /// The order matters: BindData fills the parameter fields that both
        /// InitializeEventConnectionMgr and InitializeGraph dereference. A measurement of another
        /// type makes the direct cast throw InvalidCastException before anything is bound.
        /// </summary>
        public void Initialize(IMeasurement theMeas)
        {
            TdscdmaPvTMeasurement meas = (TdscdmaPvTMeasurement)theMeas;
            m_parentMeas = meas;

            BindData();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        protected override void Dispose(bool disposing)
        {
            // Follows the standard WinForms disposal pattern; the graph itself was added to
            // Controls, so base.Dispose takes care of it.
            if (disposing && (null != components)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        ///<summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.m_rfEnvelopeTraceGraph = new Agilent.SA.Graph.PvTRFEnvelopeGraphTDSCDMA();
            this.SuspendLayout();
            // 
            // rfEnvelopeTraceGraph
            // 
            this.m_rfEnvelopeTraceGraph.AllowDrop = true;
            this.m_rfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
            this.m_rfEnvelopeTraceGraph.AnnotationOn = true;
            this.m_rfEnvelopeTraceGraph.AnnXColor = System.Drawing.Color.White;
            this.m_rfEnvelopeTraceGraph.AnnXNumberType = (Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Scientific);
            this.m_rfEnvelopeTraceGraph.AnnXTitle = "";
            this.m_rfEnvelopeTraceGraph.AnnXVisible = false;
            this.m_rfEnvelopeTraceGraph.AnnXYIsForeColor = true;
            this.m_rfEnvelopeTraceGraph.AnnYColor = System.Drawing.Color.White;
            this.m_rfEnvelopeTraceGraph.AnnYNumberType = (Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Scientific);
            this.m_rfEnvelopeTraceGraph.AnnYTitle = "";
            this.m_rfEnvelopeTraceGraph.AnnYVisible = false;
            this.m_rfEnvelopeTraceGraph.BackColor = System.Drawing.Color.Black;
            this.m_rfEnvelopeTraceGraph.BorderStyle = (Agilent.SA.Graph.DrawEngine.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_rfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
            this.m_rfEnvelopeTraceGraph.DataCount = 6;
            this.m_rfEnvelopeTraceGraph.DataXUnit = "";
            this.m_rfEnvelopeTraceGraph.DataYUnit = "";
            this.m_rfEnvelopeTraceGraph.DebugMask = 0;
            this.m_rfEnvelopeTraceGraph.DebugName = "";
            this.m_rfEnvelopeTraceGraph.DirtyFlag = true;
            this.m_rfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_rfEnvelopeTraceGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_rfEnvelopeTraceGraph.DrawBarType = (Agilent.SA.Graph.DrawEngine.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.None);
            this.m_rfEnvelopeTraceGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_rfEnvelopeTraceGraph.DrawGraphType = (Agilent.SA.Graph.DrawEngine.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.LinearGraph);
            this.m_rfEnvelopeTraceGraph.DrawLimit = (Agilent.SA.Graph.DrawEngine.DrawLimitType)Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_rfEnvelopeTraceGraph.DrawLineWidth = 0F;
            this.m_rfEnvelopeTraceGraph.DrawPointType = (Agilent.SA.Graph.DrawEngine.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.None);
            this.m_rfEnvelopeTraceGraph.DrawShapeSize = 180;
            this.m_rfEnvelopeTraceGraph.DrawShapeType = (Agilent.SA.Graph.DrawEngine.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Point);
            this.m_rfEnvelopeTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_rfEnvelopeTraceGraph.DrawSymPilotShape = (Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Box);
            this.m_rfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
            this.m_rfEnvelopeTraceGraph.DrawSymStateShape = (Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Box);
            this.m_rfEnvelopeTraceGraph.DrawSymStateSize = 15F;
            this.m_rfEnvelopeTraceGraph.DrawSymType = (Agilent.SA.Graph.DrawEngine.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Rectangle);
            this.m_rfEnvelopeTraceGraph.GraticuleOn = true;
            this.m_rfEnvelopeTraceGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_rfEnvelopeTraceGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_rfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
            this.m_rfEnvelopeTraceGraph.GridBorderStyle = (Agilent.SA.Graph.DrawEngine.BorderType)Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_rfEnvelopeTraceGraph.GridColor = System.Drawing.Color.Gray;
            this.m_rfEnvelopeTraceGraph.GridLineWidth = 1F;
            this.m_rfEnvelopeTraceGraph.GridText = new string[] {
        ""};
            this.m_rfEnvelopeTraceGraph.GridVisible = true;
            this.m_rfEnvelopeTraceGraph.GridXLineType = (Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid);
            this.m_rfEnvelopeTraceGraph.GridXMaxDecades = 10;
            this.m_rfEnvelopeTraceGraph.GridXTicks = ((short)(10));
            this.m_rfEnvelopeTraceGraph.GridYLineType = (Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid);
            this.m_rfEnvelopeTraceGraph.GridYTicks = ((short)(10));
            this.m_rfEnvelopeTraceGraph.IFBWText = 0;
            this.m_rfEnvelopeTraceGraph.IsChanged = false;
            this.m_rfEnvelopeTraceGraph.IsCustomerMarker = false;
            this.m_rfEnvelopeTraceGraph.IsKeyTranslateEnable = false;
            this.m_rfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_rfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_rfEnvelopeTraceGraph.MkrColor = System.Drawing.Color.Red;
            this.m_rfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
            this.m_rfEnvelopeTraceGraph.MkrsCount = 0;
            this.m_rfEnvelopeTraceGraph.MkrShape = (Agilent.SA.Graph.DrawEngine.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle);
            this.m_rfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
            this.m_rfEnvelopeTraceGraph.MkrsIsCustom = true;
            this.m_rfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
            this.m_rfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
            this.m_rfEnvelopeTraceGraph.MkrsLineWidth = 0F;
            this.m_rfEnvelopeTraceGraph.MkrVisible = false;
            this.m_rfEnvelopeTraceGraph.Name = "m_rfEnvelopeTraceGraph";
            this.m_rfEnvelopeTraceGraph.NumHDisplayLines = 2;
            this.m_rfEnvelopeTraceGraph.NumOfSamplesText = 0;
            this.m_rfEnvelopeTraceGraph.SclXCoordinate = (Agilent.SA.Graph.DrawEngine.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Lin);
            this.m_rfEnvelopeTraceGraph.SclXDataMax = 0;
            this.m_rfEnvelopeTraceGraph.SclXDataMin = 0;
            this.m_rfEnvelopeTraceGraph.SclXStyle = (Agilent.SA.Graph.DrawEngine.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.NormalScale);
            this.m_rfEnvelopeTraceGraph.SclYCoordinate = (Agilent.SA.Graph.DrawEngine.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Lin);
            this.m_rfEnvelopeTraceGraph.SclYMax = 0;
            this.m_rfEnvelopeTraceGraph.SclYMin = -120d;
            this.m_rfEnvelopeTraceGraph.SclYStyle = (Agilent.SA.Graph.DrawEngine.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.NormalScale);
            this.m_rfEnvelopeTraceGraph.SelectedMarker = 1;
            this.m_rfEnvelopeTraceGraph.SelectedTrace = 1;
            this.m_rfEnvelopeTraceGraph.Size = new System.Drawing.Size(528, 300);
            this.m_rfEnvelopeTraceGraph.StartX = 0;
            this.m_rfEnvelopeTraceGraph.StopX = 0;
            this.m_rfEnvelopeTraceGraph.TabIndex = 0;
            this.m_rfEnvelopeTraceGraph.Text = "";
            this.m_rfEnvelopeTraceGraph.Title = "";
            this.m_rfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
            this.m_rfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.m_rfEnvelopeTraceGraph.YRefLevelBottom = 0;
            this.m_rfEnvelopeTraceGraph.YRefLevelTop = 0;
            // 
            // PvTRfEnvelopeGraphControl
            // 
            this.Controls.Add(this.m_rfEnvelopeTraceGraph);
            this.Name = "PvTRfEnvelopeGraphControl";
            this.Size = new System.Drawing.Size(528, 300);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Pulls every trace list and scalar parameter from the dictionary by key. Three lookup
        /// styles are used: SafeGet for the trace lists, a direct cast on the indexer for the scale
        /// parameters, and SafeBind or as-casts for the rest. Because of the as-casts, a key of the
        /// wrong type yields null rather than an exception at this point.
        /// </summary>
        private void BindData()
        {
            // Assigning to IDataContainer gives access to DataDictionary through that interface.
            IDataContainer container = m_parentMeas;
            m_data = container.DataDictionary;

            // The five trace lists are kept as parameter objects, and UpdateResults reads their
            // current Value each time, so new results appear without binding again.
            m_rfEnvelopeTrace = m_data.SafeGet<SAListParameter<double>>("PVT_RfEnvelopeTrace");
            m_maxHoldTrace = m_data.SafeGet<SAListParameter<double>>("PVT_MaxHoldTrace");
            m_minHoldTrace = m_data.SafeGet<SAListParameter<double>>("PVT_MinHoldTrace");
            m_upperLimitMaskTrace = m_data.SafeGet<SAListParameter<double>>("PVT_UpperLimitMaskTrace");
            m_lowerLimitMaskTrace = m_data.SafeGet<SAListParameter<double>>("PVT_LowerLimitMaskTrace");


            // These direct casts throw at bind time if a key holds a parameter of another type.
            m_xRefLevelRfEnv = (ITimeParameter)m_data["PVT_XRefLevel_RfEnv"];
            m_xScalePerDivRfEnv = (ITimeParameter)m_data["PVT_XScalePerDiv_RfEnv"];
            m_xRefPositionRfEnv = (IEnumParameter)m_data["PVT_XRefPosition_RfEnv"];
            m_yRefLevelRfEnv = (IAmplitudeParameter)m_data["YRefValue"];
            m_yScalePerDivRfEnv = (IRelativeAmplitudeParameter)m_data["YScalePerDiv"];
            m_yRefPositionRfEnv = (IEnumParameter)m_data["YRefPosition"];

            // The IF bandwidth, IF filter type, sample count and sample interval only feed the
            // graph's text annotations through the handlers below, except that UpdateResults also
            // passes the sample interval to every trace update.
            m_ifBw = m_data.SafeBind("PVT_InfoBw", typeof(IFrequencyParameter)) as IFrequencyParameter;
            m_ifFilterType = m_data.SafeBind("PVT_IFFilterType", typeof(IEnumParameter)) as IEnumParameter;
            m_numOfSamples = m_data.SafeBind("PVT_ActualAcqPoints", typeof(IIntParameter)) as IIntParameter;
            m_sampleInterval = m_data.SafeBind("PVT_SampleInterval", typeof(ITimeParameter)) as ITimeParameter;

            m_startTime = m_data.SafeBind("Start Frequency", typeof(ITimeParameter)) as ITimeParameter;
            m_stopTime = m_data.SafeBind("Stop Frequency", typeof(ITimeParameter)) as ITimeParameter;

            m_maxHoldState = m_data.SafeBind("PVT_MaxHoldState", typeof(IBooleanParameter)) as IBooleanParameter;;
            m_minHoldState = m_data.SafeBind("PVT_MinHoldState", typeof(IBooleanParameter)) as IBooleanParameter;;
            m_limitMaskState = m_data.SafeBind("PVT_LimitMaskState", typeof(IBooleanParameter)) as IBooleanParameter;;
            m_dirtyMarkerFlag = m_data.SafeBind("DirtyMarker", typeof(IBooleanParameter)) as IBooleanParameter;
            m_allowToShowLimitMask = m_data.SafeBind("PVT_AllowToShowLimitMask", typeof(IBooleanParameter)) as IBooleanParameter;

            m_triggerTime = m_data["PVT_TriggerTime"] as ITimeParameter;
            m_burstStartTime = m_data["PVT_BurstStart"] as ITimeParameter;
            m_burstStopTime = m_data["PVT_BurstStop"] as ITimeParameter;
            m_rampUpStartTime = m_data["PVT_RampUpStart"] as ITimeParameter;
            m_rampUpStopTime = m_data["PVT_RampUpStop"] as ITimeParameter;
            m_rampDownStartTime = m_data["PVT_RampDownStart"] as ITimeParameter;
            m_rampDownStopTime = m_data["PVT_RampDownStop"] as ITimeParameter;

            m_triggerLineState = m_data["PVT_TriggerLineState"] as IBooleanParameter;
            m_burstLineState = m_data["PVT_BurstLineState"] as IBooleanParameter;
            m_rampLineState = m_data["PVT_RampLineState"] as IBooleanParameter;

            m_maskSelection = m_data["PvT_MaskSelection"] as IEnumParameter;

        }

        /// <summary>
        /// Wires each bound parameter to its handler. Several parameters share one handler: all
        /// three X scale parameters go to OnXRefLevelValueChanged, all three Y scale parameters go
        /// to OnYScaleValueChanged, and both the limit mask state and the allow flag go to
        /// OnLimitMaskState_ValueChanged, which reads both values again.
        /// </summary>
        private void InitializeEventConnectionMgr()
        {

            m_eventConnectionMgr.Add(m_ifBw, new EventHandler(OnIFBwValueChanged));
            m_eventConnectionMgr.Add(m_ifFilterType, new EventHandler(OnIFFilterType_ValueChanged));
            m_eventConnectionMgr.Add(m_numOfSamples, new EventHandler(OnNumOfSamples_ValueChanged));
            m_eventConnectionMgr.Add(m_sampleInterval, new EventHandler(OnSampleInterval_ValueChanged));

            m_eventConnectionMgr.Add(m_maxHoldState, new EventHandler(OnMaxHoldState_ValueChanged));
            m_eventConnectionMgr.Add(m_minHoldState, new EventHandler(OnMinHoldState_ValueChanged));
            m_eventConnectionMgr.Add(m_allowToShowLimitMask, new EventHandler(OnLimitMaskState_ValueChanged));            
            m_eventConnectionMgr.Add(m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlag_ValueChanged));

            m_eventConnectionMgr.Add(m_xRefLevelRfEnv, new EventHandler(OnXRefLevelValueChanged));
            m_eventConnectionMgr.Add(m_xScalePerDivRfEnv, new EventHandler(OnXRefLevelValueChanged));
            m_eventConnectionMgr.Add(m_xRefPositionRfEnv, new EventHandler(OnXRefLevelValueChanged));
            m_eventConnectionMgr.Add(m_yRefLevelRfEnv, new EventHandler(OnYScaleValueChanged));
            m_eventConnectionMgr.Add(m_yScalePerDivRfEnv, new EventHandler(OnYScaleValueChanged));
            m_eventConnectionMgr.Add(m_yRefPositionRfEnv, new EventHandler(OnYScaleValueChanged));

            
            m_eventConnectionMgr.Add(m_limitMaskState, new EventHandler(OnLimitMaskState_ValueChanged));

            m_eventConnectionMgr.Add(m_rampLineState, new EventHandler(OnRampLineStateValueChanged));
            m_eventConnectionMgr.Add(m_triggerLineState, new EventHandler(OnTriggerLineStateValueChanged));
            m_eventConnectionMgr.Add(m_burstLineState, new EventHandler(OnBurstLineStateValueChanged));

            // Amplitud unit changed
            IAmplitudeUnitParameter yUnit = m_data["Y Axis Unit"] as IAmplitudeUnitParameter;
            // The Y unit parameter is optional here: it is wired only if the dictionary holds one
            // of the right type, and it goes to the base class's EventConnectionManager instead of
            // m_eventConnectionMgr.
            if (yUnit != null)
            {
                base.EventConnectionManager.Add(yUnit, new EventHandler(OnAmplitudeUnitChanged));
            }

        }
        /// <summary>
        /// Sets the first display state. The handler calls pass null event args and only queue
        /// their updates, so the annotation text and axis ranges are applied when the control
        /// processes the queued work, not before this method returns.
        /// </summary>
        private void InitializeGraph()
        {
            m_rfEnvelopeTraceGraph.Title = "";

            // A queued OnXRefLevelValueChanged update later overwrites these two values, because
            // CalculateXRange also sets StartX and StopX.
            m_rfEnvelopeTraceGraph.StartX = m_startTime.Value;
            m_rfEnvelopeTraceGraph.StopX = m_stopTime.Value;

            OnIFBwValueChanged(this, null);
            OnIFFilterType_ValueChanged(this, null);

            OnNumOfSamples_ValueChanged(this, null);
            OnSampleInterval_ValueChanged(this, null);
            OnXRefLevelValueChanged(this, null);
            OnYScaleValueChanged(this, null);

            // The trace count has to be set before Traces[3] and Traces[4] are used below.
            m_rfEnvelopeTraceGraph.NumOfTraces = 5;

            // Indices are 0 envelope, 1 max hold, 2 min hold, 3 upper limit and 4 lower limit, so
            // this order lists min hold, max hold, envelope, lower limit and then upper limit.
            int[] order = new int[] { 2, 1, 0, 4, 3 };
            m_rfEnvelopeTraceGraph.CDraw.Order = order;

            // Both limit traces share a color, and their labels stay hidden until UpdateResults
            // finds PredefinedPA masks shown.
            m_rfEnvelopeTraceGraph.Traces[3].Label.Name = "Upper Limit";
            m_rfEnvelopeTraceGraph.Traces[3].NormalColor = Color.FromArgb(0, 255, 0);
            m_rfEnvelopeTraceGraph.Traces[3].ViewColor = Color.DarkGreen;
            m_rfEnvelopeTraceGraph.Traces[3].Label.Visible = false;

            m_rfEnvelopeTraceGraph.Traces[4].Label.Name = "Lower Limit";
            m_rfEnvelopeTraceGraph.Traces[4].NormalColor = Color.FromArgb(0, 255, 0);
            m_rfEnvelopeTraceGraph.Traces[4].ViewColor = Color.DarkGreen;
            m_rfEnvelopeTraceGraph.Traces[4].Label.Visible = false;
            // The lower limit starts off, and only UpdateResults switches it on.
            m_rfEnvelopeTraceGraph.Traces[4].On = false;

            // The marker lines get fixed colors: white for trigger, red for the burst lines and
            // blue for all four ramp lines.
            m_rfEnvelopeTraceGraph.TriggerLine.LineColor = Color.FromArgb(255, 255, 255);

            m_rfEnvelopeTraceGraph.BurstStartLine.LineColor = Color.FromArgb(255, 0, 0);
            m_rfEnvelopeTraceGraph.BurstStopLine.LineColor = Color.FromArgb(255, 0, 0);

            m_rfEnvelopeTraceGraph.RampUpStartLine.LineColor = Color.FromArgb(0, 0, 255);
            m_rfEnvelopeTraceGraph.RampUpStopLine.LineColor = Color.FromArgb(0, 0, 255);
            m_rfEnvelopeTraceGraph.RampDownStartLine.LineColor = Color.FromArgb(0, 0, 255);
            m_rfEnvelopeTraceGraph.RampDownStopLine.LineColor = Color.FromArgb(0, 0, 255);


        }


        /// <summary>
        /// Copies the latest result lists into the graph and redraws. The early returns skip the
        /// whole update, leaving the previous picture, unless the envelope and upper limit mask
        /// each have at least two points, every enabled hold trace has at least two points, and
        /// every trace to be drawn has the same length as the envelope. For example, an envelope of
        /// 500 points with max hold on and a max hold list of 499 points returns at the max hold
        /// length check without touching any trace.
        /// </summary>
        public void UpdateResults()
        {
            if (m_rfEnvelopeTrace == null || m_rfEnvelopeTrace.Value.Length < 2
                ||((m_maxHoldState.Value) && (m_maxHoldTrace == null || m_maxHoldTrace.Value.Length < 2))
                ||((m_minHoldState.Value) && (m_minHoldTrace == null || m_minHoldTrace.Value.Length < 2))
                || m_upperLimitMaskTrace == null || m_upperLimitMaskTrace.Value.Length < 2)  return;
                             
			int len = m_rfEnvelopeTrace.Value.Length;
            if (len < 2) return;

            if (m_upperLimitMaskTrace.Value.Length != len || m_lowerLimitMaskTrace.Value.Length != len) return;

            if (m_maxHoldState.Value && m_maxHoldTrace.Value.Length != len) return;
            if (m_minHoldState.Value && m_minHoldTrace.Value.Length != len) return;
        
            // To create the float arrary to hold the result. it will use to pass graph.Traces.Update
			
            if (m_rfEnvTraceFloat == null || m_rfEnvTraceFloat.Length != len)
            {
               m_rfEnvTraceFloat = new SpannedArray<float>(len);
            }
            for (int i = 0; i < len; i++)
            {
                m_rfEnvTraceFloat[i] = (float)m_rfEnvelopeTrace.Value[i];
            }

            // Every trace update passes 0, the current sample interval, the buffer and len twice,
            // so all five traces share one X spacing.
            m_rfEnvelopeTraceGraph.Traces[0].Update(0, m_sampleInterval.Value, m_rfEnvTraceFloat, len, len);

            // A hold trace is copied only while its state is on, so a disabled hold trace keeps
            // whatever data it last received.
            if (m_maxHoldState.Value)
            {
                if (m_maxHoldTraceFloat == null || m_maxHoldTraceFloat.Length !=len)
                {
                    m_maxHoldTraceFloat = new SpannedArray<float>(len);
                }
                for (int i = 0; i < len; i++)
                {
                    m_maxHoldTraceFloat[i] = (float) m_maxHoldTrace.Value[i];
                }
                m_rfEnvelopeTraceGraph.Traces[1].Update(0, m_sampleInterval.Value, m_maxHoldTraceFloat, len, len);
            }
            if (m_minHoldState.Value)
            {
                if (m_minHoldTraceFloat == null || m_minHoldTraceFloat.Length != len)
                {
                    m_minHoldTraceFloat = new SpannedArray<float>(len);
                }
                for (int i = 0; i < len; i++)
                {
                    m_minHoldTraceFloat[i] = (float) m_minHoldTrace.Value[i];
                }
                m_rfEnvelopeTraceGraph.Traces[2].Update(0, m_sampleInterval.Value, m_minHoldTraceFloat, len, len);
            }
            if (m_upperLimitMaskTraceFloat == null || m_upperLimitMaskTraceFloat.Length != len)
            {
                m_upperLimitMaskTraceFloat = new SpannedArray<float>(len);
            }
            if (m_lowerLimitMaskTraceFloat == null || m_lowerLimitMaskTraceFloat.Length != len)
            {
                m_lowerLimitMaskTraceFloat = new SpannedArray<float>(len);
            }

            // Only this path switches on the lower limit trace and shows the two limit labels. It
            // needs PredefinedPA masks, the limit mask state and the allow flag together; the
            // limit mask buffers are filled and sent in all cases.
            if (m_maskSelection.Value.Equals(MaskSelection.PredefinedPA) && m_limitMaskState.Value && m_allowToShowLimitMask.Value)
            {
                m_rfEnvelopeTraceGraph.Traces[3].Label.Visible = true;
                m_rfEnvelopeTraceGraph.Traces[4].Label.Visible = true;
                m_rfEnvelopeTraceGraph.Traces[4].On = true;
            }

            for (int i = 0; i < len; i++)
            {
                m_upperLimitMaskTraceFloat[i] = (float)m_upperLimitMaskTrace.Value[i];
                m_lowerLimitMaskTraceFloat[i] = (float)m_lowerLimitMaskTrace.Value[i];
            }
            m_rfEnvelopeTraceGraph.Traces[3].Update(0, m_sampleInterval.Value, m_upperLimitMaskTraceFloat, len, len);
            m_rfEnvelopeTraceGraph.Traces[4].Update(0, m_sampleInterval.Value, m_lowerLimitMaskTraceFloat, len, len);

            // The marker lines are redrawn from their current times after every result update,
            // because those times can change with each result.
            UpdateRampLine(m_rampLineState.Value);
            UpdateTriggerLine(m_triggerLineState.Value);
            UpdateBurstLine(m_burstLineState.Value);
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.Window);
        }

        /// <summary>
        /// Invalidate(false) repaints the graph without invalidating child controls; no trace data
        /// changes here.
        /// </summary>
        public void UpdateMarkers()
        {
            m_rfEnvelopeTraceGraph.Invalidate(false);
        }

        /// <summary>
        /// Dropping the buffers makes the next UpdateResults allocate fresh ones at the
        /// then-current length.
        /// </summary>
        public void ReleaseResources()
        {
            m_rfEnvTraceFloat = null;
            m_maxHoldTraceFloat = null;
            m_minHoldTraceFloat = null;
            m_upperLimitMaskTraceFloat = null;
            m_lowerLimitMaskTraceFloat = null;
            m_rfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        #region OnEvents Handler. We catch them from Engine, and update according to data (pull use)

        /// <summary>
        /// IF BW has changed. Need to redraw. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIFBwValueChanged(object sender, System.EventArgs e)
		{
			// The value is read inside the delegate, so the text shows the bandwidth at the time
			// the queued work runs, not at the time the event was raised.
			ControlsHelper.SafeBeginInvoke(this, delegate() { UpdateIFBw(m_ifBw.Value); });
		}

		private void UpdateIFBw(double val)
		{
			// Only the text area is refreshed, since the bandwidth affects the annotation and not
			// the traces.
			m_rfEnvelopeTraceGraph.IFBWText = val;
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.TextDisplay);
        }

        /// <summary>
        /// IF Filter Type Changed;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIFFilterType_ValueChanged(object sender, System.EventArgs e)
		{
			// The enum value is turned into its string when the delegate runs, and that string
			// becomes the filter type text.
			ControlsHelper.SafeBeginInvoke(this, delegate() { UpdateIFFilterType(m_ifFilterType.Value.ToString()); });
		}

		private void UpdateIFFilterType(string val)
		{
			m_rfEnvelopeTraceGraph.IFFilterTypeText = val;
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.TextDisplay);
        }

        /// <summary>
        /// Number of Samples changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNumOfSamples_ValueChanged(object sender, System.EventArgs e)
        {
            // The int sample count widens to double for NumOfSamplesText.
            ControlsHelper.SafeBeginInvoke(this, delegate() { UpdateNumOfSamples(m_numOfSamples.Value); });
        }

        private void UpdateNumOfSamples(double val)
        {
            m_rfEnvelopeTraceGraph.NumOfSamplesText = val;
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.TextDisplay);
        }

        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            // The sample interval appears as the time-per-sample text here; UpdateResults uses the
            // same parameter for trace spacing.
            ControlsHelper.SafeBeginInvoke(this, delegate() { UpdateSampleInterval(m_sampleInterval.Value); });
        }

        private void UpdateSampleInterval(double val)
        {
            m_rfEnvelopeTraceGraph.TimePerSampleText = val;
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.TextDisplay);
        }

        private void OnMaxHoldState_ValueChanged(object sender, EventArgs e)
        {
            // Switches max hold trace 1 on or off; its data is refreshed only by UpdateResults
            // while the state is on.
            ControlsHelper.SafeBeginInvoke(this, delegate() { UpdateMaxHoldState(m_maxHoldState.Value); });
        }

        /// <summary>
        /// No refresh is requested here, so the change appears on the next redraw, such as the one
        /// at the end of UpdateResults.
        /// </summary>
        private void UpdateMaxHoldState(bool val)
        {
            if (val)
            {
                m_rfEnvelopeTraceGraph.Traces[1].On = true;
            }
            else
            {
                m_rfEnvelopeTraceGraph.Traces[1].On = false;        
            }
        }

        private void OnMinHoldState_ValueChanged(object sender, EventArgs e)
        {
            // Same pattern as max hold, for min hold trace 2.
            ControlsHelper.SafeBeginInvoke(this, delegate() { UpdateMinHoldState(m_minHoldState.Value); });
        }

        private void UpdateMinHoldState(bool val)
        {
            if (val)
            {
                m_rfEnvelopeTraceGraph.Traces[2].On = true;
            }
            else
            {
                m_rfEnvelopeTraceGraph.Traces[2].On = false;
            }
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // The marker's visibility follows the flag, and Invalidate(false) repaints so the
            // change shows right away.
            ControlsHelper.SafeBeginInvoke(this, delegate()
                                                     {
                                                         m_rfEnvelopeTraceGraph.DirtyMarker.Visible =
                                                             m_dirtyMarkerFlag.Value;
                                                         m_rfEnvelopeTraceGraph.Invalidate(false);
                                                     });
        }

        #region Param Changed for X Scale change
        /// <summary>
        /// X Reflevel of RfEvn changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnXRefLevelValueChanged(object sender, System.EventArgs e)
        {
            // One handler serves reference level, scale per division and reference position, and
            // it reads all three when it runs. A change to any one of them therefore recalculates
            // the whole X range.
            ControlsHelper.SafeBeginInvoke(this, delegate() { UpdateXRefLevel(m_xRefLevelRfEnv.Value, m_xScalePerDivRfEnv.Value, (int)m_xRefPositionRfEnv.Value); });
        }

        /// <summary>
        /// CalculateXRange can throw for a reference position other than 0, 5 or 10; the exception
        /// is raised inside the queued delegate.
        /// </summary>
        private void UpdateXRefLevel(double refLevel, double scalePerDiv, int xRefPos)
        {
            CalculateXRange(refLevel, scalePerDiv, xRefPos);
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.TextDisplay);
        }

        private void OnXScalePerDivValueChanged(object sender, System.EventArgs e)
        {
            // Reads the reference position from the Y scale parameter and passes it to
            // CalculateXRange.
            ControlsHelper.SafeBeginInvoke(this, delegate() { UpdateXScalePerDiv(m_xRefLevelRfEnv.Value, m_xScalePerDivRfEnv.Value, (int)m_yRefPositionRfEnv.Value); });
        }

        private void UpdateXScalePerDiv(double refLevel, double scalePerDiv, int yRefPos)
        {
            CalculateXRange(refLevel, scalePerDiv, yRefPos);
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.TextDisplay);
        }

        private void OnYScaleValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // The enum position is cast to int, so its numeric value has to be 0, 5 or 10 for
                // CalculateYRange.
                UpdateYScale(m_yRefLevelRfEnv.Value, m_yScalePerDivRfEnv.Value, (int)m_yRefPositionRfEnv.Value);
            });
        }

        private void UpdateYScale(double refLevel, double scalePerDiv, int yRefPos)
        {
            // The reference label takes the parameter's own formatted text, which matches the
            // external format enabled on YRef in the constructors.
            m_rfEnvelopeTraceGraph.YRef.FormatedString = m_yRefLevelRfEnv.FormattedValue;
            CalculateYRange(refLevel, scalePerDiv, yRefPos);
            m_rfEnvelopeTraceGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.TextDisplay);
        }
        #endregion

        /// <summary>
        /// Runs when the Y axis unit changes. It sets the graph's unit conversion to the new unit
        /// and refreshes the reference label from "YRefValue", whose formatted text is read again
        /// after the unit change. If the key has vanished by the time the delegate runs, nothing
        /// happens.
        /// </summary>
        private void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker method = delegate
            {
                if (m_data.Contains("Y Axis Unit"))
                {
                    IAmplitudeUnitParameter ampUnitPara = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                    m_rfEnvelopeTraceGraph.YUnitConversion.CurrentUnit = m_rfEnvelopeTraceGraph.YUnitConversion.ConvertToYUnitType(ampUnitPara.Value);
                    IAmplitudeParameter Ydata = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
                    m_rfEnvelopeTraceGraph.YRef.FormatedString = Ydata.FormattedValue; 
                    m_rfEnvelopeTraceGraph.RefreshDisplay(RefreshType.TextDisplay);
                }
            };
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, method);
        }

        private void OnLimitMaskState_ValueChanged(object sender, EventArgs e)
        {
            // Both flags are read at execution time, so either event gives the same result.
            ControlsHelper.SafeBeginInvoke(this, delegate() { UpdateLimitMaskState(m_limitMaskState.Value, m_allowToShowLimitMask.Value); });
        }
        
        /// <summary>
        /// Switches on only the upper limit trace 3 when both flags are true; lower limit trace 4
        /// is left as it is then, and it is switched on only by UpdateResults. When either flag is
        /// false, both limit traces are switched off.
        /// </summary>
        private void UpdateLimitMaskState(bool limitMaskState, bool allowToShow)
        {

            if (limitMaskState && allowToShow)
            {
                m_rfEnvelopeTraceGraph.Traces[3].On = true;
            }
            else
            {
                m_rfEnvelopeTraceGraph.Traces[3].On = false;
                m_rfEnvelopeTraceGraph.Traces[4].On = false;
            }
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.Window);
        }

        private void OnRampLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
                        {
                            UpdateRampLine(m_rampLineState.Value);
                        });
        }
        
        /// <summary>
        /// While the ramp line state is on, each of the four lines is shown at its time, or hidden
        /// if that time is -999. While the state is off, all four are hidden, but their positions
        /// are still updated from times other than -999, so turning the state back on starts from
        /// the latest positions.
        /// </summary>
        private void UpdateRampLine(bool RampLineState)
        {

            if (RampLineState)
            {
                if(m_rampUpStartTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.RampUpStartLine.Visible = true;
                    m_rfEnvelopeTraceGraph.RampUpStartLine.Value = m_rampUpStartTime.Value;
                }
                else
                {
                    m_rfEnvelopeTraceGraph.RampUpStartLine.Visible = false;
                }

                if (m_rampUpStopTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.RampUpStopLine.Visible = true;
                    m_rfEnvelopeTraceGraph.RampUpStopLine.Value = m_rampUpStopTime.Value;
                }
                else
                {
                    m_rfEnvelopeTraceGraph.RampUpStopLine.Visible = false;
                }

                if (m_rampDownStartTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.RampDownStartLine.Visible = true;
                    m_rfEnvelopeTraceGraph.RampDownStartLine.Value = m_rampDownStartTime.Value;
                }
                else
                {
                    m_rfEnvelopeTraceGraph.RampDownStartLine.Visible = false;
                }

                if (m_rampDownStopTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.RampDownStopLine.Visible = true;
                    m_rfEnvelopeTraceGraph.RampDownStopLine.Value = m_rampDownStopTime.Value;
                }
                else
                {
                    m_rfEnvelopeTraceGraph.RampDownStopLine.Visible = false;
                }
            }
            else
            {
                if (m_rampUpStartTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.RampUpStartLine.Value = m_rampUpStartTime.Value;
                }
                if (m_rampUpStopTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.RampUpStopLine.Value = m_rampUpStopTime.Value;
                }
                if (m_rampDownStartTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.RampDownStartLine.Value = m_rampDownStartTime.Value;
                }
                if (m_rampDownStopTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.RampDownStopLine.Value =  m_rampDownStopTime.Value;
                }

                m_rfEnvelopeTraceGraph.RampUpStartLine.Visible = false;
                m_rfEnvelopeTraceGraph.RampUpStopLine.Visible = false;
                m_rfEnvelopeTraceGraph.RampDownStartLine.Visible = false;
                m_rfEnvelopeTraceGraph.RampDownStopLine.Visible = false;
            }
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.Window);
        }

        private void OnTriggerLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                UpdateTriggerLine(m_triggerLineState.Value);
            });
        }
        
        /// <summary>
        /// The trigger line is shown at the trigger time only if the state is on and the time is
        /// not -999; when the state is off, the line's stored position is left unchanged.
        /// </summary>
        private void UpdateTriggerLine(bool TriggerLineState)
        {

            if (TriggerLineState)
            {
                if (m_triggerTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.TriggerLine.Visible = true;
                    m_rfEnvelopeTraceGraph.TriggerLine.Value = m_triggerTime.Value;
                }
                else
                {
                    m_rfEnvelopeTraceGraph.TriggerLine.Visible = false;
                }
            }
            else
            {
                m_rfEnvelopeTraceGraph.TriggerLine.Visible = false;
            }
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.Window);
        }

        private void OnBurstLineStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                UpdateBurstLine(m_burstLineState.Value);
            });
        }
        
    
        /// <summary>
        /// Burst start and stop lines are handled one by one with the same -999 check; turning the
        /// state off hides both without updating their positions.
        /// </summary>
        private void UpdateBurstLine(bool BurstLineState)
        {

            if (BurstLineState)
            {
                if (m_burstStartTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.BurstStartLine.Visible = true;
                    m_rfEnvelopeTraceGraph.BurstStartLine.Value = m_burstStartTime.Value;
                }
                else
                {
                    m_rfEnvelopeTraceGraph.BurstStartLine.Visible = false;
                }

                if (m_burstStopTime.Value != -999)
                {
                    m_rfEnvelopeTraceGraph.BurstStopLine.Visible = true;
                    m_rfEnvelopeTraceGraph.BurstStopLine.Value = m_burstStopTime.Value;
                }
                else
                {
                    m_rfEnvelopeTraceGraph.BurstStopLine.Visible = false;
                }
            }
            else
            {
                m_rfEnvelopeTraceGraph.BurstStartLine.Visible = false;
                m_rfEnvelopeTraceGraph.BurstStopLine.Visible = false;
            }
            m_rfEnvelopeTraceGraph.Refresh(RefreshType.Window);
        }

        #endregion

        /// <summary>
        /// This method will calculate the X axis start / top value base on the reflevel
        /// scalePerDiv and refPos.
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="xRefPos"></param>
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            double start;
            double stop;

            switch (xRefPos)
            {
                case 0:
                    start = refLevel;
                    stop = refLevel + scalePerDiv * 10;
                    break;
                case 5:
                    start = refLevel - scalePerDiv * 5;
                    stop = refLevel + scalePerDiv * 5;
                    break;
                case 10:
                    start = refLevel - scalePerDiv * 10;
                    stop = refLevel;
                    break;
                default:
                    // Any other position throws, and no range is applied.
                    throw new Exception("No valid XRefPositionRfEnv exists in PvTRfEnvelopeGraphControl.cs");
            }
            // The range is passed to SetUpXRange and also stored in StartX and StopX.
            m_rfEnvelopeTraceGraph.SetUpXRange(start, stop);
            m_rfEnvelopeTraceGraph.StartX = start;
            m_rfEnvelopeTraceGraph.StopX = stop;
        }

        /// <summary>
        /// This method will calculate the Y axis start / top value base on the reflevel
        /// scalePerDiv and refPos.
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="yRefPos"></param>
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            double top;
            double bottom;

            switch (yRefPos)
            {
                case 0:
                    top = refLevel;
                    bottom = refLevel - scalePerDiv * 10;
                    break;
                case 5:
                    top = refLevel + scalePerDiv * 5;
                    bottom = refLevel - scalePerDiv * 5;
                    break;
                case 10:
                    top = refLevel + scalePerDiv * 10;
                    bottom = refLevel;
                    break;
                default:
                    throw new Exception("No valid YRefPositionRfEnv exists in PvT PvTRfEnvelopeGraphControl.cs");
            }
            // SetUpYRange takes the bottom first and the top second, the reverse of the names'
            // order above.
            m_rfEnvelopeTraceGraph.SetUpYRange(bottom, top);
        }

		/// <summary>
		/// Exposes the graph itself, the same object set as DefaultGraph in the constructors.
		/// </summary>
		public Agilent.SA.Graph.PvTRFEnvelopeGraphTDSCDMA RfEnvelopeTraceGraph
		{
			get { return this.m_rfEnvelopeTraceGraph; }
		}

        /// <summary>
        /// Delegates used to redraw the control on another thread.
        /// </summary>
        private delegate void UpdateScalarDoubleDel(double val);
        /// <summary>
        /// The signatures match the update methods: two doubles and an int for the X and Y scale
        /// updates, two bools for UpdateLimitMaskState, one bool for the line and hold updates, and
        /// one string for UpdateIFFilterType.
        /// </summary>
        private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
        private delegate void UpdateScalarBool2Del(bool val, bool val2);
        private delegate void UpdateScalarBoolDel(bool val);
        private delegate void UpdateScalarStringDel(string val);
    }
}
