/*
 * Hosts the screen for a rho measurement. It puts up a measurement bar and the polar view at
 * construction, builds the I/Q error, result-metrics and timing-phase views only when the
 * ViewSwitch parameter first selects them, and sends front-panel keys to soft panels or to a
 * marker handler. Shared state lives in the measurement's data dictionary: parameters are fetched
 * from it by name, and their value-changed events are hooked to handlers that defer their work
 * through ControlsHelper.SafeBeginInvoke before touching controls. The constructor's order matters
 * because later steps use the parameters, bar, handler and views built by earlier ones. A small
 * EventArgs type carrying a refresh-type string is also defined here.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.CodeDomainCdma2k;
using Agilent.SA.Types;
using Agilent.SA.UILib.Controls.LTE.MultiDisplaySettingsUI;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data.Util;
using Keysight.SA.Data.Util.Validations.Scpi;
using Agilent.SA.Dsp.Contracts;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// Summary description for RhoCdmaViewContainer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma2kViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Parent measurement, cast once in the constructor; it supplies the data dictionary and
        /// the SyncRoot that DrawResults locks on.
        /// </summary>
        private RhoCdma2kMeasurement m_ParentMeas;
        /// <summary>
        /// Shared parameter dictionary of the parent measurement; nearly every parameter field
        /// below is looked up from it by name.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Read from the "PlatformDatabase" dictionary entry in the constructor; the cast throws if
        /// that entry holds something other than a Hashtable.
        /// </summary>
        private Hashtable m_Platform;
        /// <summary>
        /// Measurement bar added to this control; UpdatePassFailOnMeasbar writes PASS or FAIL into
        /// its CellAB cell.
        /// </summary>
        private Cdma2kMeasBar m_measBar;
        private MarkerHandler m_markerHandler;

        /// <summary>
        /// Selects the active view; SwitchView, DrawResults and the scale helpers handle the Polar,
        /// IqError and TimingPhase values and ignore any other.
        /// </summary>
        private IEnumParameter m_ViewSwitch = null;
        /// <summary>
        /// Local parameter, not taken from the dictionary, that starts at Polar; SwitchView records
        /// Polar or IqError here but leaves it unchanged for TimingPhase.
        /// </summary>
        private IEnumParameter m_PreviousView = null;
        private IEnumParameter m_yScaleRefPosMag;
        private IEnumParameter m_yScaleRefPosPhase;
        private IEnumParameter m_yScaleRefPosEvm;
        private IBooleanParameter m_yScaleAutoMag;
        private IBooleanParameter m_yScaleAutoPhase;
        private IBooleanParameter m_yScaleAutoEvm;
        private IRelativeAmplitudeParameter m_TotalAtten                         = null;
        private IBooleanParameter m_EnforceAtten                                 = null;
        private IEnumParameter m_syncTypeBsParameter                             = null;
        private IBooleanParameter m_multiChannelEstimatorParameter;
        private IEnumParameter m_RadioConfig;
        private IDoubleParameter m_longCodeMaskMs = null;
        private IBooleanParameter m_IfGain = null;
        private IEnumParameter<RadioDevice> m_RadioDevice;
        private IBooleanParameter m_isPausing                                   = null;
        private IBooleanParameter m_passFail;
        private IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// The only view built eagerly, in CreateViews, so code that runs after construction can
        /// use it without a null check.
        /// </summary>
        private RhoCdma2kPolarView m_PolarView = null;
        /// <summary>
        /// Stays null until ViewSwitch first selects IqError; code that uses it must check for null
        /// or run only in that view.
        /// </summary>
        private IQErrorView m_IqErrorView = null;
        /// <summary>
        /// Shown for the TimingPhase selection when the multi channel estimator is off; built on
        /// demand.
        /// </summary>
        private ResultMetricsView m_ResultMetricsView = null;
        /// <summary>
        /// Shown for the TimingPhase selection when the multi channel estimator is on; built on
        /// demand.
        /// </summary>
        private RhoCdma2kTimingPhaseMetricView m_timingPhaseView = null;

        private System.ComponentModel.IContainer components = null;

        public RhoCdma2kMeasurement ParentMeas
        {
            get { return m_ParentMeas; }
        }

        public RhoCdma2kPolarView ViewPolar
        {
            get { return m_PolarView; }
        }

        /// <summary>
        /// Returns null until the I/Q Error view has been selected at least once.
        /// </summary>
        public IQErrorView ViewIqError
        {
            get { return m_IqErrorView; }
        }

        /// <summary>
        /// Returns null until TimingPhase has been selected with the multi channel estimator on.
        /// </summary>
        public RhoCdma2kTimingPhaseMetricView TimingPhaseView
        {
            get { return m_timingPhaseView; }
        }

        /// <summary>
        /// Returns null until TimingPhase has been selected with the multi channel estimator off.
        /// </summary>
        public ResultMetricsView ViewResultMetrics
        {
            get { return m_ResultMetricsView; }
        }

        /// <summary>
        /// Only sets the control name; no data dictionary, meas bar, marker handler or views are
        /// set up on this path.
        /// </summary>
        public RhoCdma2kViewContainer()
        {
            // Visual Designer Support
            InitializeComponent();
        }

        /// <summary>
        /// Builds the container in a fixed order: data objects first, then meas bar, soft panels,
        /// marker handler and views, and last the display context that reads those parameters and
        /// may switch views.
        /// </summary>
        public RhoCdma2kViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // Throws InvalidCastException if the measurement is of any other type, so this
            // container serves only the rho measurement.
            m_ParentMeas = (RhoCdma2kMeasurement)theMeas;

            m_data = m_ParentMeas.DataDictionary;

            m_Platform = (Hashtable)m_data["PlatformDatabase"];

            // required for Win Form Designer support
            InitializeComponent();

            // Must come before InitializeMBandAF and InitializeDisplayContext, which use m_data
            // lookups and the fields filled in here.
            InitializeDataObjects();

            InitializeMBandAF();

            CreateSoftPanels();

            // Created before CreateViews because CreateViews hands the polar view to this
            // handler's InitializeGraph.
            m_markerHandler = new MarkerHandler(m_data, this, m_ParentMeas);

            CreateViews();

            TerminationProvider = new Measurements.SOAppsTerminationProvider(m_data);

            // Runs after the views exist because it calls SwitchView, which activates one of them,
            // and it writes to the meas bar.
            InitializeDisplayContext();

            SetupHelpContext();
        }


        /// <summary>
        /// Disposes only the designer components container when disposing is true, then defers to
        /// the base class.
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


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // RhoCdma2kViewContainer
            // 
            this.Name = "RhoCdma2kViewContainer";
        }
        #endregion

        /// <summary>
        /// Fetches every parameter the container reads, then subscribes the value-changed handlers;
        /// the subscriptions go through EventConnectionManager rather than direct event hookups.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_ViewSwitch = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            // Starts at Polar, matching the polar view that CreateViews makes active.
            m_PreviousView = new EnumParameter<ViewSelect>();
            m_PreviousView.Value = ViewSelect.Polar;

            m_yScaleRefPosMag = m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
            m_yScaleRefPosPhase = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleRefPosEvm = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            m_yScaleAutoMag = m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");
            m_yScaleAutoPhase = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");
            m_yScaleAutoEvm = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");
            m_IfGain = m_data.SafeGet<IBooleanParameter>("IFGain");
            m_RadioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");
            m_passFail = m_data.SafeGet<IBooleanParameter>("Pass/Fail");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_TotalAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_EnforceAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_syncTypeBsParameter = m_data.SafeGet<IEnumParameter>("Sync Type");
            m_multiChannelEstimatorParameter = m_data.SafeGet<IBooleanParameter>("Multi Channel Estimator");
            m_RadioConfig = m_data.SafeGet<IEnumParameter>("Radio Config");
            m_longCodeMaskMs = m_data.SafeGet<IDoubleParameter>("Long Code Mask");

            // Six subscriptions: view switch, radio device, pass/fail, multi channel estimator,
            // radio config and dirty marker. Each handler except the view switch wraps its work in
            // SafeBeginInvoke; the view switch handler does the same with a VoidProcessDel.
            this.EventConnectionManager.Add(m_ViewSwitch, new EventHandler(ViewSwitch_ValueChanged));
            this.EventConnectionManager.Add(m_RadioDevice, new EventHandler(RadioDevice_ValueChanged));
            this.EventConnectionManager.Add(m_passFail, new EventHandler(PassFail_ValueChanged));
            this.EventConnectionManager.Add(m_multiChannelEstimatorParameter, new EventHandler(MultiChannelEstimator_ValueChanged));
            this.EventConnectionManager.Add(m_RadioConfig, new EventHandler(RadioConfig_ValueChanged));
            this.EventConnectionManager.Add(m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlag_ValueChanged));
        }

        private void SetupHelpContext()
        {
            //help branches
            AddHelpContext();

            AddMoreBranchContext();
        }

        private void AddHelpContext()
        {

        }

        private void AddMoreBranchContext()
        {

        }

        private void SwitchHelpMs()
        {
            // Its only effect is SetPowerTimingPhaseViewEnabled, so for a non-BTS device the
            // timing-phase selection falls back to Polar unless the radio config is RC34.
            SetPowerTimingPhaseViewEnabled();
        }

        private void InitializeDisplayContext()
        {
            // Applies the radio-device rule first, then runs SwitchView through the estimator path
            // so the active view matches ViewSwitch, then shows the current pass/fail text.
            SwitchEnabledByRadioDevice();
            SwitchEnabledByMultiChEstimator();
            UpdatePassFailOnMeasbar();
        }

        private void CreateSoftPanels()
        {
            SetSoftPanelAutoControl(true);

            // The frequency panel is the default, the same panel ProcessFrequencyKey opens.
            DefaultPanel = new SoftPanelActivationInfo(
                typeof(FreqPanelInfo),
                Measurement,
                true,
                false);
        }

        private void CreateViews()
        {
            // The polar view is registered with the marker handler before it is added and made
            // active, the same order SwitchView uses for the I/Q error view.
            m_PolarView = new RhoCdma2kPolarView(m_ParentMeas, this);
            m_PolarView.ViewName = "Polar View";
            m_PolarView.Dock = DockStyle.Fill;
            m_markerHandler.InitializeGraph(m_PolarView);
            AddView(m_PolarView);
            ActiveView(m_PolarView);
        }

        /// <summary>
        /// Reads the parameter from the dictionary again instead of using m_RadioDevice; returns
        /// true only for RadioDevice.BTS.
        /// </summary>
        private bool IsBase()
        {
            IEnumParameter<RadioDevice> deviceParam = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            return deviceParam.Value.Equals(RadioDevice.BTS);
        }

        #region Event Handlers (TM)
        /// <summary>
        /// The softkey's ButtonData must hold a PagingType value; the page request goes to the
        /// timing-phase table, so m_timingPhaseView must already exist.
        /// </summary>
        private void ViewSettings_PageButtons_Click(object sender, System.EventArgs e)
        {
            SoftKeyBase key = (SoftKeyBase)sender;
            PagingEventArgs.PagingType pt = (PagingEventArgs.PagingType)key.ButtonData;
            PagingEventArgs ppt = new PagingEventArgs(pt);
            m_timingPhaseView.TimingPhaseResultControl.OnPagingUpdate(this, ppt);
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Applies the sync type chosen by the pressed softkey, then returns to the previous soft
        /// panel.
        /// </summary>
        private void SyncTypeBtsSwitch(object sender, System.EventArgs e)
        {
            SetSyncTypeBts(sender);
            PanelBase.Previous();
        }

        /// <summary>
        /// Set sync type from the value of the pressed softkey
        /// </summary>
        /// <param name="sender"></param>
        private void SetSyncTypeBts(object sender)
        {
            // ButtonData must hold an int. The loop picks the first Sync Type member whose value
            // converts to the same int; for example ButtonData 1 selects the member with value 1.
            // If nothing matches, the parameter keeps its value.
            SoftKey softKey = (SoftKey)sender;
            int softKeyValue = (int)softKey.ButtonData;

            IEnumParameter param = m_data.SafeGet<IEnumParameter>("Sync Type");
            Keysight.SA.Data.EnumMemberInfo[] memInfos = param.Members.GetEnumMemberInfo();
            foreach (Keysight.SA.Data.EnumMemberInfo memInfo in memInfos)
            {
                if (softKeyValue == Convert.ToInt32(memInfo.EnumValue))
                {
                    param.Value = memInfo.EnumValue;
                    break;
                }
            }
        }


        #endregion

        #region Key execution
        /// <summary>
        /// The marker and peak-search keys are all handed to the marker handler, which owns the
        /// marker state for the views registered with it.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            m_markerHandler.MarkerToKey();
        }

        protected override void ProcessMarkerFunctionKey()
        {
            m_markerHandler.MarkerFunctionKey();
        }

        protected override void ProcessMarkerKey()
        {
            m_markerHandler.MarkerHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            m_markerHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(FreqPanelInfo),
                Measurement,
                true,
                false));
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(MeasSetupPanelInfo),
                _dataDictionary,
                this.Measurement as RhoCdma2kMeasurement));
        }

        /// <summary>
        /// Lets the base class move to the next window first. In the I/Q error view the magnitude,
        /// phase and EVM windows each have their own scale parameters, so an open scale panel is
        /// rebound to the new window.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            IEnumParameter viewSwitch = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            ViewSelect view = (ViewSelect)viewSwitch.Value;
            switch (view)
            {
                case ViewSelect.Polar:
                    break;
                case ViewSelect.IqError:
                    SwitchScaleContext();
                    break;
                case ViewSelect.TimingPhase:
                    break;
            }
        }

        /// <summary>
        /// The span key opens the X-scale panel that fits the current window; see
        /// SwitchXScaleContext.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            SwitchXScaleContext();
        }

        /// <summary>
        /// The Y-scale panel receives this container rather than the data dictionary.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoAmplitudeYScalePanelInfo), this));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(BlankPanelInfo),
                SoftpanelResources.BandWidth,
                (int)ViewModeSoftKeys.BandWidth));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(BlankPanelInfo),
                SoftpanelResources.TraceDetector,
                (int)ViewModeSoftKeys.TraceDetector));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(RhoCdmaViewDisplayPanelInfo),
                _dataDictionary,
                this));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                   typeof(TriggerPanelInfoEx),
                   m_data,
                   true));
        }

        protected override void ProcessSweepKey()
        {
            // The sweep panel is bound to the "m_isPausing" parameter by name, the same name
            // InitializeDataObjects uses for m_isPausing.
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(PlainSweepControlPanelInfo),
                _dataDictionary, "m_isPausing",
                (int)InstrumentSofkeys.PausePlay,
                (int)InstrumentSofkeys.Single));
        }

        #endregion

        /// <summary>
        /// Creates the meas bar, adds it to the controls and makes it the MeasurementBar, then lets
        /// it subscribe to its parameters through this container's EventConnectionManager.
        /// </summary>
        private void InitializeMBandAF()
        {
            m_measBar = new Cdma2kMeasBar(m_ParentMeas, true, true, true);
            this.Controls.Add(m_measBar);
            MeasurementBar = m_measBar;
            UpdateAssociations();

            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);

            // Center Frequency is the first active function.
            ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        /// <summary>
        /// All four outputs are null unless the I/Q error view is active and its current window is
        /// the EVM, magnitude-error or phase-error control; for example, the EVM window yields the
        /// YScaleRefEvm, YScaleDivEvm, YScaleRefPosEvm and YScaleAutoEvm parameters. Callers must
        /// handle the null case.
        /// </summary>
        internal virtual void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = null;
            scaleDiv = null;
            refPos = null;
            autoScale = null;

            ViewSelect viewSwitch = (ViewSelect)m_ViewSwitch.Value;
            switch (viewSwitch)
            {
                case ViewSelect.IqError:
                    if (m_IqErrorView.CurrentWindow == m_IqErrorView.EvmResultControl)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefEvm");
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivEvm");
                        refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoEvm");
                    }
                    else if (m_IqErrorView.CurrentWindow == m_IqErrorView.MagErrorResultControl)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefMag");
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivMag");
                        refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosMag");
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoMag");
                    }
                    else if (m_IqErrorView.CurrentWindow == m_IqErrorView.PhaseErrorResultControl)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>("YScaleRefPhase");
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivPhase");
                        refPos = _dataDictionary.SafeGet<IEnumParameter>("YScaleRefPosPhase");
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>("YScaleAutoPhase");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors GetAmplitudeParameters but returns softkey identifiers cast to int. All four
        /// stay 0 outside the three I/Q error windows, so 0 means no specific context.
        /// </summary>
        internal virtual void GetHelpContext(out int refValue, out int autoScaling, out int refPos, out int scalePerDiv)
        {

            refValue = 0;
            refPos = 0;
            autoScaling = 0;
            scalePerDiv = 0;

            Agilent.SA.Application.Controls.IResultControl resultControl = this.CurrentView.CurrentWindow;
            ViewSelect viewSwitch = (ViewSelect)m_ViewSwitch.Value;
            switch (viewSwitch)
            {
                case ViewSelect.IqError:
                    if (m_IqErrorView.CurrentWindow == m_IqErrorView.EvmResultControl)
                    {
                        refValue = (int)ResultContextSofkeys.YscaleRefevm;
                        autoScaling = (int)Agilent.SA.Measurements.ViewModeSoftKeys.YscaleAutoevm;
                        scalePerDiv = (int)ResultContextSofkeys.YscaleDivevm;
                        refPos = (int)ResultContextSofkeys.YscaleRefPosevm;
                    }
                    else if (m_IqErrorView.CurrentWindow == m_IqErrorView.MagErrorResultControl)
                    {
                        refValue = (int)ResultContextSofkeys.YscaleRefmag;
                        autoScaling = (int)Agilent.SA.Measurements.ViewModeSoftKeys.YscaleAutomag;
                        scalePerDiv = (int)ResultContextSofkeys.YscaleDivmag;
                        refPos = (int)ResultContextSofkeys.YscaleRefPosmag;
                    }
                    else if (m_IqErrorView.CurrentWindow == m_IqErrorView.PhaseErrorResultControl)
                    {
                        refValue = (int)ResultContextSofkeys.YscaleRefphase;
                        autoScaling = (int)Agilent.SA.Measurements.ViewModeSoftKeys.YscaleAutophase;
                        scalePerDiv = (int)ResultContextSofkeys.YscaleDivphase;
                        refPos = (int)ResultContextSofkeys.YscaleRefPosPhase;
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Called after the window changes in the I/Q error view. An open X-scale panel is replaced
        /// by the one for the new window, and an open Y-scale panel is rebound to the new window's
        /// parameters.
        /// </summary>
        private void SwitchScaleContext()
        {
            if (PanelBase.CurrentContextInfo is XScalePanelInfo)
                SwitchXScaleContext();

            if (PanelBase.CurrentContext is CommonSoftPanel && PanelBase.CurrentContextInfo is RhoAmplitudeYScalePanelInfo)
            {
                CommonSoftPanel panel = PanelBase.CurrentContext as CommonSoftPanel;
                RhoAmplitudeYScalePanelInfo resPosInfo = panel.CurrentSoftPanelInfo as RhoAmplitudeYScalePanelInfo;
                resPosInfo.BindPanel(panel, resPosInfo.CurrentPage);
                // After rebinding, the active function still points at the old window's parameter.
                // Matching by name (reference value or scale per division) moves it to the same
                // parameter of the new window.
                if (resPosInfo.RefValue.Name == panel.CurrentActiveFunction.Name)
                    resPosInfo.ActiveFunction = resPosInfo.RefValue;
                if (resPosInfo.ScalePerDiv.Name == panel.CurrentActiveFunction.Name)
                    resPosInfo.ActiveFunction = resPosInfo.ScalePerDiv;
            }
        }

        /// <summary>
        /// Picks the panel by the runtime type of the I/Q error view's current window. Any other
        /// window, and every other view, gets a blank X Scale panel.
        /// </summary>
        private void SwitchXScaleContext()
        {
            if (m_ViewSwitch.Value.Equals(ViewSelect.IqError))
            {
                if (m_IqErrorView.CurrentWindow is EvmResultControl)
                    PanelBase.SetContext(new SoftPanelActivationInfo(
                        typeof(XScaleEvmPanelInfo)));
                else if (m_IqErrorView.CurrentWindow is MagErrorResultControl)
                    PanelBase.SetContext(new SoftPanelActivationInfo(
                        typeof(XScaleMagPanelInfo)));
                else if (m_IqErrorView.CurrentWindow is PhaseErrorResultControl)
                    PanelBase.SetContext(new SoftPanelActivationInfo(
                        typeof(XScalePhasePanelInfo)));
                else
                    PanelBase.SetContext(new SoftPanelActivationInfo(
                        typeof(BlankPanelInfo),
                        SoftpanelResources.XScale,
                        (int)ViewModeSoftKeys.XScale));
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(
                        typeof(BlankPanelInfo),
                        SoftpanelResources.XScale,
                        (int)ViewModeSoftKeys.XScale));
            }
        }

        /// <summary>
        /// A change in the estimator can change which view stands for the TimingPhase selection, so
        /// SwitchView is run again.
        /// </summary>
        private void MultiChannelEstimator_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                SwitchEnabledByMultiChEstimator();
            });
        }

        /// <summary>
        /// A radio config change may make the timing-phase view unavailable; see
        /// SetPowerTimingPhaseViewEnabled.
        /// </summary>
        private void RadioConfig_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                SetPowerTimingPhaseViewEnabled();
            });
        }

        /// <summary>
        /// Copies the DirtyMarker flag to the dirty-marker indicator of every view that has been
        /// built, then invalidates each control so it repaints. The result-metrics view only has
        /// its label invalidated.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                if (m_passFail != null)
                {
                    m_PolarView.PolarResultControl.PolarGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    m_PolarView.PolarResultControl.PolarGraph.Invalidate();

                    m_PolarView.PolarResultMetrics.RhoPolarResultMetrics.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    m_PolarView.PolarResultMetrics.RhoPolarResultMetrics.Invalidate();
                }

                if (m_IqErrorView != null)
                {
                    m_IqErrorView.MagErrorResultControl.EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    m_IqErrorView.MagErrorResultControl.EvmTimeDomainGraph.Invalidate();

                    m_IqErrorView.PhaseErrorResultControl.EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    m_IqErrorView.PhaseErrorResultControl.EvmTimeDomainGraph.Invalidate();

                    m_IqErrorView.EvmResultControl.EvmTimeDomainGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    m_IqErrorView.EvmResultControl.EvmTimeDomainGraph.Invalidate();
                }

                if (m_timingPhaseView != null)
                {
                    m_timingPhaseView.TimingPhaseResultControl.TimingPhaseTable.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    m_timingPhaseView.TimingPhaseResultControl.TimingPhaseTable.Invalidate();
                }

                if (m_ResultMetricsView != null)
                {
                    m_ResultMetricsView.TextPanelAskEstimator.AskEstimatorLabel.Invalidate();
                }
            });
        }

        private void SyncTypeMs_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Defers SwitchView through SafeBeginInvoke, the same way the other parameter handlers
        /// defer their work.
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new VoidProcessDel(SwitchView));
        }

        /// <summary>
        /// Activates the view that ViewSwitch selects and creates the I/Q error, result-metrics or
        /// timing-phase view on first use. Only the I/Q error view is registered with the marker
        /// handler when it is created. TimingPhase shows the timing-phase table when the estimator
        /// is on and the result metrics when it is off.
        /// </summary>
        private void SwitchView()
        {
            ViewSelect viewSwitch = (ViewSelect)m_ViewSwitch.Value;
            switch (viewSwitch)
            {
                case ViewSelect.Polar:
                    ActiveView(m_PolarView);
                    m_PreviousView.Value = ViewSelect.Polar;
                    break;

                case ViewSelect.IqError:
                    if (m_IqErrorView == null)
                    {
                        m_IqErrorView = new IQErrorView(m_ParentMeas, this);
                        m_IqErrorView.ViewName = "I/Q Error";
                        m_IqErrorView.Dock = DockStyle.Fill;
                        m_markerHandler.InitializeGraph(m_IqErrorView);
                    }
                    ActiveView(m_IqErrorView);
                    m_PreviousView.Value = ViewSelect.IqError;
                    break;

                case ViewSelect.TimingPhase:
                    if (!m_multiChannelEstimatorParameter.Value)
                    {
                        if (m_ResultMetricsView == null)
                        {
                            m_ResultMetricsView = new ResultMetricsView();
                            m_ResultMetricsView.ViewName = "Result Metrics";
                            m_ResultMetricsView.Dock = DockStyle.Fill;
                        }
                        ActiveView(m_ResultMetricsView);
                    }
                    else
                    {
                        if (m_timingPhaseView == null)
                        {
                            m_timingPhaseView = new RhoCdma2kTimingPhaseMetricView(m_ParentMeas);
                            m_timingPhaseView.ViewName = "Timing Phase Table";
                            m_timingPhaseView.Dock = DockStyle.Fill;
                        }
                        ActiveView(m_timingPhaseView);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Holds the measurement's SyncRoot for the whole draw, so the data stays fixed while it is
        /// read. It returns early when GetStatusForUpdate is false or ViewSwitch is null, and it
        /// draws only the active view if that view exists. The result-metrics view is never drawn
        /// here.
        /// </summary>
        protected override void DrawResults()
        {
            lock (m_ParentMeas.SyncRoot)
            {
                bool dataStatus = m_ParentMeas.GetStatusForUpdate();
                if (!dataStatus) //for update is false
                    return;

                ViewSelect newView;
                if (m_ViewSwitch != null)
                    newView = (ViewSelect)m_ViewSwitch.Value;
                else return;

                switch (newView)
                {
                    case ViewSelect.Polar:
                        m_PolarView.DrawResults();
                        break;

                    case ViewSelect.IqError:
                        if (m_IqErrorView != null)
                            m_IqErrorView.DrawResults();
                        break;

                    case ViewSelect.TimingPhase:
                        if (m_timingPhaseView != null)
                            m_timingPhaseView.DrawResults();
                        break;
                    default:
                        break;
                }
            }
        }

        private void RadioDevice_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                SwitchEnabledByRadioDevice();
            });
        }

        /// <summary>
        /// Nothing happens for a BTS device. Any other device goes through the RC34 check for the
        /// timing-phase view.
        /// </summary>
        private void SwitchEnabledByRadioDevice()
        {
            if (!IsBase())
                SwitchHelpMs();
        }

        /// <summary>
        /// Re-running SwitchView is enough, because that method reads the estimator itself when it
        /// handles TimingPhase.
        /// </summary>
        private void SwitchEnabledByMultiChEstimator()
        {
            SwitchView();
        }

        private void PassFail_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {

                UpdatePassFailOnMeasbar();
            });
        }

        /// <summary>
        /// A true Pass/Fail parameter means failure: true shows FAIL and false shows PASS.
        /// </summary>
        private void UpdatePassFailOnMeasbar()
        {
            //show pass fail message in meas bar
            if (m_passFail.Value)
                m_measBar.CellAB = "FAIL";
            else
                m_measBar.CellAB = "PASS";
        }

        /// <summary>
        /// With any radio config other than RC34, a TimingPhase selection is forced back to Polar.
        /// The polar view is activated right away here. Writing ViewSwitch also raises the
        /// value-changed event that ViewSwitch_ValueChanged subscribes to.
        /// </summary>
        private void SetPowerTimingPhaseViewEnabled()
        {
            if (!m_RadioConfig.Value.Equals(RadioConfig.RC34))
            {
                ViewSelect view = (ViewSelect)m_ViewSwitch.Value;
                if (view == ViewSelect.TimingPhase)
                {
                    m_ViewSwitch.Value = ViewSelect.Polar;
                    ActiveView(m_PolarView);
                }
            }
        }

        /// <summary>
        /// Signature used to pass SwitchView to SafeBeginInvoke.
        /// </summary>
        delegate void VoidProcessDel();

        #region Visible Event handler

        /// <summary>
        /// Releases view resources while the container is hidden and prepares them again when it
        /// becomes visible.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
                PrepareResources();
            else
                ReleaseResources();
        }

        /// <summary>
        /// Release Resources
        /// </summary>
        private void ReleaseResources()
        {
            // Polar View resource
            if (m_PolarView != null)
            {
                // Only the polar, I/Q error and timing-phase views are released here, and only
                // those that have been built; the result-metrics view is not touched.
                m_PolarView.ReleaseResources();
            }

            // IQ Error View resource
            if (m_IqErrorView != null)
            {
                m_IqErrorView.ReleaseResources();
            }

            // Metric View resource
            if (m_timingPhaseView != null)
            {
                m_timingPhaseView.ReleaseResources();
            }
        }

        /// <summary>
        /// Prepare Resources
        /// </summary>
        private void PrepareResources()
        {
            // Polar View resource
            if (m_PolarView != null)
            {
                // Matches ReleaseResources view for view, so a view built while the container was
                // hidden is skipped until the next visibility change.
                m_PolarView.PrepareResources();
            }

            // IQ Error View resource
            if (m_IqErrorView != null)
            {
                m_IqErrorView.PrepareResources();
            }

            // Metric View resource
            if (m_timingPhaseView != null)
            {
                m_timingPhaseView.PrepareResources();
            }
        }
        #endregion
    }

    #region Refresh EventArgs
    /// <summary>
    /// Summary description for RefreshEventArgs
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RefreshEventArgs : System.EventArgs
    {
        /// <summary>
        /// Set once by the constructor and exposed read-only through RefreshType.
        /// </summary>
        private string _refreshType;

        public string RefreshType
        {
            get { return _refreshType; }
        }

        public RefreshEventArgs(string type)
        {
            _refreshType = type;
        }
    }

    #endregion
}
