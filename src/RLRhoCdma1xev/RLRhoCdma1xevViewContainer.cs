/*
 * Hosts the display for the reverse-link rho measurement. It holds five result views, creates each
 * one only the first time the View Display parameter selects it, and then shows it through
 * ActiveView. The view choice comes from the View Display enum and, for the code domain display,
 * from the I/Q Combined Power Bar switch: On selects the separated view and Off selects the
 * combined view. Front-panel key overrides open soft panels or forward to the marker handler and
 * the active view. Parameter change events go through ControlsHelper.SafeBeginInvoke before they
 * switch views, change the X delta or write PASS/FAIL to the measurement bar.
 */
namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    using System;
    using System.Reflection;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Utils;
    using Agilent.SA.Types;
    using Agilent.SA.Data;
    using Keysight.SA.Data;

    /// <summary>
    /// An empty designer category keeps Visual Studio from opening this control class in the forms
    /// designer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]

    /// <summary>
    /// The view container's main purpose is to manage multiple views (if there is more than one)
    /// This particlar view container is not for a spectrum analyzer. It is a generic view container that can be
    ///         used for non-spectrum analyzer measurements.
    /// </summary>
    public class RLRhoCdma1xevViewContainer : MeasurementViewContainer
    {
        #region Data Members

        /// <summary>
        /// The same object passed to the constructor, cast to the concrete measurement type; its
        /// DataDictionary and SyncRoot are used throughout.
        /// </summary>
        private RLRhoCdma1xevMeasurement m_ParentMeas;
        /// <summary>
        /// Receives the marker, next-marker, peak search and marker function keys, and is told
        /// about each graph-bearing view when that view is first created.
        /// </summary>
        private MarkerHandler m_markerHandler;

        /// <summary>
        /// The measurement's data dictionary; every parameter below is looked up in it by string
        /// key, so a renamed key breaks the lookup here.
        /// </summary>
        private IDataDictionary m_data;
        private Agilent.SA.Measurements.CommonMeasBar m_measBar;
        /// <summary>
        /// Built from the data dictionary and installed as this container's TerminationProvider in
        /// the constructor.
        /// </summary>
        protected SOAppsTerminationProvider m_soAppsTerminationProvider;

        /// <summary>
        /// Looked up under the key "m_isPausing", the same key that ProcessSweepKey passes to the
        /// sweep panel.
        /// </summary>
        IBooleanParameter m_isPausing;
        /// <summary>
        /// View Display selector; its enum value decides which view SwitchView, DrawResults, the
        /// zoom and window keys and the scale logic act on.
        /// </summary>
        IEnumParameter m_ViewSwitch;

        /// <summary>
        /// When On, the code domain display uses m_CdpIqSeparatedView; when Off, it uses
        /// m_CdpIqCombinedView. Every CDP branch in this class follows that mapping.
        /// </summary>
        IOnOffParameter m_IQCombinedPowerBar;
        /// <summary>
        /// Its change handler sets the "X Delta" parameter and raises XDeltaChanged.
        /// </summary>
        IOnOffParameter m_Interpolation;
        IFrequencyParameter m_centerFrequency;//fc phase shift

        #region views
        /// <summary>
        /// Each view field stays null until SwitchView or Combined_ValueChanged first needs it.
        /// After that it is reused until DisposeViews, so more than one view can exist at once.
        /// </summary>
        private RhoCdma1xevPolarView m_PolarView;
        private ChannelMetricsView m_ChannelMetricsView;
        private RhoCdma1xevQuadView m_QuadView;
        private CdpAndMetricsView m_CdpIqSeparatedView;
        private CdpAndMetricsIqCombinedView m_CdpIqCombinedView;
        #endregion views

        private IContainer components;
        #endregion Data Members

        #region Properties

        public RLRhoCdma1xevMeasurement ParentMeas
        {
            get { return this.m_ParentMeas; }
        }

        #region VIEWS COLLECTION

        public RhoCdma1xevPolarView PolarView
        {
            get { return this.m_PolarView; }
        }

        public ChannelMetricsView ChannelMetricsView
        {
            get { return this.m_ChannelMetricsView; }
        }

        public RhoCdma1xevQuadView QuadView
        {
            get { return this.m_QuadView; }
        }

        public CdpAndMetricsView CdpIqSeparatedView
        {
            get { return this.m_CdpIqSeparatedView; }
        }

        public CdpAndMetricsIqCombinedView CdpIqCombinedView
        {
            get { return this.m_CdpIqCombinedView; }
        }
        #endregion VIEWS COLLECTION

        /// <summary>
        /// Returns the metrics list of the CDP view that matches the power bar switch: the combined
        /// view's list when the switch is Off, and the separated view's list otherwise.
        /// </summary>
        public CdpResultMetricsControl CdpMetricsWindow
        {
            get
            {
                if (m_IQCombinedPowerBar.Value == OnOffValue.Off)
                {
                    return m_CdpIqCombinedView.CdpListMetrics;
                }
                else
                {
                    return m_CdpIqSeparatedView.CdpListMetrics;
                }
            }
        }
        #endregion Properties

        #region Events
        /// <summary>
        /// Raised from the interpolation handler with an XDeltaChangedEventArgs that carries the
        /// new "X Delta" value (0.25 or 1).
        /// </summary>
        public event EventHandler XDeltaChanged;
        #endregion Events

        #region Lifetime management

        /// <summary>
        /// This is just here so we can see it in the datails view of the graphical designer (then you can fix it)
        /// </summary>
        public RLRhoCdma1xevViewContainer()
        {
            // Only the designer name is set here. No measurement, data objects, marker handler or
            // views are created, so the key and drawing overrides depend on the other constructor.
            this.InitializeComponent();
        }

        /// <summary>
        /// Create the DisplayContext UserView object for a DisplayContext with this name
        /// </summary>
        /// <param name="theMeas">Measurement associated with this view container</param>
        /// <param name="parentView">Parent of this view</param>
        public RLRhoCdma1xevViewContainer(IMeasurement theMeas, Agilent.SA.Application.Controls.IApplicationView parentView)
            : base(theMeas, parentView)
        // It is convention that the first two parameters are common for all measurements.
        // Avoid adding new parameters if possible.
        {
            // The cast throws InvalidCastException if the measurement is not an
            // RLRhoCdma1xevMeasurement.
            m_ParentMeas = (RLRhoCdma1xevMeasurement)theMeas;
            m_data = this.m_ParentMeas.DataDictionary;
            m_soAppsTerminationProvider = new SOAppsTerminationProvider(m_data);
            // Registers the termination provider with the base container before any view or panel
            // is built.
            this.TerminationProvider = m_soAppsTerminationProvider;

            // The order matters. InitializeDataObjects sets m_ViewSwitch and m_IQCombinedPowerBar,
            // which SwitchView reads. InitializeMBandAF creates m_measBar, which
            // InitializeDisplayContext writes PASS/FAIL into.
            this.InitializeComponent();
            InitializeDataObjects();
            InitializeMBandAF();
            CreateSoftPanels();
            SetupHelpId();
            InitializeDisplayContext();

            // The marker handler must exist before SwitchView, because SwitchView calls
            // m_markerHandler.InitializeGraph for the first view it creates.
            m_markerHandler = new MarkerHandler(m_data, this, m_ParentMeas);
            // Creates and shows the view that the current View Display value selects, so the
            // container opens on the stored choice.
            SwitchView();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed teardown runs only when disposing is true: components, marker handler,
            // panels, then views, before the base class cleans up.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_markerHandler != null)
                {
                    m_markerHandler.Dispose();
                }
                DisposePanels();
                DisposeViews();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dispose all views.
        /// </summary>
        private void DisposeViews()
        {
            // Each view is disposed and its field nulled, so a repeat call skips it and later null
            // checks in DrawResults or ReleaseResources see it as gone.
            if (this.m_PolarView != null)
            {
                this.m_PolarView.Dispose();
                this.m_PolarView = null;
            }

            if (this.m_QuadView != null)
            {
                this.m_QuadView.Dispose();
                this.m_QuadView = null;
            }

            if (this.m_ChannelMetricsView != null)
            {
                this.m_ChannelMetricsView.Dispose();
                this.m_ChannelMetricsView = null;
            }

            if (this.m_CdpIqCombinedView != null)
            {
                this.m_CdpIqCombinedView.Dispose();
                this.m_CdpIqCombinedView = null;
            }
            if (this.m_CdpIqSeparatedView != null)
            {
                this.m_CdpIqSeparatedView.Dispose();
                this.m_CdpIqSeparatedView = null;
            }
        }

        /// <summary>
        /// Dispose all panels.
        /// </summary>
        private void DisposePanels()
        {
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "RLRhoCdma1xevViewContainer";
        }
        #endregion

        #region View Initialization

        private void InitializeDataObjects()
        {
            // These keys must match the parameter names in the measurement's data dictionary
            // exactly, including spaces and slashes.
            m_ViewSwitch = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
            m_Interpolation = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
            m_IQCombinedPowerBar = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");

            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");

            // Registering through EventConnectionManager attaches each handler to its parameter's
            // value change, so later edits to these three parameters drive view switching, X delta
            // and CDP view selection.
            EventConnectionManager.Add(m_ViewSwitch, ViewSwitch_ValueChanged);
            EventConnectionManager.Add(m_Interpolation, Interpolation_ValueChanged);
            EventConnectionManager.Add(m_IQCombinedPowerBar, Combined_ValueChanged);
            // The EVM pass/fail result is read only to subscribe to its changes;
            // UpdatePassFailOnMeasBar fetches it again by key each time it runs.
            IBooleanParameter isEvmPass = m_data.SafeGet<IBooleanParameter>("EVDO RL EVM Pass/Fail Result");
            EventConnectionManager.Add(isEvmPass, UpdatePassFail);
          
        }

        /// <summary>
        /// Writes the current pass/fail state once at startup, so the measurement bar shows a
        /// result before the first change event arrives.
        /// </summary>
        private void InitializeDisplayContext()
        {
            UpdatePassFailOnMeasBar();
        }

        /// <summary>
        /// Create the soft panels you will use by invoking the SoftPanelBase SoftPanel Activation function
        /// </summary>
        private void CreateSoftPanels()
        {
            //Need to give it to MeasView so PanelBase is accessible in MeasView.
            //softpanel must pre-load
            this.DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), this.Measurement, true, false);
        }

        /// <summary>
        /// Setup the context sensitive help id for all controls in this view
        /// </summary>
        private void SetupHelpId()
        {
        }

        #endregion view initialization

        #region OnKeyEvent

        /// <summary>
        /// Process the Marker key
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            // Marker keys are delegated to the marker handler, which holds the graphs registered
            // as views were created.
            m_markerHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            m_markerHandler.MarkerToKey();
        }

        /// <summary> 
        /// Process "Peak Search" Key
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            m_markerHandler.PeakSearchHKeyPressed();
        }

        /// <summary>
        /// Process Frequency Key
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Opens the same frequency panel that CreateSoftPanels registers as the default panel.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), this.Measurement, true, false));
        }

        /// <summary>
        /// Process the Meas Setup Key
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            // The container itself is passed to the Meas Setup panel together with the
            // measurement.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_MeasSetup_PanelInfo), this.Measurement, this));
        }

        /// <summary>
        /// Process the Zoom key
        /// </summary>
        protected override void ProcessZoomKey()
        {
            // Reads View Display by key rather than through m_ViewSwitch. Each case zooms the
            // active window of the view that SwitchView shows for that value.
            IEnumParameter viewDisplay = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)viewDisplay.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    this.m_QuadView.ZoomWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView:
                    m_PolarView.ZoomWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelMetricsView:
                    m_ChannelMetricsView.ZoomWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps:
                    // For CDP, the switch state picks which of the two CDP views owns the zoom; On
                    // means the separated view, as in SwitchView.
                    if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                    {
                        this.m_CdpIqSeparatedView.ZoomWindow();
                    }
                    else
                    {
                        this.m_CdpIqCombinedView.ZoomWindow();
                    }
                    break;
            }
        }

        protected override void ProcessNextWindowKey()
        {
            //context switching operation has to be here,becasue need to know the current measurement view.
            IEnumParameter viewDisplay = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");

            // Moves focus to the next window inside the shown view. The Channel Metrics view has
            // no case here, so for that view only ResetXYScaleMenu runs.
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)viewDisplay.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    this.m_QuadView.NextWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView:
                    m_PolarView.NextWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps:
                    if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                    {
                        this.m_CdpIqSeparatedView.NextWindow();
                    }
                    else
                    {
                        this.m_CdpIqCombinedView.NextWindow();
                    }
                    //context switching operation
                    SwitchCdpViewSettingContext();
                    break;

            }
            // Rebuilds an open X scale or amplitude panel so its softkeys follow the window that
            // now has focus.
            ResetXYScaleMenu();
        }

        protected override void ProcessSpanKey()
        {
            // Span acts as the X scale key; the panel chosen depends on the shown view and its
            // focused window.
            SetContextXScaling();
        }
        protected override void ProcessAmplitudeKey()
        {
            // The amplitude panel gets this container, which exposes GetAmplitudeParameters and
            // GetAmplitudeYScalePanelHelpID for the focused window.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLRhoAmplitudeYScalePanelInfo), this));
        }

        protected override void ProcessTraceKey()
        {
            // Trace has no settings in this measurement, so a blank panel is shown with the
            // Trace/Detector title and a help id.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.TraceDetector, Agilent.SA.Measurements.Cdma1xEVDOHelpIds.TraceKeyIsPressed)); 
        }

        protected override void ProcessViewDisplayKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_PanelInfo), this, this.Measurement));
        }

        protected override void ProcessTriggerKey()
        {
            // Trigger panel is built straight from the data dictionary; the three true flags are
            // passed through to TriggerPanelInfoEx as given.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true, true, true)); 
        }

        protected override void ProcessSweepKey()
        {
            // The sweep panel gets the base class's _dataDictionary and the "m_isPausing" key,
            // plus help ids for single and continuous measurement.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), _dataDictionary, "m_isPausing", Cdma1xEVDOHelpIds.MeasSingleIsPressed, Cdma1xEVDOHelpIds.MeasContinuousIsPressed));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            m_markerHandler.MarkerFunctionKey();
        }

        protected override void ProcessBWKey()
        {
            //it is already existing in the old code, so the tool tip is not added for this.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.BandWidth, Agilent.SA.Measurements.Cdma1xEVDOHelpIds.BandWidthKeyIsPressed));
        }

        protected override void ProcessSourceKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Source", ShowHelpId.SourceKeyIsPressed));
        }

        protected override void ProcessInputOutputKey()
        {
            // The I/O panel is opened with one key state set to Disabled and another to Invisible,
            // as passed to IOPanelInfo.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.Disabled, null, KeyState.Invisible));
        }

        protected override void ProcessNumericKeys(Keys keyData)
        {
            if (this.ActiveFunction != null && this.ActiveFunction.SelectedObject != null)
            {
                // Equals compares the selected object with the "IHexString" entry of the data
                // dictionary, so the selection must be that same parameter.
                if (this.ActiveFunction.SelectedObject.Equals(m_data["IHexString"]))
                {
                    // we know keydata is numeric since we got here
                    if (!(this.PanelBase.GetCurrentInformation() is RLRhoCdma1xev_Meas_HexInputPanelInfo))
                    {
                        this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_HexInputPanelInfo), this, m_data["RLRhoCdma1xev_Meas_I Long Code Mask"], m_data["IHexString"]));
                    }
                    RLRhoCdma1xev_Meas_HexInputPanelInfo hexInputPanel = (RLRhoCdma1xev_Meas_HexInputPanelInfo)(this.PanelBase.GetCurrentInformation());
                    // The return skips the base handler, so the digit is consumed only by the hex
                    // editor.
                    hexInputPanel.NumericKeyHandling(keyData);
                    return;
                }

                if (this.ActiveFunction.SelectedObject.Equals(m_data["QHexString"]))
                {

                    // we know keydata is numeric since we got here
                    if (!(this.PanelBase.GetCurrentInformation() is RLRhoCdma1xev_Meas_HexInputPanelInfo))
                    {
                        // Same flow as for I, but the panel is bound to the Q long code mask and
                        // the Q hex string.
                        this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_HexInputPanelInfo), this, m_data["RLRhoCdma1xev_Meas_Q Long Code Mask"], m_data["QHexString"]));
                    }
                    RLRhoCdma1xev_Meas_HexInputPanelInfo hexInputPanel = (RLRhoCdma1xev_Meas_HexInputPanelInfo)(this.PanelBase.GetCurrentInformation());
                    hexInputPanel.NumericKeyHandling(keyData);
                    return;
                }

                base.ProcessNumericKeys(keyData);
            }
            else
            {
                base.ProcessNumericKeys(keyData);
            }
        }

        protected override void ProcessEnterKey()
        {
            if (this.ActiveFunction != null && this.ActiveFunction.SelectedObject != null)
            {
                if (this.ActiveFunction.SelectedObject.Equals(m_data["IHexString"]))
                {
                    if (!(this.PanelBase.GetCurrentInformation() is RLRhoCdma1xev_Meas_HexInputPanelInfo))
                    {
                        this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_HexInputPanelInfo), this, m_data["RLRhoCdma1xev_Meas_I Long Code Mask"], m_data["IHexString"]));
                    }
                    RLRhoCdma1xev_Meas_HexInputPanelInfo hexInputPanel = (RLRhoCdma1xev_Meas_HexInputPanelInfo)(this.PanelBase.GetCurrentInformation());
                    hexInputPanel.EnterKeyHandling();
                    return;
                }

                if (this.ActiveFunction.SelectedObject.Equals(m_data["QHexString"]))
                {
                    if (!(this.PanelBase.GetCurrentInformation() is RLRhoCdma1xev_Meas_HexInputPanelInfo))
                    {
                        this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RLRhoCdma1xev_Meas_HexInputPanelInfo), this, m_data["RLRhoCdma1xev_Meas_Q Long Code Mask"], m_data["QHexString"]));
                    }
                    RLRhoCdma1xev_Meas_HexInputPanelInfo hexInputPanel = (RLRhoCdma1xev_Meas_HexInputPanelInfo)(this.PanelBase.GetCurrentInformation());
                    hexInputPanel.EnterKeyHandling();
                    return;
                }

                base.ProcessEnterKey();
            }
            else
            {
                base.ProcessEnterKey();
            }
        }

        public override void ProcessKeys(Keys e)
        {
            if (e == Keys.Down || e == Keys.Up)
            {
                if (this.ActiveFunction != null && this.ActiveFunction.SelectedObject != null)
                {
                    if (this.ActiveFunction.SelectedObject.Equals(m_data["IHexString"]))
                    {
                        return;
                    }
                    if (this.ActiveFunction.SelectedObject.Equals(m_data["QHexString"]))
                    {
                        return;
                    }
                }
            }
            base.ProcessKeys(e);
        }

        #endregion OnKeyEvent
       
        #region Instantiates Measurement Bar and Active Functions

        /// <summary>
        /// Selects the member(s) of the bind collection to be visible in the Measurement Information Bar.
        /// </summary>	
        private void InitializeMBandAF()
        {
            #region Instantiate Measurement Information Bar members.

            //instantiate dynamic functions ()
            m_measBar = new Cdma1xEVDOMeasBar(m_ParentMeas, true, true, true);
            // The bar must be added as a child control and set as MeasurementBar before
            // UpdateAssociations and its value-change wiring run.
            this.Controls.Add(m_measBar);
            this.MeasurementBar = m_measBar;
            this.UpdateAssociations();

            // Ties the bar's value-change subscriptions to this container's EventConnectionManager
            // so they share its connect and disconnect handling.
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
            #endregion member instantiation

            //Setup initial softkey selection
            //This is so the center freaquency on the measurementControls panel is always visible during this demo
            ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        #endregion

        #region Amplitude Y Scale logic

        private void SetContextXScaling()
        {
            // Quad and CDP views have window-specific X scale panels; every other view, such as
            // Polar or Channel Metrics, gets a blank panel titled X Scale.
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    SwitchErrorViewXScaleContext();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps:
                    SwitchCodeDomainViewXScaleContext();
                    break;
                default:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.XScale, Cdma1xEVDOHelpIds.XScaleKeyIsPressed));
                    break;
            }
        }

        private void SwitchErrorViewXScaleContext()
        {
            // The quad view is cast to ResultsView to read CurrentWindow. Magnitude error, phase
            // error and EVM each get their own X scale panel; any other window gets the blank X
            // Scale panel.
            if (((ResultsView)this.m_QuadView).CurrentWindow is MagErrorResultControl)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleMagPanelInfo)));
            }
            else if (((ResultsView)this.m_QuadView).CurrentWindow is PhaseErrorResultControl)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScalePhasePanelInfo)));
            }
            else if (((ResultsView)this.m_QuadView).CurrentWindow is EvmResultControl)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleEvmPanelInfo)));
            }
            else
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.XScale, Cdma1xEVDOHelpIds.XScaleKeyIsPressed));
            }
        }

        private void SwitchCodeDomainViewXScaleContext()
        {
            // With the switch On, only the separated view's I/Q-phase bar graph has an X scale
            // panel. With it Off, only the combined view's bar graph does. The metrics lists get
            // the blank panel.
            if (m_IQCombinedPowerBar.Value == OnOffValue.On)
            {
                if (((ResultsView)this.m_CdpIqSeparatedView).CurrentWindow is CodeDomainBarGraphIqPhase)
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleCdpPanelInfo)));
                }
                else
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.XScale, Cdma1xEVDOHelpIds.XScaleKeyIsPressed));
                }
            }
            else
            {
                if (((ResultsView)this.CdpIqCombinedView).CurrentWindow is CodeDomainBarGraph)
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RlXScaleCdpPanelInfo)));
                }
                else
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.XScale, Cdma1xEVDOHelpIds.XScaleKeyIsPressed));
                }
            }
        }


        private void SwitchCdpViewSettingContext()
        {
            // Acts only when one of the three view-setting or view-display panels is open; any
            // other panel is left as it is.
            SoftPanelInfo spInfo = this.PanelBase.GetCurrentInformation();
            if (spInfo is RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo ||
                spInfo is RhoCdma1xev_Meas___ViewSettings_PanelInfo ||
                spInfo is RhoCdma1xev_Meas___ViewDisplay_PanelInfo)
            {
                IOneOfNSelectionBranchSoftKeyInfo branch = null;
                // if it's the ViewDisplay panel, find the branch for CdpVsKsps
                if (spInfo is RhoCdma1xev_Meas___ViewDisplay_PanelInfo)
                {
                    // On the View Display panel, the loop looks for the one-of-N branch whose
                    // ButtonData is CdpVersus64Ksps and stops there, so that branch's submenu can
                    // be retargeted without leaving the panel.
                    foreach (Object o in spInfo.InfoList)
                    {
                        branch = o as IOneOfNSelectionBranchSoftKeyInfo;
                        if (branch != null &&
                            branch.ButtonData != null &&
                            (Enum_RhoCdma1xev_Disp_ViewDisplay)branch.ButtonData == Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps)
                            break;
                    }
                }
                // Bar graph windows map to the ViewDisplay ViewSetting panel and metrics list
                // windows map to the ViewSettings panel. With a branch, only its BranchContext is
                // replaced; without one, the panel itself is switched.
                if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                {
                    if (((ResultsView)this.m_CdpIqSeparatedView).CurrentWindow is CodeDomainBarGraphIqPhase)
                    {
                        // Example: View Display panel open, switch On, focus moved to the
                        // I/Q-phase bar graph. The CdpVersus64Ksps branch then opens the
                        // ViewSetting panel the next time it is pressed.
                        if (branch != null)
                            branch.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo), this.m_ParentMeas, this);
                        else
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo), this.m_ParentMeas, this));
                    }
                    else if (((ResultsView)this.m_CdpIqSeparatedView).CurrentWindow is CdpResultMetricsControl)
                    {
                        if (branch != null)
                            branch.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), this.m_ParentMeas, this);
                        else
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), this.m_ParentMeas, this));
                    }
                }
                else
                {
                    if (((ResultsView)this.CdpIqCombinedView).CurrentWindow is CodeDomainBarGraph)
                    {
                        if (branch != null)
                            branch.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo), this.m_ParentMeas, this);
                        else
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo), this.m_ParentMeas, this));
                    }
                    else if (((ResultsView)this.CdpIqCombinedView).CurrentWindow is CdpResultMetricsControl)
                    {
                        if (branch != null)
                            branch.BranchContext = new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), this.m_ParentMeas, this);
                        else
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), this.m_ParentMeas, this));
                    }
                }
            }
        }
        private void ResetXYScaleMenu()
        {
            // An X scale panel is detected either by its info type or by a CommonSoftPanel whose
            // title is the X Scale resource string. The blank X Scale panel matches the second
            // test.
            if (this.PanelBase.CurrentContextInfo is XScalePanelInfo ||
                (this.PanelBase.CurrentContext is CommonSoftPanel &&
                this.PanelBase.CurrentContext.Title == ResourceCatalog.SoftpanelResources.XScale))
            {
                SetContextXScaling();
            }

            if (this.PanelBase.CurrentContext is CommonSoftPanel &&
                this.PanelBase.CurrentContextInfo is RLRhoAmplitudeYScalePanelInfo)
            {
                // Rebinding the current page makes the amplitude softkeys pick up the parameters
                // for the newly focused window.
                CommonSoftPanel pnl = this.PanelBase.CurrentContext as CommonSoftPanel;
                RLRhoAmplitudeYScalePanelInfo currentSpInfo = pnl.CurrentSoftPanelInfo as RLRhoAmplitudeYScalePanelInfo;
                currentSpInfo.BindPanel(pnl, currentSpInfo.CurrentPage);

                // Matching by Name keeps the same softkey active: if the user was editing the
                // reference value, the new window's reference value becomes the active function,
                // and likewise for scale per division.
                if (currentSpInfo.RefValue.Name == pnl.CurrentActiveFunction.Name)
                {
                    currentSpInfo.ActiveFunction = currentSpInfo.RefValue;
                }
                if (currentSpInfo.ScalePerDiv.Name == pnl.CurrentActiveFunction.Name)
                {
                    currentSpInfo.ActiveFunction = currentSpInfo.ScalePerDiv;
                }
            }
        }
        /// <summary>
        /// Find what amplitude parameters the current softkey is controlling.
        /// </summary>
        /// <param name="refVal">The reference value</param>
        /// <param name="scaleDiv">The scale per division</param>
        /// <param name="refPos">The reference point for the display</param>
        /// <param name="autoScale">The auto scaling control param</param>
        public void GetAmplitudeParameters(out IDoubleParameter refVal, out IDoubleParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            // All four outputs start null, so a view or window without Y scaling (Polar, Channel
            // Metrics, metrics lists) returns nulls.
            refVal = null;
            scaleDiv = null;
            refPos = null;
            autoScale = null;

            IResultsView resultsView = this.CurrentView;
            IResultControl resultControl = this.CurrentView.CurrentWindow;

            // Each scalable window has its own set of four parameters, chosen by key suffix: Mag,
            // Phase, Evm or CDP. Example: quad view focused on the EVM window returns
            // YScaleRefEvm, YScaleRefPosEvm, YScaleDivEvm and YScaleAutoEvm.
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    if (resultControl is MagErrorResultControl)
                    {
                        refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
                        refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");

                        scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivMag");

                        autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");
                    }
                    else if (resultControl is PhaseErrorResultControl)
                    {
                        refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
                        refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");

                        scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");

                        autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");
                    }
                    else if (resultControl is EvmResultControl)
                    {
                        refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
                        refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");

                        scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");

                        autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");
                    }
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps:
                    // Both CDP bar graph types share the CDP parameters, so the Y scale settings
                    // carry over when the power bar switch changes.
                    if (resultControl is CodeDomainBarGraph || resultControl is CodeDomainBarGraphIqPhase)
                    {
                        refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefCDP");
                        refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCDP");

                        scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivCDP");

                        autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoCDP");
                    }
                    break;
            }
        }

        //helpID for amplitude softpanel.
        public void GetAmplitudeYScalePanelHelpID(out int refValID, out int autoScaleID, out int refPosID, out int scaleDivID)
        {
            // Ids default to 0, which is what callers receive for windows without a Y scale.
            refValID = 0;
            autoScaleID = 0;
            refPosID = 0;
            scaleDivID = 0;

            IResultsView resultsView = this.CurrentView;
            IResultControl resultControl = this.CurrentView.CurrentWindow;
            // Mirrors GetAmplitudeParameters. The quad view's magnitude, phase and EVM windows use
            // the unnumbered, 2 and 3 help id sets, and the CDP bar graphs use the 4 set. In the
            // CDP case refPosID keeps its 0 default.
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    if (resultControl is MagErrorResultControl)
                    {
                        refValID = Cdma1xEVDOHelpIds.AmplitudeYRefValue;
                        refPosID = Cdma1xEVDOHelpIds.AmplitudeYRefPos;
                        scaleDivID = Cdma1xEVDOHelpIds.AmplitudeYScaleDiv;
                        autoScaleID = Cdma1xEVDOHelpIds.AmplitudeYAutoScale;
                    }
                    else if (resultControl is PhaseErrorResultControl)
                    {
                        refValID = Cdma1xEVDOHelpIds.AmplitudeYRefValue2;
                        refPosID = Cdma1xEVDOHelpIds.AmplitudeYRefPos2;
                        scaleDivID = Cdma1xEVDOHelpIds.AmplitudeYScaleDiv2;
                        autoScaleID = Cdma1xEVDOHelpIds.AmplitudeYAutoScale2;
                    }
                    else if (resultControl is EvmResultControl)
                    {
                        refValID = Cdma1xEVDOHelpIds.AmplitudeYRefValue3;
                        refPosID = Cdma1xEVDOHelpIds.AmplitudeYRefPos3;
                        scaleDivID = Cdma1xEVDOHelpIds.AmplitudeYScaleDiv3;
                        autoScaleID = Cdma1xEVDOHelpIds.AmplitudeYAutoScale3;
                    }
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps:
                    if (resultControl is CodeDomainBarGraph || resultControl is CodeDomainBarGraphIqPhase)
                    {
                        refValID = Cdma1xEVDOHelpIds.AmplitudeYRefValue4;
                        scaleDivID = 28672;
                        autoScaleID = Cdma1xEVDOHelpIds.AmplitudeYAutoScale4;
                    }
                    break;
            }
        }
        #endregion amplitude y scale logic

        #region Drawing / Algorithm Support

        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            // The view switch is handed to ControlsHelper.SafeBeginInvoke for this control instead
            // of running inside the parameter's change event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() => 
            {                 
                SwitchView();                 
            }));
        }
        private void SwitchView()
        {
            // Each case creates its view on first use: it gives the view the measurement's data
            // dictionary, a name and fill docking, and registers graph views with the marker
            // handler. The view is then shown with ActiveView. The Channel Metrics view is not
            // registered with the marker handler.
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView:
                    if (m_PolarView == null)
                    {
                        this.m_PolarView = new RhoCdma1xevPolarView(ParentMeas.DataDictionary);
                        this.m_PolarView.ViewName = "Polar View";
                        this.m_PolarView.Dock = DockStyle.Fill;

                        m_markerHandler.InitializeGraph(m_PolarView);
                    }
                    this.ActiveView(m_PolarView);
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    if (null == m_QuadView)
                    {
                        this.m_QuadView = new RhoCdma1xevQuadView(ParentMeas.DataDictionary);
                        this.m_QuadView.ViewName = "Quad View";
                        this.m_QuadView.Dock = DockStyle.Fill;

                        m_markerHandler.InitializeGraph(m_QuadView);
                    }
                    this.ActiveView(m_QuadView);

                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelMetricsView:
                    if (null == m_ChannelMetricsView)
                    {
                        this.m_ChannelMetricsView = new ChannelMetricsView(ParentMeas.DataDictionary);
                        this.m_ChannelMetricsView.ViewName = "Channel Peak/Avg Metrics";
                        this.m_ChannelMetricsView.Dock = DockStyle.Fill;
                    }
                    this.ActiveView(m_ChannelMetricsView);

                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps:
                    // Example: View Display is CdpVersus64Ksps and the switch is Off, so the
                    // combined view is created if needed and shown; the separated view is left
                    // untouched if it already exists.
                    if (this.m_IQCombinedPowerBar.Value == OnOffValue.On)
                    {
                        if (null == m_CdpIqSeparatedView)
                        {
                            this.m_CdpIqSeparatedView = new CdpAndMetricsView(ParentMeas.DataDictionary);
                            this.m_CdpIqSeparatedView.ViewName = "CDP IQ Separated View";
                            this.m_CdpIqSeparatedView.Dock = DockStyle.Fill;

                            m_markerHandler.InitializeGraph(m_CdpIqSeparatedView);
                        }
                        this.ActiveView(m_CdpIqSeparatedView);
                    }
                    else
                    {
                        if (null == m_CdpIqCombinedView)
                        {
                            this.m_CdpIqCombinedView = new CdpAndMetricsIqCombinedView(ParentMeas.DataDictionary);
                            this.m_CdpIqCombinedView.ViewName = "CDP IQ Combined View";
                            this.m_CdpIqCombinedView.Dock = DockStyle.Fill;

                            m_markerHandler.InitializeGraph(m_CdpIqCombinedView);
                        }
                        this.ActiveView(m_CdpIqCombinedView);
                    }
                    break;
            }
            // Called after every switch so an open X scale or amplitude panel follows the new
            // view.
            ResetXYScaleMenu();
        }

        private void Interpolation_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // "X Delta" is looked up on every change, and its new value is passed to
                // XDeltaChanged subscribers.
                IDoubleParameter xDeltaPara = m_data.SafeGet<IDoubleParameter>("X Delta");
                if (this.m_Interpolation.Value == OnOffValue.Off)
                {
                    // Interpolation Off gives 0.25 chip between points and On gives 1, so toggling
                    // On then Off raises XDeltaChanged with 1 and then 0.25.
                    xDeltaPara.Value = 0.25;//machine send this to display every 0.25 chip
                }
                else
                {
                    xDeltaPara.Value = 1;//left displaybitmap to divide the xDeltaPara
                }
                if (XDeltaChanged != null)
                {
                    XDeltaChanged(this,new XDeltaChangedEventArgs(xDeltaPara.Value));
                }
            }));
        }

        private void Combined_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // A power bar change swaps the CDP view only while View Display is
                // CdpVersus64Ksps; in any other view, the new setting takes effect the next time
                // SwitchView reaches the CDP case.
                if (this.m_IQCombinedPowerBar.Value == OnOffValue.On)
                {
                    if ((Enum_RhoCdma1xev_Disp_ViewDisplay)this.m_ViewSwitch.Value == Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps)
                    {
                        // Creation matches SwitchView's CDP branch, so the view comes out the same
                        // whichever path builds it first.
                        if (null == m_CdpIqSeparatedView)
                        {
                            this.m_CdpIqSeparatedView = new CdpAndMetricsView(ParentMeas.DataDictionary);
                            this.m_CdpIqSeparatedView.ViewName = "CDP IQ Separated View";
                            this.m_CdpIqSeparatedView.Dock = DockStyle.Fill;

                            m_markerHandler.InitializeGraph(m_CdpIqSeparatedView);
                        }
                        this.ActiveView(m_CdpIqSeparatedView);
                    }
                }
                else
                {
                    if ((Enum_RhoCdma1xev_Disp_ViewDisplay)this.m_ViewSwitch.Value == Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps)
                    {
                        if (null == m_CdpIqCombinedView)
                        {
                            this.m_CdpIqCombinedView = new CdpAndMetricsIqCombinedView(ParentMeas.DataDictionary);
                            this.m_CdpIqCombinedView.ViewName = "CDP IQ Combined View";
                            this.m_CdpIqCombinedView.Dock = DockStyle.Fill;

                            m_markerHandler.InitializeGraph(m_CdpIqCombinedView);
                        }
                        this.ActiveView(m_CdpIqCombinedView);
                    }
                }
            }));
        }

        #region Pass/Fail Results
        private void UpdatePassFail(object sender, EventArgs e)
        {
            // The measurement bar update goes through SafeBeginInvoke for this control, like the
            // other change handlers.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                UpdatePassFailOnMeasBar();
            }));
        }
        void UpdatePassFailOnMeasBar()
        {
            // A true result shows "PASS" and false shows "FAIL" in the bar's CellAB.
            IBooleanParameter PFTest = m_data.SafeGet<IBooleanParameter>("EVDO RL EVM Pass/Fail Result");
            if (PFTest.Value)
            {
                m_measBar.CellAB = "PASS";
            }
            else
            {
                m_measBar.CellAB = "FAIL";
            }
        }
        #endregion Pass/Fail Results

        /// <summary>
        /// Draw the measurement results for the active view 
        /// </summary>
        protected override void DrawResults()
        {
            // The view is chosen before the lock; drawing happens while holding the measurement's
            // SyncRoot, so it does not run at the same time as other code locking that object.
            Enum_RhoCdma1xev_Disp_ViewDisplay viewDisplay = (Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value;
            lock (this.m_ParentMeas.SyncRoot)
            {
                switch (viewDisplay)
                {
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView:
                        // Only the view selected by View Display is drawn; a view that has not
                        // been created yet is skipped by its null check.
                        if (m_PolarView != null)
                            m_PolarView.DrawResults();
                        break;
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                        if (m_QuadView != null)
                            m_QuadView.DrawResults();
                        break;
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelMetricsView:
                        if (m_ChannelMetricsView != null)
                            m_ChannelMetricsView.DrawResults();
                        break;
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.CdpVersus64Ksps:
                        // For CDP, the power bar switch picks which view draws, using the same On
                        // to separated mapping as SwitchView.
                        if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                        {
                            if (m_CdpIqSeparatedView != null)
                                m_CdpIqSeparatedView.DrawResults();
                        }
                        else
                        {
                            if (m_CdpIqCombinedView != null)
                                m_CdpIqCombinedView.DrawResults();
                        }
                        break;
                }
            }
        }
        #endregion Drawing / Algorithm Support

        #region Resource Release

        /// <summary>
        /// Invoked when visible state changes
        /// Releases View resources when instrument is not displayoing the measurement
        /// </summary>
        /// <param name="e">event arg</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The base handler runs first; resources are released only on the change to hidden,
            // not when the container becomes visible again.
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Release resources
        /// 
        /// NOTE: This method should be executed in main thread.
        /// </summary>
        private void ReleaseResources()
        {
            // Each view that exists is told to release its resources but stays alive and assigned,
            // so it can be shown again without being recreated.
            if (null != m_PolarView)
            {
                m_PolarView.ReleaseResources();
            }

            if (null != m_QuadView)
            {
                m_QuadView.ReleaseResources();
            }

            if (null != m_CdpIqSeparatedView)
            {
                m_CdpIqSeparatedView.ReleaseResources();
            }

            if (null != m_CdpIqCombinedView)
            {
                m_CdpIqCombinedView.ReleaseResources();
            }
        }
        #endregion

        private delegate void VoidArgMethodDel();
    }
}
