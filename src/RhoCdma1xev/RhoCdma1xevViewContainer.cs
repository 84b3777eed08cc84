/*
 * Hosts the display side of the rho measurement (RhoCdma1xevMeasurement). It is a Windows Forms
 * container that builds eight result views over the measurement's data dictionary, shows one at a
 * time, and routes front-panel keys to soft panels or to a marker handler. The
 * "RhoCdma1xev_Disp_View Display" enum parameter picks the active view. For the CDP setting, the
 * "I/Q Combined Power Bar" on/off parameter then picks the separated view (On) or the combined
 * view (Off). Drawing, zooming, next-window and the scale menus all follow that same choice.
 * Parameter change events are hooked in the constructor, and each handler queues its work through
 * SafeBeginInvoke. The constructor's call order matters: parameters and the measurement bar must
 * exist before the first view switch and the first pass/fail update.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using Agilent.TM.Presentation;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application.HelpData;
using KeyState = Agilent.SA.Types.KeyState;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class RhoCdma1xevViewContainer : MeasurementViewContainer
    {
        #region Local Variables & Properties

        /// <summary>Framework measurement object, in which this view lives</summary>
        private RhoCdma1xevMeasurement m_ParentMeas;

        /// <summary>
        /// Created in the constructor only after the views exist, because it is handed this
        /// container. The marker, next-marker, peak-search and marker-function keys all delegate to
        /// it, and Dispose releases it and clears the field.
        /// </summary>
        private MarkerHandler m_markerHandler;

        private IDataDictionary m_data;              //local data dictionary object for the parent measurement

        private CommonMeasBar m_measBar;                 // Measurement Bar

        /// <summary>
        /// Built from the measurement's data dictionary and installed as the base class
        /// TerminationProvider before InitializeComponent runs.
        /// </summary>
        protected SOAppsTerminationProvider m_soAppsTerminationProvider;

        /// <summary>
        /// Fetched under the dictionary key "m_isPausing". ProcessSweepKey hands that same key by
        /// name to the sweep panel.
        /// </summary>
        private IBooleanParameter m_isPausing;          //m_isPausing

        //param of View Display
        private IEnumParameter m_ViewSwitch;

        //param of I/Q Combined Power Bar
        private IOnOffParameter m_IQCombinedPowerBar;

        //param of Interpolation
        private IOnOffParameter m_Interpolation;

        //param of Center Frequency
        private IFrequencyParameter m_centerFrequency;

        //References to Views
        private RhoCdma1xevPolarView m_PolarView;
        /// <summary>
        /// These views, with the polar view above, are each created once in CreateViews and added
        /// to the container for its lifetime. Only the one passed to ActiveView is shown at a time.
        /// </summary>
        private ResultMetrics1SlotView m_Metrics1SlotView;
        private ChannelMetricsView    m_ChannelMetricsView;
        private RhoCdma1xevQuadView m_QuadView;
        private CdpAndMetricsView m_CdpIqSeparatedView;
        private CdpAndMetricsIqCombinedView m_CdpIqCombinedView;
        private SummaryMetricsView m_SummaryView;
        private IQMeasuredView m_IQMeasuredView;

        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Typed reference to the measurement passed to the constructor; it stays null when the
        /// default constructor is used.
        /// </summary>
        public RhoCdma1xevMeasurement ParentMeas
        {
            get
            {
                return m_ParentMeas;
            }
        }

        public RhoCdma1xevPolarView PolarView
        {
            get
            {
                return m_PolarView;
            }
        }

        public ResultMetrics1SlotView OneSlotMetricsView
        {
            get
            {
                return m_Metrics1SlotView;
            }
        }

        public ChannelMetricsView ChannelMetricsView
        {
            get
            {
                return m_ChannelMetricsView;
            }
        }

        public RhoCdma1xevQuadView QuadView
        {
            get
            {
                return m_QuadView;
            }
        }

        public CdpAndMetricsView CdpIqSeparatedView
        {
            get
            {
                return m_CdpIqSeparatedView;
            }
        }

        public CdpAndMetricsIqCombinedView CdpIqCombinedView
        {
            get
            {
                return m_CdpIqCombinedView;
            }
        }

        /// <summary>
        /// Returns the metrics list of whichever CDP view the combined-power-bar parameter selects:
        /// Off gives the combined view's list and On gives the separated view's list. This is the
        /// same mapping SwitchView uses for the CDP setting.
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

        public SummaryMetricsView SummaryMetricsView
        {
            get
            {
                return m_SummaryView;
            }
        }

        public IQMeasuredView IQMeasuredView
        {
            get
            {
                return m_IQMeasuredView;
            }
        }

        /// <summary>
        /// Raised from Interpolation_ValueChanged after "X Delta" has been written, carrying the
        /// new value in an XDeltaChangedEventArgs. It fires on every interpolation change, even if
        /// the written value equals the old one.
        /// </summary>
        public event EventHandler XDeltaChanged;

        #endregion

        #region Constructors & Destructors

        /// <summary>Default constructor</summary>
        public RhoCdma1xevViewContainer()
        {
            // Leaves the measurement, parameters and views unset. Dispose and DisposeViews check
            // each field for null, so such an instance can still be disposed.
            InitializeComponent();
        }

        /// <summary>Creates the view container for the given measurement.</summary>
        public RhoCdma1xevViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            //init parent measurement
            m_ParentMeas = (RhoCdma1xevMeasurement)theMeas;
            //init local data dictionary
            m_data = this.m_ParentMeas.DataDictionary;

            // Needs m_data, so the data dictionary must be fetched first, as it is just above.
            m_soAppsTerminationProvider = new SOAppsTerminationProvider(m_data);
            TerminationProvider = m_soAppsTerminationProvider;
            InitializeComponent();
            // Fetches the view, interpolation and combined-power-bar parameters and hooks their
            // change events. SwitchView, DrawResults and the key handlers read these fields, so
            // this must run before any of them.
            InitializeDataObjects();
            // Creates the measurement bar. It must exist before InitializeDisplayContext writes
            // the pass/fail cell, or m_measBar would still be null there.
            InitializeMBandAF();
            // Registers the frequency panel as the default soft panel.
            CreateSoftPanels();
            SetupHelpId();

            //creation of Views
            CreateViews();
               
            // Fills the pass/fail cell once at start-up, because UpdatePassFail only runs when the
            // flag later changes.
            InitializeDisplayContext();

            m_markerHandler = new MarkerHandler(m_data, this, m_ParentMeas);

            // Activates the view that matches the stored View Display value, replacing the polar
            // view CreateViews made active, and refreshes any open scale menu.
            SwitchView();
        }

        /// <summary>
        /// On explicit disposal, releases the component container, then the marker handler, then
        /// the views, clearing each field after release. The base class is disposed last on both
        /// the explicit and the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_markerHandler != null)
                {
                    m_markerHandler.Dispose();
                    m_markerHandler = null;
                }

                DisposeViews();
                DisposePanels();
            }         
            
            base.Dispose(disposing);
        }

        private void DisposePanels()
        {                  
        }
        /// <summary>
        /// Disposes each view and clears its field only when it is set, so this works after the
        /// default constructor and after an earlier call.
        /// </summary>
        private void DisposeViews()
        {
            if (m_PolarView != null)
            {
                m_PolarView.Dispose();
                m_PolarView = null;
            }

            if (m_Metrics1SlotView != null)
            {
                m_Metrics1SlotView.Dispose();
                m_Metrics1SlotView = null;
            }

            if (m_ChannelMetricsView != null)
            {
                m_ChannelMetricsView.Dispose();
                m_ChannelMetricsView = null;
            }
            
            if (m_QuadView != null)
            {
                m_QuadView.Dispose();
                m_QuadView = null;
            }

            if (m_CdpIqSeparatedView != null)
            {
                m_CdpIqSeparatedView.Dispose();
                m_CdpIqSeparatedView = null;
            }

            if (m_CdpIqCombinedView != null)
            {
                m_CdpIqCombinedView.Dispose();
                m_CdpIqCombinedView = null;
            }

            if (m_SummaryView != null)
            {
                m_SummaryView.Dispose();
                m_SummaryView = null;
            }

            if (m_IQMeasuredView != null)
            {
                m_IQMeasuredView.Dispose();
                m_IQMeasuredView = null;
            }
        }

        /// <summary>There is no need to call this method, it is used internally by Visual Studio(tm) .NET.</summary>
        private void InitializeComponent()
        {
            // RhoCdma1xevViewContainer
            this.Name = "RhoCdma1xevViewContainer";
        }

        #endregion

        #region Protected/Private Methods

        /// <summary>Initializes the data objects used within this class</summary>
        private void InitializeDataObjects()
        {
            // These fields are read by the switch, zoom, draw and scale code, so they must be
            // filled before any of that code runs.
            m_ViewSwitch = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");

            m_Interpolation = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");

            m_IQCombinedPowerBar = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");

            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");

            m_data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");

            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");

            // Subscriptions go through EventConnectionManager, the same manager that the
            // measurement bar's value events are registered with in InitializeMBandAF.
            EventConnectionManager.Add(m_ViewSwitch, ViewSwitch_ValueChanged);
            EventConnectionManager.Add(m_Interpolation, Interpolation_ValueChanged);
            EventConnectionManager.Add(m_IQCombinedPowerBar, Combined_ValueChanged);

            // The EVM pass/fail flag is not kept in a field. Its change only triggers a refresh of
            // the meas bar cell, which fetches the flag again.
            IBooleanParameter pfEvm = m_data.SafeGet<IBooleanParameter>("EVDO EVM Pass/Fail Result");
            EventConnectionManager.Add(pfEvm, UpdatePassFail);
        }

        private void InitializeDisplayContext()
        {
            UpdatePassFailOnMeasBar();
        }

        /// <summary>Create and initialize all SoftPanels</summary>
        private void CreateSoftPanels()
        {
            // The frequency key reopens this same panel info with the same arguments.
            this.DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), this.Measurement, true, false);

        }

        private void SetupHelpId()
        {
        }


        private void CreateViews()
        {
            // Each view is given the measurement's data dictionary and a ViewName, and is docked
            // to fill the container.
            m_PolarView = new RhoCdma1xevPolarView(ParentMeas.DataDictionary);
            m_PolarView.ViewName = "Polar View";
            m_PolarView.Dock = DockStyle.Fill;
            m_Metrics1SlotView = new ResultMetrics1SlotView(ParentMeas.DataDictionary);
            m_Metrics1SlotView.ViewName = "Result Metrics(One-Slot)";
            m_Metrics1SlotView.Dock = DockStyle.Fill;
            m_ChannelMetricsView = new ChannelMetricsView(ParentMeas.DataDictionary);
            m_ChannelMetricsView.ViewName = "Channel Peak/Avg Metrics";
            m_ChannelMetricsView.Dock = DockStyle.Fill;
            m_QuadView = new RhoCdma1xevQuadView(DataDictionary);
            m_QuadView.ViewName = "Quad View";
            m_QuadView.Dock = DockStyle.Fill;

            m_CdpIqSeparatedView = new CdpAndMetricsView(ParentMeas.DataDictionary);
            m_CdpIqSeparatedView.ViewName = "CDP IQ Separated View";
            m_CdpIqSeparatedView.Dock = DockStyle.Fill;
            m_CdpIqCombinedView = new CdpAndMetricsIqCombinedView(ParentMeas.DataDictionary);
            m_CdpIqCombinedView.ViewName = "CDP IQ Combined View";
            m_CdpIqCombinedView.Dock = DockStyle.Fill;
            m_SummaryView = new SummaryMetricsView(ParentMeas.DataDictionary);
            m_SummaryView.ViewName = "Summary View";
            m_SummaryView.Dock = DockStyle.Fill;
            m_IQMeasuredView = new IQMeasuredView(ParentMeas.DataDictionary);
            m_IQMeasuredView.ViewName = "I/Q Measured View";
            m_IQMeasuredView.Dock = DockStyle.Fill;
 
            // Registers the views in this order, with the combined CDP view last. All of them stay
            // registered, and switching only changes which one is active.
            this.AddView(m_PolarView);
            this.AddView(m_Metrics1SlotView);
            this.AddView(m_ChannelMetricsView);
            this.AddView(m_QuadView);
            this.AddView(m_CdpIqSeparatedView);
            this.AddView(m_SummaryView);
            this.AddView(m_IQMeasuredView);
            this.AddView(m_CdpIqCombinedView);

            // Polar is only a starting choice; the constructor's later SwitchView call activates
            // the view the parameter asks for.
            this.ActiveView(m_PolarView);
        }
     
        protected override void ProcessMarkerKey()
        {
            // Marker handling is left wholly to the marker handler, as are the next-marker,
            // peak-search and marker-function keys below.
            m_markerHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            m_markerHandler.MarkerToKey();
        }

        protected override void ProcessPeakSearchKey()
        {
            m_markerHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessFrequencyKey()
        {
            // Same panel info and arguments as DefaultPanel, so the frequency key returns to the
            // start-up panel.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), this.Measurement, true, false));
        }

        protected override void ProcessMeasSetupKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas_MeasSetup_PanelInfo), this.Measurement));
        }

        protected override void ProcessZoomKey()
        {
            // Reads the View Display parameter afresh and zooms the current window of the view it
            // selects. For CDP, the combined-power-bar value picks the view just as SwitchView
            // does. The summary metrics setting has no case, so the zoom key does nothing there.
            IEnumParameter ViewSwitch = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    m_QuadView.ZoomWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView:
                    m_PolarView.ZoomWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.ResultMetrics:
                    m_Metrics1SlotView.ZoomWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelMetrics:
                    m_ChannelMetricsView.ZoomWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp:
                    if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                    {
                        m_CdpIqSeparatedView.ZoomWindow();
                    }
                    else
                    {
                        m_CdpIqCombinedView.ZoomWindow();
                    }
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.MeasIq:
                    m_IQMeasuredView.ZoomWindow();
                    break;
            }
        }

        protected override void ProcessNextWindowKey()
        {
            // Moves to the next window only in the quad, polar, CDP and measured I/Q views. The
            // one-slot metrics, channel metrics and summary settings fall through unchanged.
            IEnumParameter ViewSwitch = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    m_QuadView.NextWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView:
                    m_PolarView.NextWindow();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp:
                    if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                    {
                        m_CdpIqSeparatedView.NextWindow();
                    }
                    else
                    {
                        m_CdpIqCombinedView.NextWindow();
                    }
                    // Runs after the window change, so an open CDP settings panel switches to the
                    // one that matches the newly current window.
                    SwitchCdpViewSettingContext();
                    break;
                case Enum_RhoCdma1xev_Disp_ViewDisplay.MeasIq:
                    m_IQMeasuredView.NextWindow();
                    break;
            }

            // Runs in every case, so an open X or Y scale panel follows the new window, for
            // example from magnitude error to phase error in the quad view.
            ResetXYScaleMenu();
        }

        protected override void ProcessSpanKey()
        {
            // The X scale panel depends on both the current view and its current window, so the
            // choice is made in SetContextXScaling.
            SetContextXScaling();
        }

        protected override void ProcessAmplitudeKey()
        {
            // Passes this container, not the measurement, as the panel's context object. The
            // container is what exposes GetAmplitudeParameters and GetAmplitudeYScalePanelHelpID.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoAmplitudeYScalePanelInfo), this));
        }

        protected override void ProcessTraceKey()
        {
            // The trace, bandwidth and source keys open blank panels that carry only a title and a
            // help ID.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.TraceDetector, (int)HelpIds.SP_TraceOptions));
        }

        protected override void ProcessViewDisplayKey()
        {
            // The view display panel gets both this container and the measurement.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_PanelInfo), this, Measurement));
        }

        protected override void ProcessTriggerKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true, true, true));
        }

        protected override void ProcessSweepKey()
        {
            // The sweep panel receives the pause flag by its dictionary key, the same key
            // m_isPausing was fetched with.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), _dataDictionary,
                "m_isPausing", (int)HelpIds.SP_Sweep, (int)HelpIds.SP_Mode));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            m_markerHandler.MarkerFunctionKey();
        }

        protected override void ProcessBWKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.BandWidth, (int)HelpIds.SP_Bandwidth));
        }

        protected override void ProcessSourceKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Source", (int)HelpIds.SP_Source));
        }

        protected override void ProcessInputOutputKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.Control, null, KeyState.Shift));
        }

        /// <summary>
        /// Creates the measurement bar, adds it as a child control and sets it as the container's
        /// MeasurementBar before UpdateAssociations runs. It then hooks the bar's value events and
        /// makes center frequency the active function.
        /// </summary>
        private void InitializeMBandAF()
        {
            // MeasBar - create and initialize
            m_measBar = new Cdma1xEVDOMeasBar(this.m_ParentMeas, true, true, true);
            this.Controls.Add(m_measBar);
            //Enable the MeasBar.
            this.MeasurementBar = m_measBar;

            //The following will insure we are communicating with
            //the rest of the application
            UpdateAssociations();

            // Event ValueChanged for Measurement Bar buttons - Data Display
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);

            // Center frequency is looked up again by key here, so the active function is the
            // dictionary's parameter object.
            ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }
        /// <summary>
        /// Only the quad, measured I/Q and CDP settings have X scale panels, chosen by their
        /// current window. Every other setting gets the blank panel titled
        /// SoftpanelResources.XScale, which ResetXYScaleMenu later recognises by that title.
        /// </summary>
        private void SetContextXScaling()
        {
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    {
                        SwitchErrorViewXScaleContext();
                        break;
                    }
                case Enum_RhoCdma1xev_Disp_ViewDisplay.MeasIq:
                    {
                        SwitchMeasuredQuadViewXScaleContext();
                        break;
                    }
                case Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp:
                    {
                        SwitchCodeDomainViewXScaleContext();
                        break;
                    }
                default:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.XScale, (int)HelpIds.SP_XScale));
                    break;
            }

        }

        /// <summary>
        /// Picks the magnitude, phase or EVM X scale panel from the quad view's current window. For
        /// example, with the phase error window current, XScalePhasePanelInfo opens; any other
        /// window gets the blank X Scale panel.
        /// </summary>
        private void SwitchErrorViewXScaleContext()
        {
            if (m_QuadView.CurrentWindow is MagErrorResultControl)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleMagPanelInfo)));
            }
            else if (m_QuadView.CurrentWindow is PhaseErrorResultControl)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePhasePanelInfo)));
            }
            else if (m_QuadView.CurrentWindow is EvmResultControl)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleEvmPanelInfo)));
            }
            else
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.XScale, (int)HelpIds.SP_XScale));
            }
        }

        /// <summary>
        /// Chip power and I/Q waveform windows each have their own X scale panel; any other window
        /// in the measured I/Q view gets the blank one.
        /// </summary>
        private void SwitchMeasuredQuadViewXScaleContext()
        {
            if (m_IQMeasuredView.CurrentWindow is ChipPowerControl)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleChipPowerPanelInfo)));
            }
            else if (m_IQMeasuredView.CurrentWindow is IQWaveformResultControl)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleIqwfPanelInfo)));
            }
            else
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.XScale, (int)HelpIds.SP_XScale));
            }
        }

        /// <summary>
        /// Looks at the separated view when the combined-power-bar parameter is On and at the
        /// combined view when it is Off. In either view the bar graph window gets
        /// XScaleCdpPanelInfo, and anything else gets the blank panel.
        /// </summary>
        private void SwitchCodeDomainViewXScaleContext()
        {
            if ( this.m_IQCombinedPowerBar.Value == OnOffValue.On )
            {
                if (m_CdpIqSeparatedView.CurrentWindow is CodeDomainBarGraphIqPhase)
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleCdpPanelInfo)));
                }
                else
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.XScale, (int)HelpIds.SP_XScale));
                }
            }
            else
            {
                if (this.CdpIqCombinedView.CurrentWindow is CodeDomainBarGraph)
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleCdpPanelInfo)));
                }
                else
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.XScale, (int)HelpIds.SP_XScale));
                }
            }
        }

        /// <summary>
        /// Acts only when one of the two CDP settings panels is already open, so a next-window
        /// press elsewhere leaves the panel alone. A bar graph window gets the view-setting panel
        /// and the metrics list gets the view-settings panel. Any other window keeps the current
        /// panel.
        /// </summary>
        private void SwitchCdpViewSettingContext()
        {
            if (this.PanelBase.GetCurrentInformation() is RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo ||
                this.PanelBase.GetCurrentInformation() is RhoCdma1xev_Meas___ViewSettings_PanelInfo)
            {
                if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                {
                    if (m_CdpIqSeparatedView.CurrentWindow is CodeDomainBarGraphIqPhase)
                    {
                        this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo), m_ParentMeas, this));
                    }
                    else if (m_CdpIqSeparatedView.CurrentWindow is CdpResultMetricsControl)
                    {
                        this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), m_ParentMeas, this));
                    }
                }
                else
                {
                    if (CdpIqCombinedView.CurrentWindow is CodeDomainBarGraph)
                    {
                        this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_PanelInfo), m_ParentMeas, this));
                    }
                    else if (CdpIqCombinedView.CurrentWindow is CdpResultMetricsControl)
                    {
                        this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RhoCdma1xev_Meas___ViewSettings_PanelInfo), m_ParentMeas, this));
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes an open scale menu after the view or window changes, using two independent
        /// checks. An X scale panel, recognised by its info type or by the blank panel's XScale
        /// title, is chosen again through SetContextXScaling. An amplitude Y scale panel is rebound
        /// in place on its current page, and then its active function is restored.
        /// </summary>
        private void ResetXYScaleMenu()
        {
            if (this.PanelBase.CurrentContext is Agilent.SA.AppCommon.CommonSoftPanel)
            {
                if (this.PanelBase.CurrentContextInfo is Rho1xevXScalePanelInfo ||
                    this.PanelBase.CurrentContextInfo.Title == SoftpanelResources.XScale)
                {
                    SetContextXScaling();
                }
            }
            if (this.PanelBase.CurrentContext is Agilent.SA.AppCommon.CommonSoftPanel &&
                this.PanelBase.CurrentContextInfo is RhoAmplitudeYScalePanelInfo)
            {
                Agilent.SA.AppCommon.CommonSoftPanel currentSP = this.PanelBase.CurrentContext as Agilent.SA.AppCommon.CommonSoftPanel;
                RhoAmplitudeYScalePanelInfo currentSPInfo = currentSP.CurrentSoftPanelInfo as RhoAmplitudeYScalePanelInfo;

                currentSPInfo.BindPanel(currentSP, currentSPInfo.CurrentPage);

                // The active function is matched by name: if it was the reference value or the
                // scale per division, the panel's corresponding parameter is made active again, so
                // the user keeps editing the same kind of setting.
                if (currentSPInfo.RefValue.Name == currentSP.CurrentActiveFunction.Name)
                    currentSPInfo.ActiveFunction = currentSPInfo.RefValue;
                if (currentSPInfo.ScalePerDiv.Name == currentSP.CurrentActiveFunction.Name)
                    currentSPInfo.ActiveFunction = currentSPInfo.ScalePerDiv;
            }
        }

        /// <summary>
        /// Returns the four Y scale parameters for the current view setting and window; every
        /// output starts as null and stays null when nothing matches. For example, the EVM window
        /// in the quad view yields YScaleRefEvm, YScaleRefPosEvm, YScaleDivEvm and YScaleAutoEvm.
        /// Both CDP bar graph types share the CDP set. The polar, metrics and summary settings give
        /// four nulls.
        /// </summary>
        public void GetAmplitudeParameters(out IDoubleParameter refVal, out IDoubleParameter scaleDiv, 
            out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = null;
            scaleDiv = null;
            refPos = null;
            autoScale = null;

            IResultsView currentView = this.CurrentView;
            // The window comes from the container's current view while the case comes from the
            // View Display parameter. SwitchView sets the active view from that same parameter,
            // which keeps the two in step.
            IResultControl currentWindow = this.CurrentView.CurrentWindow;
            
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    {
                        if (currentWindow is MagErrorResultControl)
                        {
                            refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
                            refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
                            scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivMag");
                            autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");
                        }
                        else if (currentWindow is PhaseErrorResultControl)
                        {
                            refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
                            refPos= m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
                            scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
                            autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");
                        }
                        else if (currentWindow is EvmResultControl)
                        {
                            refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
                            refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
                            scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");
                            autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");
                        }
                        break;
                    }

                case Enum_RhoCdma1xev_Disp_ViewDisplay.MeasIq:
                    {
                        if (currentWindow is IQWaveformResultControl)
                        {
                            refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefIQWF");
                            refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosIQWF");
                            scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivIQWF");
                            autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoIQWF");
                        }
                        else if (currentWindow is ChipPowerControl)
                        {
                            refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefChipPower");
                            refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosChipPower");
                            scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivChipPower");
                            autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoChipPower");
                        }
                        break;
                    }

                case Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp:
                    {
                        if (currentWindow is CodeDomainBarGraph || currentWindow is CodeDomainBarGraphIqPhase)
                        {
                            refVal = m_data.SafeGet<IDoubleParameter>("YScaleRefCDP");
                            refPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosCDP");
                            scaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivCDP");
                            autoScale = m_data.SafeGet<IBooleanParameter>("YScaleAutoCDP");
                        }

                        break;
                    }

             }
        }

        /// <summary>
        /// Mirrors GetAmplitudeParameters case by case but returns help IDs, each defaulting to 0
        /// when the view or window has no matching Y scale entry.
        /// </summary>
        public void GetAmplitudeYScalePanelHelpID(out int refValID, out int autoScaleID, out int refPosID, 
            out int scaleDivID)
        {
            refValID = 0; autoScaleID = 0; refPosID = 0; scaleDivID = 0;

            IResultsView currentView = this.CurrentView;
            IResultControl currentWindow = this.CurrentView.CurrentWindow;

            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    {
                        if (currentWindow is MagErrorResultControl)
                        {
                            refValID = (int)HelpIds.SP_YREF_mag;
                            refPosID = (int)HelpIds.SP_YREFPos_mag;
                            scaleDivID = (int)HelpIds.SP_YDIV_mag;
                            autoScaleID = (int)HelpIds.SP_YAuto_mag;
                        }
                        else if (currentWindow is PhaseErrorResultControl)
                        {
                            refValID = (int)HelpIds.SP_YREF_phase;
                            refPosID = (int)HelpIds.SP_YREFPos_phase;
                            scaleDivID = (int)HelpIds.SP_YDIV_phase;
                            autoScaleID = (int)HelpIds.SP_YAuto_phase;
                        }
                        else if (currentWindow is EvmResultControl)
                        {
                            refValID = (int)HelpIds.SP_YREF_evm;
                            refPosID = (int)HelpIds.SP_YREFPos_evm;
                            scaleDivID = (int)HelpIds.SP_YDIV_evm;
                            autoScaleID = (int)HelpIds.SP_YAuto_evm;
                        }
                        break;
                    }
                    
                case Enum_RhoCdma1xev_Disp_ViewDisplay.MeasIq:
                    {
                        if (currentWindow is IQWaveformResultControl)
                        {
                            refValID = (int)HelpIds.SP_YREF_iqwf;
                            refPosID = (int)HelpIds.SP_YREFPos_iqwf;
                            scaleDivID = (int)HelpIds.SP_YDIV_iqwf;
                            autoScaleID = (int)HelpIds.SP_YAuto_iqwf;
                        }
                        else if (currentWindow is ChipPowerControl)
                        {
                            refValID = (int)HelpIds.SP_YREF_chipPower;
                            refPosID = (int)HelpIds.SP_YREFPos_chipPower;
                            scaleDivID = (int)HelpIds.SP_YDIV_chipPower;
                            autoScaleID = (int)HelpIds.SP_YAuto_chipPower;
                        }
                        break;
                    }

                case Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp:
                    {
                        if (currentWindow is CodeDomainBarGraph || currentWindow is CodeDomainBarGraphIqPhase)
                        {
                            refValID = (int)HelpIds.SP_YREF_cdp;
                            scaleDivID = (int)HelpIds.SP_YDIV_cdp;
                            autoScaleID = (int)HelpIds.SP_YAuto_cdp;
                        }

                        break;
                    }

            }
        }


        #endregion

        #region Overriden Events

        #region Property Changed Events

        /// <summary>
        /// Hands the view switch to SafeBeginInvoke instead of running it inside the parameter's
        /// change notification.
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                SwitchView();
            });
        }

        /// <summary>
        /// Activates the view that matches the View Display parameter. CDP resolves through the
        /// combined-power-bar parameter: On gives the separated view and Off the combined one. A
        /// value with no case leaves the active view unchanged. ResetXYScaleMenu runs afterwards
        /// either way.
        /// </summary>
        private void SwitchView()
        {
            switch ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value)
            {
                case Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView:
                    {
                        this.ActiveView(m_PolarView);
                        break;
                    }
                case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                    {
                        this.ActiveView(m_QuadView);
                        break;
                    }
                case Enum_RhoCdma1xev_Disp_ViewDisplay.ResultMetrics:
                    {
                        this.ActiveView(m_Metrics1SlotView);
                        break;
                    }
                case Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelMetrics:
                    {
                        this.ActiveView(m_ChannelMetricsView);
                        break;
                    }
                case Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp:
                    {
                        if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                        {
                            this.ActiveView(m_CdpIqSeparatedView);
                        }
                        else
                        {
                            this.ActiveView(m_CdpIqCombinedView);
                        }
                        break;
                    }
                case Enum_RhoCdma1xev_Disp_ViewDisplay.SummaryMetrics:
                    {
                        this.ActiveView(m_SummaryView);
                        break;
                    }
                case Enum_RhoCdma1xev_Disp_ViewDisplay.MeasIq:
                    {
                        this.ActiveView(m_IQMeasuredView);
                        break;
                    }
            }

            ResetXYScaleMenu();
        }

        /// <summary>
        /// Maps interpolation onto the "X Delta" parameter: Off writes 0.25 and On writes 1. For
        /// example, turning interpolation Off sets X Delta to 0.25 and raises XDeltaChanged
        /// carrying 0.25. Listeners are notified only after the write, and only if any are
        /// attached.
        /// </summary>
        private void Interpolation_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                IDoubleParameter xDelta = m_data.SafeGet<IDoubleParameter>("X Delta");
                if (m_Interpolation.Value == OnOffValue.Off)
                {
                    xDelta.Value = 0.25;
                }
                else
                {
                    xDelta.Value = 1;
                }

                if (XDeltaChanged != null)
                {
                    XDeltaChanged(this, new XDeltaChangedEventArgs(xDelta.Value));
                }
            });
        }

        /// <summary>
        /// Swaps CDP views only while the CDP setting is current. In other settings the new value
        /// takes effect the next time SwitchView or DrawResults picks a CDP view.
        /// </summary>
        private void Combined_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                {
                    if ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value == Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp)
                    {
                        this.ActiveView(m_CdpIqSeparatedView);
                    }
                }
                else
                {
                    if ((Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value == Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp)
                    {
                        this.ActiveView(m_CdpIqCombinedView);
                    }
                }
            });
        }

        /// <summary>
        /// Queues the meas bar refresh through SafeBeginInvoke, as the other parameter handlers do.
        /// </summary>
        private void UpdatePassFail(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdatePassFailOnMeasBar();
            });
        }

        /// <summary>
        /// Reads the flag again from the dictionary and writes PASS when it is true and FAIL
        /// otherwise, so the cell holds one of those two strings after every call.
        /// </summary>
        private void UpdatePassFailOnMeasBar()
        {
            IBooleanParameter m_pfEvm = m_data.SafeGet<IBooleanParameter>("EVDO EVM Pass/Fail Result");
            if (m_pfEvm.Value == true)
                m_measBar.CellAB = "PASS";
            else
                m_measBar.CellAB = "FAIL";
        }

        #endregion

        /// <summary>
        /// Draw Results to the template
        /// </summary>
        protected override void DrawResults()
        {

            // The setting is read once before locking, so the whole draw uses a single choice even
            // if the parameter changes meanwhile.
            Enum_RhoCdma1xev_Disp_ViewDisplay currentViewSetting = (Enum_RhoCdma1xev_Disp_ViewDisplay)m_ViewSwitch.Value;
            // Holding the measurement's SyncRoot keeps this drawing from running at the same time
            // as other code that locks the same object. Only the view matching the setting is
            // drawn.
            lock (m_ParentMeas.SyncRoot)
            {
                switch (currentViewSetting)
                {
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView:
                        m_PolarView.DrawResults();
                        break;
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.QuadView:
                        m_QuadView.DrawResults();
                        break;
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.ResultMetrics:
                        m_Metrics1SlotView.DrawResults();
                        break;
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.ChannelMetrics:
                        m_ChannelMetricsView.DrawResults();
                        break;
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.Cdp:
                        // Same CDP mapping as SwitchView: On draws the separated view and Off
                        // draws the combined view.
                        if (m_IQCombinedPowerBar.Value == OnOffValue.On)
                        {
                            m_CdpIqSeparatedView.DrawResults();
                        }
                        else
                        {
                            m_CdpIqCombinedView.DrawResults();
                        }
                        break;
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.SummaryMetrics:
                        m_SummaryView.DrawResults();
                        break;
                    case Enum_RhoCdma1xev_Disp_ViewDisplay.MeasIq:
                        m_IQMeasuredView.DrawResults();
                        break;
                }
            }
        }

        /// <summary>
        /// Releases the views' resources when the container is hidden.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Resources are released only when the container is hidden. Showing it again relies on
            // each view rebuilding what it needs.
            if (!this.Visible)
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Release resources of every view.
        /// </summary>
        private void ReleaseResources()
        {
            // Asks only the polar, quad, both CDP and measured I/Q views to release resources; the
            // one-slot metrics, channel metrics and summary views are not called.
            m_PolarView.ReleaseResources();
            m_QuadView.ReleaseResources();
            m_CdpIqSeparatedView.ReleaseResources();
            m_CdpIqCombinedView.ReleaseResources();
            m_IQMeasuredView.ReleaseResources();
        }
        #endregion

        private delegate void VoidArgMethodDel();
    }
}
