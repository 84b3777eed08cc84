/*
 * Hosts the result displays of the WCDMA code domain measurement and routes front-panel keys to
 * the soft panels for it. A view-switch parameter and a radio-device parameter together pick one
 * of ten views. AddDisplays creates that view's graphs and tables on first use, and ActivateView
 * stores and shows a named layout for them. ActivateView then rewires which controls receive the
 * trace-update and refresh events, and SetSize hands out the client area. DrawResults, under the
 * measurement's SyncRoot, raises those events only when the measurement or this container has
 * flagged new data. Parameter value-changed handlers queue their work through
 * ControlsHelper.SafeBeginInvoke instead of running it inline.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.CodeDomainWcdma;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using global::TallalorMmApTypes;
using Agilent.SA.Graph;
using Trace = System.Diagnostics.Trace;
using Agilent.SA.Measurements;
using Agilent.Vsa.DataLib.Interop;
using WcdmaNameStrings = Agilent.SA.Measurements.CodeDomainWcdma.NameStrings;



namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    using Trace = System.Diagnostics.Trace;
    /// <summary>
    /// Summary description for CdpWcdmaViewContainer.
    /// </summary>
	[DesignerCategory("")]
    public class CdpWcdmaViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Layout names. ActivateView passes these to FindLayout, AddLayout and ActiveLayout.
        /// GetAmplitudeParameters and SetContextXScaling compare CurrentView.ViewName against the
        /// same constants to tell which view is showing, so the string value is what each layout is
        /// stored and found under. Downlink and uplink variants of a view get separate names
        /// because each is built from different controls.
        /// </summary>
        [DesignerCategory("")]
        public class NameStrings
        {
            public const string CdpAndMetricsViewDownlink = "CdpAndMetricsViewDownlink";
            public const string CdpAndMetricsViewUplink = "CdpAndMetricsViewUplink";
            public const string CdpAndCdeViewDownlink = "CdpAndCdeViewDownlink";
            public const string CdpAndCdeViewUplink = "CdpAndCdeViewUplink";
            public const string IqErrorView = "IqErrorView";
            public const string IqSymbolPolorViewDownlink = "IqSybmolPolorViewDownlink";
            public const string IqSymbolPolorViewUplink = "IqSymbolPolorViewUplink";
            public const string DemodBitsViewDownlink = "DemodBitsViewDownlink";
            public const string DemodBitsViewUplink = "DemodBitsViewUplink";
            public const string DemodBitsLongCaptureView = "DemodBitsLongCaptureView";
        }

        public const int NUM_OF_VIEWS = 6;

        public const int BASE_CODE_LENGTH_DOWNLINK = 512;
        public const int BASE_CODE_LENGTH_UPLINK = 256;
        public const int DEFAULT_CODE_RANGE = 64;

        /// <summary>
        /// The measurement handed to the constructor, cast to its concrete type. The meas bar, the
        /// marker handler and the data dictionary all come from it, and DrawResults locks its
        /// SyncRoot and asks it for new results.
        /// </summary>
        private CdpWcdmaMeasurement m_parentMeas;
        private IContainer components;
        private IBooleanParameter m_isPausing;
        /// <summary>
        /// Set by SetStatusForUpdate and read-and-cleared by GetStatusForUpdate. It is volatile, so
        /// each read sees the latest write from any thread.
        /// </summary>
        private volatile bool m_statusForUpdate;
        /// <summary>
        /// The boolean "DirtyMarker" parameter. The three DirtyFlag handlers copy its value to the
        /// visibility of the dirty marker in the IQ error metrics panels.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;
        private CommonMeasBar m_measBar;
        /// <summary>
        /// Marker behaviour for the graphs. ActivateView calls InitializeGraph once for each newly
        /// built layout, and the marker hard keys forward to it. Dispose disposes it and sets it to
        /// null.
        /// </summary>
        private MarkerHandler m_markerHandler;
        /// <summary>
        /// Base or UE selection. IsBase and the Meas Setup key read it, and its change event
        /// rebuilds the current view and swaps any open Meas Setup panel to the other device.
        /// </summary>
        private IEnumParameter<RadioDevice> m_deviceSelection;
        private IEnumParameter m_syncTypeMs;
        private IEnumParameter m_syncTypeBs;
        private IDoubleParameter m_captureIntervalScpi;
        private IEnumParameter m_txDiversityIqAxisRotationFp;
        private IDoubleParameter m_txDiversityIqAxisRotationScpi;
        /// <summary>
        /// Holds the selected view. AddDisplays, ActivateView, SetSize,
        /// CheckAndResizeDemodBitsTable and the event wiring all cast its value to ViewSelect, so
        /// it must hold a ViewSelect member that belongs to the current device or to the
        /// device-independent views.
        /// </summary>
        private IEnumParameter m_ViewSwitch;
        private IIntParameter m_codeSpanStartCodeNumber;
        private IIntParameter m_codeSpanStopCodeNumber;

        /// <summary>
        /// Symbol power graph for the long-capture demod bits view. AddDisplays builds it with the
        /// SymbolPower3 parameter set, and SetSize places it over DemodBitsTable, each taking half
        /// the height.
        /// </summary>
        public SymbolPowerInChipGraph SymbolPowerGraphForDemodBitsLongView { get; set; }

		// Demod Bits table for the long capture view
		public DemodBitsTable DemodBitsTable { get; set; }

        // Code Domain Power Graph
        public CodeDomainBarGraph CdpGraph { get; set; }

        // CdpMetrics for Downlink BS
        public CdpMetricsDownlink CdpMetricsDownlink { get; set; }

        // Code Domain Power Graph for CdpAndCdeView downlink BS
        public CodeDomainBarGraph CdpGraphForCdpCdeViewDownlink { get; set; }

        // Code Domain Error Graph
        public CodeDomainBarGraph CdeGraph { get; set; }

        // Mag Error Vs Symbol Graph
        public MagErrorVsSymbolGraph MagErrorVsSymbolGraph { get; set; }

        // Phase Error Vs Symbol Graph
        public PhaseErrorVsSymbolGraph PhaseErrorVsSymbolGraph { get; set; }

        // Evm Vs Symbol Graph
        public EvmVsSymbolGraph EvmVsSymbolGraph { get; set; }

        // Iq Error Metrics
        public IqErrorMetrics IqErrorMetrics { get; set; }

        // Code Domain Power Graph
        public CodeDomainBarGraph CdpGraphForIqSymbolPolarViewDownlink { get; set; }

        // Symbol Power Graph
        public SymbolPowerInChipGraph SymbolPowerGraph { get; set; }

        // Iq Polar Graph.
        public IqSymbolPolarVectorGraph IqPolarGraph { get; set; }

        // Iq Error table for Iq Symbol /Polar View
        public IqErrorMetrics IqErrorMetricsForIqSymbolView { get; set; }

        // Downlink BS
        // Code Domain Power Graph for Demod Bits View downlink BS
        public CodeDomainBarGraph CdpGraphDownlink { get; set; }

        // Symbol Power Graph for Demod Bits View
        public SymbolPowerInChipGraph SymbolPowerGraphDownlink { get; set; }

        // Downlink BS
        // Demod Bits table for Demod Bits View downlink BS
        public DemodBitsTable DemodBitsTableDownlink { get; set; }

        // CdpMetrics for uplink
        public CodeDomainBarGraphIqPhase CdpGraphForCdpMetricViewUplink { get; set; }
        /// <summary>
        /// Metrics panel paired with CdpGraphForCdpMetricViewUplink. SetSize gives it the full
        /// width and whatever height is left below the graph's 66 percent share.
        /// </summary>
        public CdpMetricsUplink CdpMetricsUplink { get; set; }

        // Code Domain Power Graph for CdpAndCdeView uplink
        public CodeDomainBarGraphIqPhase CdpGraphForCdpCdeViewUplink { get; set; }

        // Code Domain Error Graph
        public CodeDomainBarGraphIqPhase CdeGraphIqPhase { get; set; }

        // Code Domain Power Graph for IqSymbolsPolarView uplink
        public CodeDomainBarGraphIqPhase CdpGraphForIqSymbolViewUplink { get; set; }

        // Uplink
        // Demod Bits table for Demod Bits View uplink
		public DemodBitsTable DemodBitsTableUplink { get; set; }

        // Code Domain Power Graph for Demod Bits View uplink
        public CodeDomainBarGraphIqPhase CdpGraphIqPhase { get; set; }

        // Symbol Power Graph for Demod Bits View
        public SymbolPowerInChipGraph SymbolPowerGraphUplink { get; set; }

        /// <summary>
        /// Builds only the meas bar. There is no measurement, data dictionary, display or event
        /// wiring, so m_parentMeas stays null and m_ViewSwitch unset; SetSize tolerates this
        /// through its null check on the view switch.
        /// </summary>
        public CdpWcdmaViewContainer()
        {
            InitializeComponent();
        }

        public CdpWcdmaViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
			// This must be set before InitializeComponent, which passes it to the CommonMeasBar
			// constructor. The as cast yields null for any other measurement type, and reading
			// DataDictionary through that null a few lines down would then throw, so theMeas has
			// to be a CdpWcdmaMeasurement.
			m_parentMeas = theMeas as CdpWcdmaMeasurement;

			InitializeComponent();
			// The meas bar only exists once InitializeComponent has run, so it can be handed to
			// the base here and not earlier.
			this.MeasurementBar = m_measBar;
			this.UpdateAssociations();

            IDataContainer parentMeas = m_parentMeas as IDataContainer;
            // Every parameter lookup in this class goes through this dictionary, so it must be set
            // before InitializeDataObject and the marker handler use it.
            _dataDictionary = parentMeas.DataDictionary;

            //Initialize data parameter
            InitializeDataObject();

            // Create and initialize the various components
            m_markerHandler = new MarkerHandler(_dataDictionary, this, m_parentMeas);
			// Initialize reads m_ViewSwitch, and its call to ActivateView uses
			// m_markerHandler.InitializeGraph. That is why InitializeDataObject and the marker
			// handler are set up first. Swapping these steps would hand ActivateView a null view
			// switch or a null marker handler.
			this.Initialize();

			// views are special so handle manually
			this.ConnectEventsToMgr(this.EventConnectionManager);
			m_measBar.InitializeValueChangedEvents(EventConnectionManager);
			// Runs AddDisplays and ActivateView a second time. Creation is guarded by null checks
			// and layout building by FindLayout, so this reuses what Initialize built; it then
			// reconnects the view's events, resizes, and aligns any open Meas Setup panel with the
			// device.
			SetRadioDeviceContext();

			SetupHelpContext();

            // Swaps a Meas Setup panel that is open for the other device; when no such panel is
            // open, nothing changes.
            UpdateMeasSetupMenu();

			//dirtyflag parameter
			m_dirtyFlag = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");

			// One parameter, three handlers, each refreshing one IQ error metrics panel. The two
			// polar-view handlers both touch IqErrorMetricsForIqSymbolView, the single panel that
			// the downlink and uplink IQ symbol views share.
			EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged_IqErrorView);
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged_IqSymbolPolarViewDownlink);
            EventConnectionManager.Add(m_dirtyFlag, DirtyFlag_ValueChanged_IqSymbolPolarViewUplink);
        }


        #region private methods and events
		/// <summary>
		/// One-time setup of soft panels, the default frequency panel and the first view. The
		/// constructor calls it after the data parameters and the marker handler exist.
		/// </summary>
		private void Initialize()
		{
            // Create soft panels
            CreateSoftPanels();

            // listen panel changed event
            HookSoftPanels();

			// Set control availability
			TerminationProvider = new SOAppsTerminationProvider(_dataDictionary);

			// Default panel when measurement is changed.
			this.DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo),
								this.Measurement, true, false);

			// The splitter layout is chosen before any layout is added. The current view's
			// controls are then created and shown.
			UseSplitterLayout();

			// Add graphs and metrics and Activates depending on the View
			AddDisplays((ViewSelect)m_ViewSwitch.Value);
			// AddDisplays must run first. ActivateView puts the view's controls into the layout
			// list, and a control not yet created would go in as null.
			ActivateView((ViewSelect)m_ViewSwitch.Value);
		}

		/// <summary>
		/// Fetches the setup parameters this container reacts to. "Radio Device" is read through
		/// the indexer with a direct cast, so its entry must be an
		/// IEnumParameter&lt;RadioDevice&gt;; an entry of any other type throws
		/// InvalidCastException here.
		/// </summary>
		private void InitializeDataObject()
		{
			//GET
			m_deviceSelection = (IEnumParameter<RadioDevice>)_dataDictionary["Radio Device"];
			m_syncTypeMs = _dataDictionary.SafeGet<IEnumParameter>(WcdmaNameStrings.SyncTypeMs);
			m_syncTypeBs = _dataDictionary.SafeGet<IEnumParameter>(WcdmaNameStrings.SyncTypeBs);
			m_captureIntervalScpi = _dataDictionary.SafeGet<IDoubleParameter>(WcdmaNameStrings.CaptureIntervalScpi);
			m_txDiversityIqAxisRotationFp = _dataDictionary.SafeGet<IEnumParameter>(WcdmaNameStrings.TxDiversityIqAxisRotationFp);
			m_txDiversityIqAxisRotationScpi = _dataDictionary.SafeGet<IDoubleParameter>(WcdmaNameStrings.TxDiversityIqAxisRotationScpi);
			InitializeDisplayParameters();

			//m_isPausing
			m_isPausing = _dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");
		}

		/// <summary>
		/// Fetches the view switch and the code span start and stop parameters. The code span keys
		/// are DisplayNameStrings.CodeSpan joined to StartCodeNumber or StopCodeNumber, the same
		/// keys SetContextXScaling hands to the code span panel.
		/// </summary>
		private void InitializeDisplayParameters()
		{
			//GET
			m_ViewSwitch = _dataDictionary.SafeGet<IEnumParameter>(WcdmaNameStrings.ViewSwitch);
			m_codeSpanStartCodeNumber = _dataDictionary.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber);
			m_codeSpanStopCodeNumber = _dataDictionary.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber);
		}

        private void CreateSoftPanels()
        {
            IEnumParameter userSelection = _dataDictionary.SafeGet<IEnumParameter>(WcdmaNameStrings.SlotFormat);
            SetSoftPanelAutoControl(true);
        }

        void HookSoftPanels()
        {
        }

        void DisconnectPanels()
        {
        }

        private void SetupHelpContext()
        {
            SetupHelpId();
            SetupMoreKeyContext();
            SetupBranchContext();
        }

        private void SetupHelpId()
        {
        }

        private void SetupMoreKeyContext()
        {
        }

        private void SetupBranchContext()
        {
        }

        /// <summary>
        /// Radio device change : 
        /// MsPanel to BsPanel
        /// BsPanel to MsPanel
        /// </summary>
        private void UpdateMeasSetupPanelInfos()
        {
            //accessing panel and panel info
            SoftPanelInfo savedInfo = this.PanelBase.CurrentContextInfo;

            //current info
            if (IsBase)
            {
                // Only an open MS panel is swapped. With no panel, or with any other panel, the
                // current context is left as it is. The replacement BS panel opens on the page the
                // MS panel was showing.
                if (savedInfo != null && savedInfo is MeasSetupMsPanelInfo)
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupBsPanelInfo),
                                                                          new object[]{_dataDictionary, this},
                                                                          savedInfo.CurrentPage));
                }
            }
            else
            {
                // Mirror case for a UE device: an open BS panel becomes the MS panel, again on the
                // saved page.
                if (savedInfo != null && savedInfo is MeasSetupBsPanelInfo)
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupMsPanelInfo),
                                                                          new object[]{_dataDictionary, this},
                                                                          savedInfo.CurrentPage));
                }
            }
        }

        #region add graph
        /// Adds Displays depending on the View
        ///<param name="view">
        ///ViewDisplayAndMetrics,
        ///CdpAndCdeChart,
        ///MagectAndVectorError,
        ///EvmVsSymbol,
        ///IqConstellation
        ///</param>

        private void AddDisplays(ViewSelect view)
        {
            // Creates the result controls of the given view, but only on first use. An existing
            // control is kept untouched, so calling this again for a view that was already shown
            // creates nothing.
            Trace.WriteLine("AddDisplays() called");
            
            // The IQ error and long-capture demod bits views use the same controls for either
            // device, so they are handled before the device split.
            switch (view)
            {
                case ViewSelect.IqErrorView:
                    // Each control follows one pattern. It is created, Name and ResultName get the
                    // same string, it is bound to its parameter set in the data dictionary, and
                    // its inner graph is named after the result it plots.
                    if (MagErrorVsSymbolGraph == null)
                    {
                        MagErrorVsSymbolGraph = new MagErrorVsSymbolGraph();
                        this.MagErrorVsSymbolGraph.Name = this.MagErrorVsSymbolGraph.ResultName = "m_magErrorVsSymbolGraph";
                        this.MagErrorVsSymbolGraph.InitializeParameters(_dataDictionary, 6);
                        this.MagErrorVsSymbolGraph.IqErrorVsSymbolGraph.Name = WcdmaNameStrings.GraphSymbolMagError;
                    }

                    if (PhaseErrorVsSymbolGraph == null)
                    {
                        PhaseErrorVsSymbolGraph = new PhaseErrorVsSymbolGraph();
                        this.PhaseErrorVsSymbolGraph.Name = this.PhaseErrorVsSymbolGraph.ResultName = "m_phaseErrorVsSymbolGraph";
                        this.PhaseErrorVsSymbolGraph.InitializeParameters(_dataDictionary, 7);
                        this.PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph.Name = WcdmaNameStrings.GraphSymbolPhaseError;
                    }

                    if (EvmVsSymbolGraph == null)
                    {
                        EvmVsSymbolGraph = new EvmVsSymbolGraph();
                        this.EvmVsSymbolGraph.Name = this.EvmVsSymbolGraph.ResultName = "m_evmVsSymbolGraph";
                        this.EvmVsSymbolGraph.InitializeParameters(_dataDictionary, 5);
                        this.EvmVsSymbolGraph.IqErrorVsSymbolGraph.Name = WcdmaNameStrings.GraphSymbolEvm;
                    }

                    if (IqErrorMetrics == null)
                    {
                        IqErrorMetrics = new IqErrorMetrics();
                        this.IqErrorMetrics.Name = this.IqErrorMetrics.ResultName = "m_iqErrorMetrics";
                        // Unlike the graphs, the metrics panel binds to the dictionary with no
                        // extra argument and has no inner graph to name.
                        this.IqErrorMetrics.InitializeParameters(_dataDictionary);
                    }

                    break;

                case ViewSelect.DemodBitsLongCaptureView:
                    if (SymbolPowerGraphForDemodBitsLongView == null)
                    {
                        SymbolPowerGraphForDemodBitsLongView = new SymbolPowerInChipGraph();
                        this.SymbolPowerGraphForDemodBitsLongView.Name = this.SymbolPowerGraphForDemodBitsLongView.ResultName = "m_symbolPowerGraph";
                        // Built with RadioDevice.Base and the SymbolPower3 parameter set whichever
                        // device is selected. The symbol power graphs inside the device branches
                        // pass that branch's device instead.
                        this.SymbolPowerGraphForDemodBitsLongView.InitializeParameters(DisplayNameStrings.SymbolPower3, false, RadioDevice.Base, _dataDictionary, 
                            9, 10);
                        this.SymbolPowerGraphForDemodBitsLongView.SymbPowerGraph.Name = WcdmaNameStrings.GraphSymbolPower;
                    }

                    if (DemodBitsTable == null)
                    {
                        DemodBitsTable = new DemodBitsTable();
                        this.DemodBitsTable.Name = this.DemodBitsTable.ResultName = "m_demodBitsTable";
                        this.DemodBitsTable.InitializeParameters(_dataDictionary);
                        // Vertical scroll bars on the data box. CheckAndResizeDemodBitsTable sets
                        // the box size when this table becomes the active window.
                        this.DemodBitsTable.DemodBitsTableWcdma.RichTextBoxData.ScrollBars = RichTextBoxScrollBars.Vertical;
                    }

                    break;

            }

			// Base-station views use CodeDomainBarGraph. The UE branch below uses
			// CodeDomainBarGraphIqPhase, which carries separate I-phase and Q-phase OVSF graphs.
			if (IsBase)
			{
				switch (view)
                {
                    case ViewSelect.CdpAndMetricsViewDownlink:
                        if (CdpMetricsDownlink == null)
                        {
                            this.CdpMetricsDownlink = new CdpMetricsDownlink();
                            this.CdpMetricsDownlink.Name = this.CdpMetricsDownlink.ResultName = "m_cdpMetricsDownlink";
                            this.CdpMetricsDownlink.InitializeParameters(DisplayNameStrings.CodeDomainPower1, _dataDictionary);
                        }

                        if (CdpGraph == null)
                        {
                            CdpGraph = new CodeDomainBarGraph();
                            this.CdpGraph.Name = this.CdpGraph.ResultName = "m_cdpGraph";
                            // CodeDomainPower1 to CodeDomainPower4 give each view's CDP graph its
                            // own parameter set, so scale settings changed in one view leave the
                            // others alone. GetAmplitudeParameters builds its keys from the same
                            // suffixes.
                            this.CdpGraph.InitializeParameters(DisplayNameStrings.CodeDomainPower1, _dataDictionary);
                            this.CdpGraph.CodeDomainOvsfGraph.Name = WcdmaNameStrings.GraphCodeDomainPower;
                        }

                        break;

                    case ViewSelect.CdpAndCdeViewDownlink:
                        if (CdpGraphForCdpCdeViewDownlink == null)
                        {
                            CdpGraphForCdpCdeViewDownlink = new CodeDomainBarGraph();
                            this.CdpGraphForCdpCdeViewDownlink.Name = this.CdpGraphForCdpCdeViewDownlink.ResultName = "m_cdpGraph";
                            this.CdpGraphForCdpCdeViewDownlink.InitializeParameters(DisplayNameStrings.CodeDomainPower2, _dataDictionary);
                            this.CdpGraphForCdpCdeViewDownlink.CodeDomainOvsfGraph.Name = WcdmaNameStrings.GraphCodeDomainPower;
                        }

                        if (CdeGraph == null)
                        {
                            CdeGraph = new CodeDomainBarGraph();
                            this.CdeGraph.Name = this.CdeGraph.ResultName = "m_cdeGraph";
                            this.CdeGraph.InitializeParameters(DisplayNameStrings.CodeDomainError, _dataDictionary);
                            // Same graph type as the CDP graphs, switched to plot code domain
                            // error and bound to the CodeDomainError parameter set.
                            this.CdeGraph.SetTraceType(CodeDomainBarGraph.BarGraphTraceType.CodeDomainError);
                            this.CdeGraph.CodeDomainOvsfGraph.Name = WcdmaNameStrings.GraphCodeDomainError;
                        }

                        break;

                    // IqPolarGraph, IqErrorMetricsForIqSymbolView and SymbolPowerGraph are shared
                    // with the uplink IQ symbol view. Whichever device branch runs first creates
                    // them, and the other branch reuses them as they are.
                    case ViewSelect.IqSybmolPolorViewDownlink:
                        if (IqPolarGraph == null)
                        {
                            IqPolarGraph = new IqSymbolPolarVectorGraph();
                            this.IqPolarGraph.Name = this.IqPolarGraph.ResultName = "m_iqPolarGraph";
                            this.IqPolarGraph.InitializeParameters(_dataDictionary);
                            this.IqPolarGraph.IqPolarGraph.Name = WcdmaNameStrings.GraphIqPolar;
                        }

                        if (IqErrorMetricsForIqSymbolView == null)
                        {
                            IqErrorMetricsForIqSymbolView = new IqErrorMetrics();
                            this.IqErrorMetricsForIqSymbolView.Name = this.IqErrorMetricsForIqSymbolView.ResultName = "m_iqErrorMetrics";
                            this.IqErrorMetricsForIqSymbolView.InitializeParameters(_dataDictionary);
                        }

                        if (CdpGraphForIqSymbolPolarViewDownlink == null)
                        {
                            CdpGraphForIqSymbolPolarViewDownlink = new CodeDomainBarGraph();
                            this.CdpGraphForIqSymbolPolarViewDownlink.Name = this.CdpGraphForIqSymbolPolarViewDownlink.ResultName = "m_cdpGraph";
                            this.CdpGraphForIqSymbolPolarViewDownlink.InitializeParameters(DisplayNameStrings.CodeDomainPower3, _dataDictionary);
                            this.CdpGraphForIqSymbolPolarViewDownlink.CodeDomainOvsfGraph.Name = WcdmaNameStrings.GraphCodeDomainPower;
                        }

                        if (SymbolPowerGraph == null)
                        {
                            SymbolPowerGraph = new SymbolPowerInChipGraph();
                            this.SymbolPowerGraph.Name = this.SymbolPowerGraph.ResultName = "m_symbolPowerGraph";
                            this.SymbolPowerGraph.InitializeParameters(DisplayNameStrings.SymbolPower1, true, RadioDevice.Base, _dataDictionary,
                                9, 10);
                            this.SymbolPowerGraph.SymbPowerGraph.Name = WcdmaNameStrings.GraphSymbolPower;
                        }

                        break;

                    case ViewSelect.DemodBitsViewDownlink:
                        // Base-station demod bits view: a demod bits table plus CDP and symbol
                        // power graphs bound to the CodeDomainPower4 and SymbolPower2 parameter
                        // sets.
                        if (DemodBitsTableDownlink == null)
                        {
                            DemodBitsTableDownlink = new DemodBitsTable();
                            this.DemodBitsTableDownlink.Name = this.DemodBitsTableDownlink.ResultName = "m_demodBitsTableDownlink";
                            this.DemodBitsTableDownlink.InitializeParameters(_dataDictionary);
                        }

                        if (CdpGraphDownlink == null)
                        {
                            CdpGraphDownlink = new CodeDomainBarGraph();
                            this.CdpGraphDownlink.Name = this.CdpGraphDownlink.ResultName = "m_cdpGraphDownlink";
                            this.CdpGraphDownlink.InitializeParameters(DisplayNameStrings.CodeDomainPower4, _dataDictionary);
                            this.CdpGraphDownlink.CodeDomainOvsfGraph.Name = WcdmaNameStrings.GraphCodeDomainPower;
                        }

                        if (SymbolPowerGraphDownlink == null)
                        {
                            SymbolPowerGraphDownlink = new SymbolPowerInChipGraph();
                            this.SymbolPowerGraphDownlink.Name = this.SymbolPowerGraphDownlink.ResultName = "m_symbolPowerGraphDownlink";
                            this.SymbolPowerGraphDownlink.InitializeParameters(DisplayNameStrings.SymbolPower2, true, RadioDevice.Base, _dataDictionary,
                                9, 10);
                            this.SymbolPowerGraphDownlink.SymbPowerGraph.Name = WcdmaNameStrings.GraphSymbolPower;
                        }

                        break;
				}
			}
			else
			{
                // Views for the mobile radio
				switch ((ViewSelect)m_ViewSwitch.Value)
				{
					// This UE switch reads m_ViewSwitch directly rather than the view argument.
					// Every caller shown passes m_ViewSwitch.Value, so both name the same view.
					case ViewSelect.CdpAndMetricsViewUplink:
                    if (CdpMetricsUplink == null)
                    {
						this.CdpMetricsUplink = new CdpMetricsUplink();
						this.CdpMetricsUplink.Name = this.CdpMetricsUplink.ResultName = "m_cdpMetricsUplink";
						this.CdpMetricsUplink.InitializeParameters(DisplayNameStrings.CodeDomainPower1, _dataDictionary);
					}

					if (CdpGraphForCdpMetricViewUplink == null)
					{
						// The IQ-phase variant holds an I-phase and a Q-phase graph, and both get
						// the code domain power graph name.
						CdpGraphForCdpMetricViewUplink = new CodeDomainBarGraphIqPhase();
						this.CdpGraphForCdpMetricViewUplink.Name = this.CdpGraphForCdpMetricViewUplink.ResultName = "m_cdpGraphIqPhase";
                        this.CdpGraphForCdpMetricViewUplink.InitializeParameters(DisplayNameStrings.CodeDomainPower1, _dataDictionary);
                        this.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphIPhase.Name = WcdmaNameStrings.GraphCodeDomainPower;
                        this.CdpGraphForCdpMetricViewUplink.CdpOvsfGraphQPhase.Name = WcdmaNameStrings.GraphCodeDomainPower;
					}

					break;

                    case ViewSelect.CdpAndCdeViewUplink:
                        if (CdpGraphForCdpCdeViewUplink == null)
                        {
                            this.CdpGraphForCdpCdeViewUplink = new CodeDomainBarGraphIqPhase();
                            this.CdpGraphForCdpCdeViewUplink.Name = this.CdpGraphForCdpCdeViewUplink.ResultName = "m_cdpGraphIqPhase";
                            this.CdpGraphForCdpCdeViewUplink.InitializeParameters(DisplayNameStrings.CodeDomainPower2, _dataDictionary);
                            this.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphIPhase.Name = WcdmaNameStrings.GraphCodeDomainPower;
                            this.CdpGraphForCdpCdeViewUplink.CdpOvsfGraphQPhase.Name = WcdmaNameStrings.GraphCodeDomainPower;
                        }

                        if (CdeGraphIqPhase == null)
                        {
                            this.CdeGraphIqPhase = new CodeDomainBarGraphIqPhase();
                            this.CdeGraphIqPhase.Name = this.CdeGraphIqPhase.ResultName = "m_cdeGraphIqPhase";
                            this.CdeGraphIqPhase.InitializeParameters(DisplayNameStrings.CodeDomainError, _dataDictionary);
                            // Switched to code domain error like CdeGraph in the base branch; both
                            // phase graphs take the error graph name.
                            this.CdeGraphIqPhase.SetTraceType(CodeDomainBarGraphIqPhase.BarGraphTraceType.CodeDomainError);
                            this.CdeGraphIqPhase.CdpOvsfGraphIPhase.Name = WcdmaNameStrings.GraphCodeDomainError;
                            this.CdeGraphIqPhase.CdpOvsfGraphQPhase.Name = WcdmaNameStrings.GraphCodeDomainError;
                        }

                        break;

                    case ViewSelect.IqSymbolPolorViewUplink:
                        if (IqErrorMetricsForIqSymbolView == null)
                        {
                            this.IqErrorMetricsForIqSymbolView = new IqErrorMetrics();
                            this.IqErrorMetricsForIqSymbolView.Name = this.IqErrorMetricsForIqSymbolView.ResultName = "m_iqErrorMetrics";
                            this.IqErrorMetricsForIqSymbolView.InitializeParameters(_dataDictionary);
                        }

                        if (IqPolarGraph == null)
                        {
                            this.IqPolarGraph = new IqSymbolPolarVectorGraph();
                            this.IqPolarGraph.Name = this.IqPolarGraph.ResultName = "m_iqPolarGraph";
                            this.IqPolarGraph.InitializeParameters(_dataDictionary);
                            this.IqPolarGraph.IqPolarGraph.Name = WcdmaNameStrings.GraphIqPolar;
                            // These drawing settings are applied only when the uplink branch is
                            // the one that creates the shared polar graph. They set one point per
                            // symbol on both axes, no symbol trace, wide-cross state markers, and
                            // a graticule showing scale per division.
                            this.IqPolarGraph.IqPolarGraph.CData.PointsPerSymbol = 1;
                            this.IqPolarGraph.IqPolarGraph.CData.XPointsPerSymbol = 1;
                            this.IqPolarGraph.IqPolarGraph.CDraw.SymType = SymbolDrawType.NoSymbol;
                            this.IqPolarGraph.IqPolarGraph.CDraw.SymStateShape = StateType.WideCross;
                            this.IqPolarGraph.IqPolarGraph.Graticule.ShowScalePDiv = true;
                            this.IqPolarGraph.IqPolarGraph.GraticuleOn = true;
                        }

                        if (SymbolPowerGraph == null)
                        {
                            this.SymbolPowerGraph = new SymbolPowerInChipGraph();
                            this.SymbolPowerGraph.Name = this.SymbolPowerGraph.ResultName = "m_symbolPowerGraph";
                            // Same SymbolPower1 parameter set as the base branch, but passes
                            // RadioDevice.UE for this shared graph.
                            this.SymbolPowerGraph.InitializeParameters(DisplayNameStrings.SymbolPower1, true, RadioDevice.UE, _dataDictionary,
                                9, 10);
                            this.SymbolPowerGraph.SymbPowerGraph.Name = WcdmaNameStrings.GraphSymbolPower;
                        }

                        if (CdpGraphForIqSymbolViewUplink == null)
                        {
                            this.CdpGraphForIqSymbolViewUplink = new CodeDomainBarGraphIqPhase();
                            this.CdpGraphForIqSymbolViewUplink.Name = this.CdpGraphForIqSymbolViewUplink.ResultName = "m_cdpGraphIqPhase";
                            this.CdpGraphForIqSymbolViewUplink.InitializeParameters(DisplayNameStrings.CodeDomainPower3, _dataDictionary);
                            this.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphIPhase.Name = WcdmaNameStrings.GraphCodeDomainPower;
                            this.CdpGraphForIqSymbolViewUplink.CdpOvsfGraphQPhase.Name = WcdmaNameStrings.GraphCodeDomainPower;
                        }
                        break;

                    case ViewSelect.DemodBitsViewUplink:
                        if (DemodBitsTableUplink == null)
                        {
                            this.DemodBitsTableUplink = new DemodBitsTable();
                            this.DemodBitsTableUplink.Name = this.DemodBitsTableUplink.ResultName = "m_demodBitsTableUplink";
                            this.DemodBitsTableUplink.InitializeParameters(_dataDictionary);
                            // Vertical scroll bars on the data box, as for the long-capture table.
                            this.DemodBitsTableUplink.DemodBitsTableWcdma.RichTextBoxData.ScrollBars = RichTextBoxScrollBars.Vertical; 
                        }

                        if (CdpGraphIqPhase == null)
                        {
                            this.CdpGraphIqPhase = new CodeDomainBarGraphIqPhase();
                            this.CdpGraphIqPhase.Name = this.CdpGraphIqPhase.ResultName = "m_cdpGraphIqPhase";
                            this.CdpGraphIqPhase.InitializeParameters(DisplayNameStrings.CodeDomainPower4, _dataDictionary);
                            this.CdpGraphIqPhase.CdpOvsfGraphIPhase.Name = WcdmaNameStrings.GraphCodeDomainPower;
                            this.CdpGraphIqPhase.CdpOvsfGraphQPhase.Name = WcdmaNameStrings.GraphCodeDomainPower;
                        }

                        if (SymbolPowerGraphUplink == null)
                        {
                            this.SymbolPowerGraphUplink = new SymbolPowerInChipGraph();
                            this.SymbolPowerGraphUplink.Name = this.SymbolPowerGraphUplink.ResultName = "m_symbolPowerGraphUplink";
                            this.SymbolPowerGraphUplink.InitializeParameters(DisplayNameStrings.SymbolPower2, true, RadioDevice.UE, _dataDictionary,
                                9, 10);
                            this.SymbolPowerGraphUplink.SymbPowerGraph.Name = WcdmaNameStrings.GraphSymbolPower;
                        }

                        break;
				}
			}
        }



        #endregion add graphs

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases managed objects only on the disposing path: the designer components, the
			// marker handler, the panel hooks and the meas bar.
			if (disposing)
			{
                if (components != null)
                    components.Dispose();

                if (m_markerHandler != null)
                {
                    m_markerHandler.Dispose();
                    m_markerHandler = null;
                }

                DisconnectPanels();

                // Need to disable the cached up Parameter in the measurement bar and then
                // Dispose off it to disconnect the event handler and release
                // off memory attached to that object.
                if (m_measBar != null)
                {
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }
			}

			// Must do this after disposing of our stuff.
			base.Dispose(disposing);
		}

		public override void ProcessKeys(Keys e)
		{
			// ignore scpi command change for CSP for SCRAMBLE CODE function
			if ((e == Keys.Down) || (e == Keys.Up))
			{
				// Up and Down are dropped only while the active function is the "Scramble Code
				// Hex" parameter. Every other key, and the arrows for any other parameter, go to
				// the base handler.
				if ((ActiveFunction != null) && (ActiveFunction.SelectedObject != null) && (ActiveFunction.SelectedObject.Equals(_dataDictionary.SafeGet("Scramble Code Hex"))))
				{
					return;    // do nothing
				}
			}

			//do measurement specific information parsing
			base.ProcessKeys(e);
		}

		protected override void ProcessFrequencyKey()
		{
			// Reopens the frequency panel, using the same activation arguments Initialize uses for
			// DefaultPanel.
			this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), this.Measurement, true, false));
		}

        protected override void ProcessViewDisplayKey()
        {
            // Clearing the selected parameter first means no active function is left over when the
            // view display panel replaces the current one.
            ActiveFunction.SelectedObject = null;

            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpViewDisplayPanelInfo),
                                                                    _dataDictionary, this));
        }

		protected override void ProcessBWKey()
		{
			// The bandwidth and trace keys open an empty panel titled from the resource catalog;
			// the numeric argument is passed through unchanged.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
								 Application.ResourceCatalog.SoftpanelResources.BandWidth, 16683));
		}

		protected override void ProcessTraceKey()
		{
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
								 Application.ResourceCatalog.SoftpanelResources.TraceDetector, 16682));
		}

		protected override void ProcessMeasSetupKey()
		{
			// Picks the Meas Setup panel by device straight from the parameter, the same test
			// IsBase makes.
			if (m_deviceSelection.Value == RadioDevice.Base)
			{
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupBsPanelInfo), _dataDictionary, this));
			}
			else
			{
				PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupMsPanelInfo), _dataDictionary, this));
			}
		}

        protected override void ProcessNumericKeys(Keys keyData)
        {
            if (ActiveFunction != null && ActiveFunction.SelectedObject != null)
            {
                // Digits for the hex scramble code go to the hex input panel. They are forwarded
                // when that panel is already open; otherwise the first digit opens it, bound to
                // "Scramble Code Hex" and "Scramble Code". With no current panel at all, the key
                // falls through and is not handled.
                if (ActiveFunction.SelectedObject.Equals(_dataDictionary["Scramble Code Hex"]))
                {
                    if (PanelBase.CurrentContextInfo != null)
                    {
                        var info = PanelBase.CurrentContextInfo as HexInputPanelInfo;
                        if (info != null)
                        {
                            info.NumericKeyHandling(keyData);
                            return;
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(HexInputPanelInfo),
                                                         _dataDictionary, this, "Scramble Code Hex", "Scramble Code", -1, 6));
                            return;
                        }
                    }
                }
                else
                {
                    // The base handler runs first. Then, for any of the three symbol-rate
                    // parameters, the symbol-per-second units panel is opened so a unit can end
                    // the entry.
                    base.ProcessNumericKeys(keyData);
                    
                    if (ActiveFunction.SelectedObject.Equals(_dataDictionary[WcdmaNameStrings.SymbolRate]) || 
                        ActiveFunction.SelectedObject.Equals(_dataDictionary[WcdmaNameStrings.SyncSymbolRate]) ||
                        ActiveFunction.SelectedObject.Equals(_dataDictionary[DisplayNameStrings.CodeDomainCompositeSymbolRate]))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UnitsSymbolPerSecPanelInfo)));
                    }
                }
                    
            }
            else
            {
                base.ProcessNumericKeys(keyData);
            }

        }

		/// <summary>
		/// Procsess Marker Hardkey
		/// Call corresponding MarkerHandler function 
		/// </summary>
		protected override void ProcessMarkerKey()
		{
			// Marker, next-peak, peak search and marker function keys all forward to the matching
			// m_markerHandler method; none of them touches panels here.
			m_markerHandler.MarkerHKeyPressed();
		}

		/// <summary>
		/// Procsess Next Peak Hardkey
		/// Call corresponding MarkerHandler function 
		/// </summary>
		protected override void ProcessNextMarkerKey()
		{
			m_markerHandler.MarkerToHKeyPressed();
		}

		/// <summary>
		/// Procsess Peak Search HotKey -- "^"
		/// Call corresponding MarkerHandler function 
		/// </summary>
		protected override void ProcessPeakSearchKey()
		{
			m_markerHandler.PeakSearchHKeyPressed();
		}

		/// <summary>
		/// Procsess Marker Function HotKey -- Shift "Peak"
		/// Call corresponding MarkerHandler function 
		/// </summary>
		protected override void ProcessMarkerFunctionKey()
		{
			m_markerHandler.MarkerFunctionHKeyPressed();
		}

		/// <summary>
		/// Sets the Context depending on the Views
		/// </summary>
		protected override void ProcessSpanKey()
		{
			// The X scale panel depends on the active window, so this uses the same chooser that
			// ResetXYScaleMenu calls after a window change.
			SetContextXScaling();
		}

		protected override void ProcessAmplitudeKey()
		{
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpAmplitudeYScalePanelInfo), this));
		}

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), _dataDictionary,
                                                             true, false, true));
        }

        protected override void ProcessSweepKey()
		{
			// The "m_isPausing" key names the boolean parameter fetched in InitializeDataObject;
			// the two numbers go to the panel unchanged.
			PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo),
								 _dataDictionary, "m_isPausing",
								 16678,
								 16654));
		}


		protected override void ProcessEnterKey()
		{
            if (ActiveFunction != null && ActiveFunction.SelectedObject != null)
            {
                // Enter on the hex scramble code is handled only by an open hex input panel. If
                // that panel is not open, Enter is consumed with no action and the base handler is
                // not called.
                if (ActiveFunction.SelectedObject.Equals(_dataDictionary["Scramble Code Hex"]))
                {
                    if (PanelBase.CurrentContextInfo != null)
                    {
                        var info = PanelBase.CurrentContextInfo as HexInputPanelInfo;
                        if (info != null)
                        {
                            info.EnterKeyHandling();
                            return;
                        }
                    }
                }
                else
                {
                    if (ActiveFunction.SelectedObject.Equals(_dataDictionary[WcdmaNameStrings.SymbolRate]) ||
                        ActiveFunction.SelectedObject.Equals(_dataDictionary[WcdmaNameStrings.SyncSymbolRate]) ||
                        ActiveFunction.SelectedObject.Equals(_dataDictionary[DisplayNameStrings.CodeDomainCompositeSymbolRate]))
                    {
                        // For the symbol-rate parameters the base handler runs first. Then the
                        // panel that owns the parameter is reopened, the same return path the
                        // units panel takes.
                        base.ProcessEnterKey();

                        ReturnUnitPanelSymbolPerSecAfteClick();
                    }
                    else
                    {
                        base.ProcessEnterKey();
                    }
                    
                }
                    
            }
            else
            {
                base.ProcessEnterKey();
            }
		}


		/// <summary>
		/// Processes the "Next Window" key.
		/// </summary>
		protected override void ProcessNextWindowKey()
		{
			// The base moves focus to the next window. Every step after it adapts panels, sizes
			// and drawing to the newly active window.
			base.ProcessNextWindowKey();

			// Re-targets any open X or Y scale panel to the window that now has focus.
			ResetXYScaleMenu();

			CheckAndResizeDemodBitsTable();

            // if the view properties panel open this time
            if (this.PanelBase.CurrentContextInfo != null && this.PanelBase.CurrentContextInfo is ViewSettingsPanelInfo)
            {
                // An open view settings panel is closed and reopened so it is rebuilt for the new
                // window. It reopens with the same arguments ReturnUnitPanelSymbolPerSecAfteClick
                // uses.
                this.PanelBase.Previous();
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSettingsPanelInfo), _dataDictionary, this, 16572));
            }

			// Forces the next DrawResults pass to draw even if the measurement reports no new
			// data.
			SetStatusForUpdate();
		}

		/// <summary>
		/// Process Zoom event, resize window.
		/// </summary>
		protected override void ProcessZoomKey()
		{
			base.ProcessZoomKey();

			// Zoom changes window sizes, so the active demod bits data box is refitted before a
			// redraw is requested.
			CheckAndResizeDemodBitsTable();

			SetStatusForUpdate();
		}

		private bool IsBase
		{
			// True only for RadioDevice.Base; any other device value selects the UE views and
			// panels.
			get { return m_deviceSelection.Value == RadioDevice.Base; }
		}

		private bool IsSyncTypeDpcchMs()
		{
            if ((DemodSyncTypeMs)m_syncTypeMs.Value == DemodSyncTypeMs.Dpcch)
                return true;

            return false;
		}

		private bool IsLongMode()
		{
			//Long Capture View Detection. 3F+ means the capture interval corresponding to long capture view
			if (m_captureIntervalScpi.Value > 3)
				return true;

			return false;
		}

		/// <summary>
		/// Reset all Y, X Scale PanelInfo to Menu Arrow
		/// Prevent the panel infos stop at constructor for UI access, and still running.
		/// </summary>
		private void ResetXYScaleMenu()
		{
			// An open code span panel, an X scale panel, or the blank panel titled with the XScale
			// resource string is replaced by whatever SetContextXScaling picks for the current
			// window. The title check matches the blank panel that SetContextXScaling itself
			// creates.
			SoftPanelInfo savedInfo = PanelBase.CurrentContextInfo;
			if (savedInfo != null)
			{
				if (savedInfo is CdpXScalePanelInfo ||
					savedInfo is CdpCodeSpanPanelInfo ||
					(savedInfo is BlankPanelInfo && savedInfo.Title == Application.ResourceCatalog.SoftpanelResources.XScale))
				{
					SetContextXScaling();
				}
			}

			//Special handling to Amplitude Y Scale panel (Sub panel)
			if (PanelBase.CurrentContext is CommonSoftPanel && PanelBase.CurrentContextInfo is CdpAmplitudeYScalePanelInfo)
			{
				// The Y scale panel sits inside a CommonSoftPanel, so it is rebound in place on
				// its current page instead of being replaced.
				CommonSoftPanel softPanel = PanelBase.CurrentContext as CommonSoftPanel;
				CdpAmplitudeYScalePanelInfo yScalePanelInfo = softPanel.CurrentSoftPanelInfo as CdpAmplitudeYScalePanelInfo;
				//redraw
				yScalePanelInfo.BindPanel(softPanel, yScalePanelInfo.CurrentPage);

				//active button need to refresh manually
				if (yScalePanelInfo.RefValue.Name == softPanel.CurrentActiveFunction.Name)
					yScalePanelInfo.ActiveFunction = yScalePanelInfo.RefValue;
				// Checked separately from RefValue. Whichever of the two names matches the soft
				// panel's current active function becomes the panel's ActiveFunction again.
				if (yScalePanelInfo.ScalePerDiv.Name == softPanel.CurrentActiveFunction.Name)
					yScalePanelInfo.ActiveFunction = yScalePanelInfo.ScalePerDiv;
			}
		}

		#region Process NumericKey

		/// <summary>
		/// CW accepts old parameters in a string, but numeric keypad is a bit different 
		/// for amplitde parameters as it sometimes makes you do twice the entry to get valid
		/// string and sometimes you type only once
		/// </summary>
		private string NumericKeyCodeToString(Keys keyCode)
		{
			string strValue = "0";
			switch (keyCode)
			{
				case Keys.D0: strValue = "0"; break;
				case Keys.D1: strValue = "1"; break;
				case Keys.D2: strValue = "2"; break;
				case Keys.D3: strValue = "3"; break;
				case Keys.D4: strValue = "4"; break;
				case Keys.D5: strValue = "5"; break;
				case Keys.D6: strValue = "6"; break;
				case Keys.D7: strValue = "7"; break;
				case Keys.D8: strValue = "8"; break;
				case Keys.D9: strValue = "9"; break;
				case Keys.Return: strValue = ""; break;
				default: strValue = "0"; break;
			}

			return strValue;
		}

		#endregion Process NumericKey

        private void ResetNButtonCollection(OneOfNButtonCollection buttonCollection)
        {
            foreach (SoftKey softKey in buttonCollection)
            {
                softKey.KeyState = default(SoftKeyStates);
            }
        }

        private void ExclusiveResetNButtonCollectionGroup(int activeButtonCollectionId, OneOfNButtonCollection[] buttonCollectionGroup)
        {
            for (int i = 0; i < buttonCollectionGroup.Length; i++)
            {
                if (i != activeButtonCollectionId)
                {
                    ResetNButtonCollection(buttonCollectionGroup[i]);
                }
            }
        }

        private void ExclusiveResetNButtonCollectionGroup(OneOfNButtonCollection activeButtonCollection, OneOfNButtonCollection[] buttonCollectionGroup)
        {
            foreach (OneOfNButtonCollection buttonCollection in buttonCollectionGroup)
            {
                if (buttonCollection != activeButtonCollection)
                {
                    ResetNButtonCollection(buttonCollection);
                }
            }
        }

        private string GetIqRoationText(IqAxisRotationType iqRotationTypeValue)
        {
            string text;
            // Text label for an IQ axis rotation step. A value outside the eight listed falls back
            // to "0 degree".
            switch (iqRotationTypeValue)
            {
                case IqAxisRotationType.Deg0: text = "0 degree"; break;
                case IqAxisRotationType.Plus45: text = "+45 degree"; break;
                case IqAxisRotationType.Plus90: text = "+90 degree"; break;
                case IqAxisRotationType.Plus135: text = "+135 degree"; break;
                case IqAxisRotationType.Plus180: text = "+180 degree"; break;
                case IqAxisRotationType.Minus45: text = "-45 degree"; break;
                case IqAxisRotationType.Minus90: text = "-90 degree"; break;
                case IqAxisRotationType.Minus135: text = "-135 degree"; break;
                default: text = "0 degree"; break;
            }

            return text;
        }

        private string GetCaptureIntervalText(CaptureIntervalType captureIntervalTypeValue)
        {
            string text;
            switch (captureIntervalTypeValue)
            {
                case CaptureIntervalType.OneSlot: text = "1 slot"; break;
                case CaptureIntervalType.ThreeSlot: text = "3 slot"; break;
                case CaptureIntervalType.OneFrame: text = "1 frame"; break;
                case CaptureIntervalType.TwoFrame: text = "2 frame"; break;
                case CaptureIntervalType.ThreeFrame: text = "3 frame"; break;
                case CaptureIntervalType.FourFrame: text = "4 frame"; break;
                case CaptureIntervalType.EightFrame: text = "8 frame"; break;
                case CaptureIntervalType.SixteenFrame: text = "16 frame"; break;
                default: text = "1 frame"; break;
            }

            return text;
        }

        /// <summary>
        /// Returns the Y scale parameters of the active window in the current view.
        /// </summary>
        internal virtual void GetAmplitudeParameters(out INumericParameter refVal, out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            // The outputs start as null. A window with no matching case, such as a metrics panel
            // or a demod bits table, returns all four as null. Code domain graphs set only refVal
            // and scaleDiv, while symbol graphs also set the reference position and auto scale.
            refVal = null;
            scaleDiv = null;
            refPos = null;
            autoScale = null;

            IResultControl currentWindow = CurrentView.CurrentWindow;

            // Each key is a DisplayNameStrings prefix joined to the parameter-set suffix the
            // window was built with. For example, the downlink CDE graph yields YScaleRef +
            // CodeDomainError and YScaleDiv + CodeDomainError.
            switch (CurrentView.ViewName)
            {
                case NameStrings.CdpAndMetricsViewDownlink:
                case NameStrings.CdpAndMetricsViewUplink:
                    // Downlink and uplink share a case because both layout names land here; IsBase
                    // picks which of the two graphs the active window is compared to.
                    if ((IsBase && currentWindow == CdpGraph) || (!IsBase && currentWindow == CdpGraphForCdpMetricViewUplink))
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower1);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower1);
                    }
                    break;

                case NameStrings.CdpAndCdeViewDownlink:
                case NameStrings.CdpAndCdeViewUplink:
                    if ((IsBase && currentWindow == CdpGraphForCdpCdeViewDownlink) || (!IsBase && currentWindow == CdpGraphForCdpCdeViewUplink))
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower2);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower2);
                    }
                    else if ((IsBase && currentWindow == CdeGraph) || (!IsBase && currentWindow == CdeGraphIqPhase))
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainError);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainError);
                    }
                    break;

                case NameStrings.IqErrorView:
                    if (currentWindow == MagErrorVsSymbolGraph)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.MagErrorInSymbol);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.MagErrorInSymbol);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.MagErrorInSymbol);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.MagErrorInSymbol);
                    }
                    else if (currentWindow == PhaseErrorVsSymbolGraph)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.PhaseErrorInSymbol);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.PhaseErrorInSymbol);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.PhaseErrorInSymbol);
                    }
                    else if (currentWindow == EvmVsSymbolGraph)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.EvmInSymbol);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.EvmInSymbol);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.EvmInSymbol);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.EvmInSymbol);
                    }
                    break;

                case NameStrings.IqSymbolPolorViewDownlink:
                case NameStrings.IqSymbolPolorViewUplink:
                    if ((IsBase && currentWindow == CdpGraphForIqSymbolPolarViewDownlink) || (!IsBase && currentWindow == CdpGraphForIqSymbolViewUplink))
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower3);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower3);
                    }
                    else if (currentWindow == SymbolPowerGraph)
                    {
                        // SymbolPowerGraph is shared by both device views, so it needs no IsBase
                        // test.
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower1);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower1);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower1);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower1);
                    }
                    break;

                case NameStrings.DemodBitsViewDownlink:
                case NameStrings.DemodBitsViewUplink:
                    if ((IsBase && currentWindow == CdpGraphDownlink) || (!IsBase && currentWindow == CdpGraphIqPhase))
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower4);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower4);
                    }
                    else if ((IsBase && currentWindow == SymbolPowerGraphDownlink) || (!IsBase && currentWindow == SymbolPowerGraphUplink))
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower2);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower2);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower2);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower2);
                    }
                    break;

                case NameStrings.DemodBitsLongCaptureView:
                    // Only the long-capture symbol power graph has Y scale parameters here; the
                    // demod bits table below it gets nulls.
                    if (currentWindow == SymbolPowerGraphForDemodBitsLongView)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower3);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower3);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower3);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower3);
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens the X scale panel matching the active window in the current view.
        /// </summary>
        private void SetContextXScaling()
        {
            // Code span panel shared by every CDP and CDE graph. It edits the CodeSpan start, stop
            // and expand parameters, and the integer array is passed to it as given.
            SoftPanelActivationInfo codeSpanInfo = new SoftPanelActivationInfo(typeof(CdpCodeSpanPanelInfo),
                                                        _dataDictionary, new int[] { 16501, 16502, 16503, 16504 },
                                                        DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber,
                                                        DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber,
                                                        DisplayNameStrings.CodeSpan + DisplayNameStrings.Expand);
            // Fallback for windows with no X axis setting: an empty panel titled with the XScale
            // resource string, which ResetXYScaleMenu later recognises by that title.
            SoftPanelActivationInfo blankInfo = new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                        Application.ResourceCatalog.SoftpanelResources.XScale, -1);

            IResultControl currentWindow = CurrentView.CurrentWindow;

            // A view name not listed below leaves the current panel unchanged.
            switch (CurrentView.ViewName)
            {
                case NameStrings.CdpAndMetricsViewDownlink:
                case NameStrings.CdpAndMetricsViewUplink:
                    if ((IsBase && currentWindow == CdpGraph) || (!IsBase && currentWindow == CdpGraphForCdpMetricViewUplink))
                        PanelBase.SetContext(codeSpanInfo);
                    else
                        PanelBase.SetContext(blankInfo);
                    break;

                case NameStrings.CdpAndCdeViewDownlink:
                case NameStrings.CdpAndCdeViewUplink:
                    // Both bar graphs of this view, CDP and CDE, open the same code span panel.
                    if ((IsBase && currentWindow == CdpGraphForCdpCdeViewDownlink) || (!IsBase && currentWindow == CdpGraphForCdpCdeViewUplink))
                        PanelBase.SetContext(codeSpanInfo);
                    else if ((IsBase && currentWindow == CdeGraph) || (!IsBase && currentWindow == CdeGraphIqPhase))
                        PanelBase.SetContext(codeSpanInfo);
                    else
                        PanelBase.SetContext(blankInfo);
                    break;

                case NameStrings.IqErrorView:
                    // Each IQ error graph has its own X scale panel type; the metrics panel gets
                    // the blank one.
                    if (currentWindow == MagErrorVsSymbolGraph)
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpMagXScalePanelInfo)));
                    else if (currentWindow == PhaseErrorVsSymbolGraph)
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpPhaseXScalePanelInfo)));
                    else if (currentWindow == EvmVsSymbolGraph)
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpEvmXScalePanelInfo)));
                    else
                        PanelBase.SetContext(blankInfo);
                    break;

                case NameStrings.IqSymbolPolorViewDownlink:
                case NameStrings.IqSymbolPolorViewUplink:
                    if ((IsBase && currentWindow == CdpGraphForIqSymbolPolarViewDownlink) || (!IsBase && currentWindow == CdpGraphForIqSymbolViewUplink))
                        PanelBase.SetContext(codeSpanInfo);
                    else if (currentWindow == SymbolPowerGraph)
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpSymbolPower1XScalePanelInfo)));
                    else
                        PanelBase.SetContext(blankInfo);
                    break;

                case NameStrings.DemodBitsViewDownlink:
                case NameStrings.DemodBitsViewUplink:
                    if ((IsBase && currentWindow == CdpGraphDownlink) || (!IsBase && currentWindow == CdpGraphIqPhase))
                        PanelBase.SetContext(codeSpanInfo);
                    else if ((IsBase && currentWindow == SymbolPowerGraphDownlink) || (!IsBase && currentWindow == SymbolPowerGraphUplink))
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpSymbolPower2XScalePanelInfo)));
                    else
                        PanelBase.SetContext(blankInfo);
                    break;

                case NameStrings.DemodBitsLongCaptureView:
                    if (currentWindow == SymbolPowerGraphForDemodBitsLongView)
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpSymbolPower3XScalePanelInfo)));
                    else
                        PanelBase.SetContext(blankInfo);
                    break;
            }
        }

        /// <summary>
        /// Fits the data text box of the active demod bits table to the table size.
        /// </summary>
        private void CheckAndResizeDemodBitsTable()
        {
            // Resizes only when the current view and the active window are a demod bits table. Any
            // other window leaves every table as it is.
            int width, height;
            IResultControl currentWindow = CurrentView.CurrentWindow;
            ViewSelect view = (ViewSelect)m_ViewSwitch.Value;

            if (IsBase)
            {
                if (view == ViewSelect.DemodBitsViewDownlink && currentWindow == DemodBitsTableDownlink)
                {
                    width = DemodBitsTableDownlink.DemodBitsTableWcdma.Width;
                    // The data box takes the table's full width and the height left under the
                    // title label and the column header. For example, a 300-pixel table with a
                    // 20-pixel title and a 24-pixel header gives a 256-pixel data box.
                    height = DemodBitsTableDownlink.DemodBitsTableWcdma.Height - DemodBitsTableDownlink.DemodBitsTableWcdma.LabelTitle.Height - DemodBitsTableDownlink.DemodBitsTableWcdma.RichTextBoxHeader.Height;
                    DemodBitsTableDownlink.DemodBitsTableWcdma.RichTextBoxData.Size = new Size(width, height);
                }
            }
            else if (view == ViewSelect.DemodBitsViewUplink && currentWindow == DemodBitsTableUplink)
            {
                width = DemodBitsTableUplink.DemodBitsTableWcdma.Width;
                height = DemodBitsTableUplink.DemodBitsTableWcdma.Height - DemodBitsTableUplink.DemodBitsTableWcdma.LabelTitle.Height - DemodBitsTableUplink.DemodBitsTableWcdma.RichTextBoxHeader.Height;
                DemodBitsTableUplink.DemodBitsTableWcdma.RichTextBoxData.Size = new Size(width, height);
            }

            // The long-capture check runs for either device, matching AddDisplays, which builds
            // that view outside the device split.
            if (view == ViewSelect.DemodBitsLongCaptureView && currentWindow == DemodBitsTable)
            {
                width = DemodBitsTable.DemodBitsTableWcdma.Width;
                height = DemodBitsTable.DemodBitsTableWcdma.Height - DemodBitsTable.DemodBitsTableWcdma.LabelTitle.Height - DemodBitsTable.DemodBitsTableWcdma.RichTextBoxHeader.Height;
                DemodBitsTable.DemodBitsTableWcdma.RichTextBoxData.Size = new Size(width, height);
            }
        }

        #region SyncType

        void SyncTypePanel_Cpich_Click(object sender, EventArgs e)
        {
            m_syncTypeBs.Value = DemodSyncTypeBs.Ch0TxDiversityOff;
            PanelBase.Previous();
        }

        void SyncTypePanel_Sch_Click(object sender, EventArgs e)
        {
            m_syncTypeBs.Value = DemodSyncTypeBs.SchannelTstdOff;
            PanelBase.Previous();
        }

        void SyncTypePanel_SymbolBased_Click(object sender, EventArgs e)
        {
            m_syncTypeBs.Value = DemodSyncTypeBs.SymbolBased;
            PanelBase.Previous(); 
        }

        void SyncTypePanel_Antenna2Cpich_Click(object sender, EventArgs e)
        {
            m_syncTypeBs.Value = DemodSyncTypeBs.Ch1TxDiversityOn;
            PanelBase.Previous();
        }

        void SyncTypePanel_Antenna1TstdSch_Click(object sender, EventArgs e)
        {
            m_syncTypeBs.Value = DemodSyncTypeBs.SchannelTstdOn;
            PanelBase.Previous();
        }

        void SyncTypePanel_Antenna2TstdSch_Click(object sender, EventArgs e)
        {
            m_syncTypeBs.Value = DemodSyncTypeBs.SchannelTstdOnCh1;
            PanelBase.Previous();
        }
        #endregion
        /// <summary>
        /// Returns from the units panel to the panel that owns the symbol-rate parameter being
        /// edited. SymbolRate goes back to Meas Setup for the current device, SyncSymbolRate to the
        /// symbol-based sync panel, and the composite symbol rate to view settings. Any other
        /// active parameter leaves the panel unchanged.
        /// </summary>
        private void ReturnUnitPanelSymbolPerSecAfteClick()
        {
            if (ActiveFunction != null && ActiveFunction.SelectedObject != null)
            {
                if (ActiveFunction.SelectedObject.Equals(_dataDictionary[WcdmaNameStrings.SymbolRate]))
                {
                    if (m_deviceSelection.Value == RadioDevice.Base)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupBsPanelInfo), _dataDictionary, this));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupMsPanelInfo), _dataDictionary, this));
                    }
                }
                else if (ActiveFunction.SelectedObject.Equals(_dataDictionary[WcdmaNameStrings.SyncSymbolRate]))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SymbolBasedPanelInfo)));
                }
                else if (ActiveFunction.SelectedObject.Equals(_dataDictionary[DisplayNameStrings.CodeDomainCompositeSymbolRate]))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSettingsPanelInfo), _dataDictionary, this, 16572));
                }

            }
        }

        /// <summary>
        /// UnitPanelSymbolPerSec First Page -- KSps(kHz)
        /// </summary>
        void UnitPanelSymbolPerSec_KSps_Click(object sender, EventArgs e)
        {
            ActiveFunction.TerminateInput("k");
            ActiveFunction.EndInput();
            ReturnUnitPanelSymbolPerSecAfteClick();
        }

        /// <summary>
        /// UnitPanelSymbolPerSec First Page -- Sps(Hz)
        /// </summary>
        void UnitPanelSymbolPerSec_Sps_Click(object sender, EventArgs e)
        {
            ActiveFunction.TerminateInput("");
            ActiveFunction.EndInput();
            ReturnUnitPanelSymbolPerSecAfteClick();
        }
        

        #region Refresh Panel to Add OneOfN menu

		private void deviceSelection_ValueChanged(object sender, EventArgs e)
		{
            // The rebuild is handed to ControlsHelper.SafeBeginInvoke with this container as the
            // target instead of running inside the parameter's event, the pattern every
            // value-changed handler here follows.
            MethodInvoker refresh = delegate
            {
                SetRadioDeviceContext();
            };

            ControlsHelper.SafeBeginInvoke(this, refresh);
		}

        /// <summary>
        /// Runs from the constructor and, queued, after each radio device change. AddDisplays
        /// creates any controls the selected view still lacks before ActivateView shows it; then an
        /// open Meas Setup panel is swapped to match the device.
        /// </summary>
        private void SetRadioDeviceContext()
        {
            // To get right results after switching radio device from MS to BS
            AddDisplays((ViewSelect)m_ViewSwitch.Value);
            ActivateView((ViewSelect)m_ViewSwitch.Value);

            UpdateMeasSetupPanelInfos();

            // Update MeasSetup panel info 
            UpdateMeasSetupMenu();
        }

        /// <summary>
        /// Update Meas Setup panel with device selection
        /// </summary>
        private void UpdateMeasSetupMenu()
        {
            // Same swap test as UpdateMeasSetupPanelInfos. A Meas Setup panel open for the other
            // device is replaced by this device's panel on the saved page, and anything else is
            // left open.
            SoftPanelInfo savedInfo = PanelBase.CurrentContextInfo;
            if (IsBase)
            {
                if (savedInfo != null && savedInfo is MeasSetupMsPanelInfo)
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupBsPanelInfo), 
                                                                new object[]{_dataDictionary, this}, savedInfo.CurrentPage));
                }
            }
            else
            {
                if (savedInfo != null && savedInfo is MeasSetupBsPanelInfo)
                {
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupMsPanelInfo), 
                                                                new object[]{_dataDictionary, this}, savedInfo.CurrentPage));
                }
            }
        }
        
		private void syncTypeMs_ValueChanged(object sender, EventArgs e)
		{
            MethodInvoker refresh = delegate
            {
                UpdateMeasSetupPanelInfos();
            };

            ControlsHelper.SafeBeginInvoke(this, refresh);
		}

		private void TxDiversityIqAxisRotationScpi_ValueChanged(object sender, EventArgs e)
		{
            MethodInvoker refresh = delegate
            {
                double txDiversityIqAxisRotation = m_txDiversityIqAxisRotationScpi.Value;

                // Keeps the front-panel enum in step with the numeric SCPI rotation.
                // CalculateUtil.GetIqRotationType maps the angle to an IqAxisRotationType step,
                // and that step is written to the enum parameter.
                IqAxisRotationType IqRotationTypeValue = CalculateUtil.GetIqRotationType(txDiversityIqAxisRotation);

                m_txDiversityIqAxisRotationFp.Value = IqRotationTypeValue;

                string text = GetIqRoationText(IqRotationTypeValue);
                
            };

            ControlsHelper.SafeBeginInvoke(this, refresh);
		}

		private void ScrambleCodeMs_ValueChanged(object sender, EventArgs e)
		{
            MethodInvoker refresh = delegate
            {
                // Mirrors the integer scramble code into the hex string parameter that the hex
                // input panel edits. ToString("X") gives uppercase hex with no prefix or padding:
                // 255 becomes "FF" and 4096 becomes "1000".
                int scrambleCode = _dataDictionary.SafeGet<IIntParameter>("Scramble Code").Value;
                _dataDictionary.SafeGet<IStringParameter>("Scramble Code Hex").Value = scrambleCode.ToString("X");
            };

            ControlsHelper.SafeBeginInvoke(this, refresh);
		}

		private void ViewSwitch_ValueChanged(object sender, EventArgs e)
		{
            MethodInvoker refresh = delegate
            {
                // SetActiveViewContext reads m_ViewSwitch when the queued delegate runs, so it
                // acts on the value current at that moment rather than the one that raised the
                // event.
                SetActiveViewContext();
            };

            ControlsHelper.SafeBeginInvoke(this, refresh);
		}
        #endregion Refresh Panel to Add OneOfN menu

        private void ActivateView(ViewSelect view)
        {
            Trace.WriteLine("ActivateView() called");

            // Each view's layout is built once and stored under its NameStrings name. On the first
            // activation the controls are collected, AddLayout stores them and the marker handler
            // is set up for that view; later activations only call ActiveLayout. Only one case can
            // match a given view, so the list is filled at most once per call.
            var layoutController = new List<Control>();

            switch (view)
            {
                case ViewSelect.IqErrorView:
                    if (!FindLayout(NameStrings.IqErrorView))
                    {
                        layoutController.Add(MagErrorVsSymbolGraph);
                        layoutController.Add(PhaseErrorVsSymbolGraph);
                        layoutController.Add(EvmVsSymbolGraph);
                        layoutController.Add(IqErrorMetrics);
                        // Four controls go into LayoutStyle2 here; across this method every
                        // LayoutStyle2 call passes four controls, LayoutStyle1 two and
                        // LayoutStyle3 three.
                        AddLayout(NameStrings.IqErrorView, LayoutType.LayoutStyle2, layoutController);

                        // Called only when the layout is first created, so marker setup happens
                        // once per view for the container's lifetime.
                        m_markerHandler.InitializeGraph(view);
                    }

                    ActiveLayout(NameStrings.IqErrorView);
                    break;

                case ViewSelect.DemodBitsLongCaptureView:
                    if (!FindLayout(NameStrings.DemodBitsLongCaptureView))
                    {
                        layoutController.Add(SymbolPowerGraphForDemodBitsLongView);
                        layoutController.Add(DemodBitsTable);
                        AddLayout(NameStrings.DemodBitsLongCaptureView, LayoutType.LayoutStyle1, layoutController);

                        m_markerHandler.InitializeGraph(view);
                    }

                    ActiveLayout(NameStrings.DemodBitsLongCaptureView);
                    break;
            }


            if (IsBase)
            {
                switch (view)
                {
                    case ViewSelect.CdpAndMetricsViewDownlink:
                        if (!FindLayout(NameStrings.CdpAndMetricsViewDownlink))
                        {
                            // The CDP graph and its metrics panel; SetSize gives the graph 66
                            // percent of the height.
                            layoutController.Add(CdpGraph);
                            layoutController.Add(CdpMetricsDownlink);
                            AddLayout(NameStrings.CdpAndMetricsViewDownlink, LayoutType.LayoutStyle1, layoutController);

                            // Initialize Marker
                            m_markerHandler.InitializeGraph(view);
                        }

                        ActiveLayout(NameStrings.CdpAndMetricsViewDownlink);
                        break;

                    case ViewSelect.CdpAndCdeViewDownlink:
                        if (!FindLayout(NameStrings.CdpAndCdeViewDownlink))
                        {
                            layoutController.Add(CdpGraphForCdpCdeViewDownlink);
                            layoutController.Add(CdeGraph);
                            AddLayout(NameStrings.CdpAndCdeViewDownlink, LayoutType.LayoutStyle1, layoutController);

                            // Initialize Marker
                            m_markerHandler.InitializeGraph(view);
                        }

                        ActiveLayout(NameStrings.CdpAndCdeViewDownlink);
                        break;

                    case ViewSelect.IqSybmolPolorViewDownlink:
                        if (!FindLayout(NameStrings.IqSymbolPolorViewDownlink))
                        {
                            // The same four shared-or-device controls that AddDisplays created for
                            // this view, in a four-control layout sized as quadrants by SetSize.
                            layoutController.Add(CdpGraphForIqSymbolPolarViewDownlink);
                            layoutController.Add(SymbolPowerGraph);
                            layoutController.Add(IqPolarGraph);
                            layoutController.Add(IqErrorMetricsForIqSymbolView);

                            // Initialize Marker
                            AddLayout(NameStrings.IqSymbolPolorViewDownlink, LayoutType.LayoutStyle2, layoutController);
                            m_markerHandler.InitializeGraph(view);
                        }

                        ActiveLayout(NameStrings.IqSymbolPolorViewDownlink);
                        break;

                    case ViewSelect.DemodBitsViewDownlink:
                        if (!FindLayout(NameStrings.DemodBitsViewDownlink))
                        {
                            layoutController.Add(CdpGraphDownlink);
                            layoutController.Add(SymbolPowerGraphDownlink);
                            layoutController.Add(DemodBitsTableDownlink);
                            AddLayout(NameStrings.DemodBitsViewDownlink, LayoutType.LayoutStyle3, layoutController);

                            // Initialize Marker
                            m_markerHandler.InitializeGraph(view);
                        }

                        ActiveLayout(NameStrings.DemodBitsViewDownlink);
                        break;
                }

            }
            else
            {
                switch ((ViewSelect)m_ViewSwitch.Value)
                {
                    case ViewSelect.CdpAndMetricsViewUplink:
                        if (!FindLayout(NameStrings.CdpAndMetricsViewUplink))
                        {
                            layoutController.Add(CdpGraphForCdpMetricViewUplink);
                            layoutController.Add(CdpMetricsUplink);
                            AddLayout(NameStrings.CdpAndMetricsViewUplink, LayoutType.LayoutStyle1, layoutController);

                            // Initialize Marker
                            m_markerHandler.InitializeGraph(view);
                        }

                        ActiveLayout(NameStrings.CdpAndMetricsViewUplink);
                        break;

                    case ViewSelect.CdpAndCdeViewUplink:
                        if (!FindLayout(NameStrings.CdpAndCdeViewUplink))
                        {
                            layoutController.Add(CdpGraphForCdpCdeViewUplink);
                            layoutController.Add(CdeGraphIqPhase);
                            AddLayout(NameStrings.CdpAndCdeViewUplink, LayoutType.LayoutStyle1, layoutController);

                            // Initialize Marker
                            m_markerHandler.InitializeGraph(view);
                        }

                        ActiveLayout(NameStrings.CdpAndCdeViewUplink);
                        break;

                    case ViewSelect.IqSymbolPolorViewUplink:
                        if (!FindLayout(NameStrings.IqSymbolPolorViewUplink))
                        {
                            // Uses the uplink CDP graph but the same SymbolPowerGraph,
                            // IqPolarGraph and metrics panel objects as the downlink layout, so
                            // the two stored layouts hold the same control instances.
                            layoutController.Add(CdpGraphForIqSymbolViewUplink);
                            layoutController.Add(SymbolPowerGraph);
                            layoutController.Add(IqPolarGraph);
                            layoutController.Add(IqErrorMetricsForIqSymbolView);

                            // Initialize Marker
                            AddLayout(NameStrings.IqSymbolPolorViewUplink, LayoutType.LayoutStyle2, layoutController);
                            m_markerHandler.InitializeGraph(view);
                        }

                        ActiveLayout(NameStrings.IqSymbolPolorViewUplink);
                        break;

                    case ViewSelect.DemodBitsViewUplink:
                        if (!FindLayout(NameStrings.DemodBitsViewUplink))
                        {
                            // Three controls: the two graphs share the top half and the table
                            // spans the bottom, as SetSize lays them out.
                            layoutController.Add(CdpGraphIqPhase);
                            layoutController.Add(SymbolPowerGraphUplink);
                            layoutController.Add(DemodBitsTableUplink);
                            AddLayout(NameStrings.DemodBitsViewUplink, LayoutType.LayoutStyle3, layoutController);

                            // Initialize Marker
                            m_markerHandler.InitializeGraph(view);
                        }

                        ActiveLayout(NameStrings.DemodBitsViewUplink);
                        break;
                }

            }

            // Connect and Refresh Event
            ConnectUpdateAndRefreshEventsDependingOnView();

            // Setting TableSizes as View derives Namely 
            // ViewDisplayAndMetrics, CdpAndCdeChart, MagectAndVectorError, 
            // EvmVsSymbol,IqConstellation
			SetSize();
        }

		/// <summary>
        /// Setting SizeLayout as View Derives Namely ViewDisplayAndMetrics, CdpAndCdeChart, MagectAndVectorError, 
        /// EvmVsSymbol, IqConstellation.
        /// </summary>
        protected override void SetSize()
        {
            // Splits the client area by view. Odd remainders go to the right or lower control: an
            // 801 by 600 area gives quadrants 400 and 401 pixels wide, each 300 high.
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;

            int halfWidth = width / 2;
            int halfHeight = height / 2;
            // The top graph's share in the CDP and metrics views, truncated: a 600-pixel height
            // gives 396 to the graph and 204 to the metrics panel.
            int component1Height = (int)(height * 0.66);

            // Sizing is skipped until InitializeDisplayParameters has fetched the view switch. The
            // null checks on each control cover views whose controls have not been created yet.
            if (m_ViewSwitch != null)
            {
                switch ((ViewSelect)m_ViewSwitch.Value)
                {
                    case ViewSelect.IqErrorView:
                        if (MagErrorVsSymbolGraph != null)
                        {
                            MagErrorVsSymbolGraph.DesiredSize = new Size(halfWidth, halfHeight);
                        }
                        if (PhaseErrorVsSymbolGraph != null)
                        {
                            PhaseErrorVsSymbolGraph.DesiredSize = new Size(width - halfWidth, halfHeight);
                        }
                        if (EvmVsSymbolGraph != null)
                        {
                            EvmVsSymbolGraph.DesiredSize = new Size(halfWidth, height - halfHeight);
                        }
                        if (IqErrorMetrics != null)
                        {
                            IqErrorMetrics.DesiredSize = new Size(width - halfWidth, height - halfHeight);
                        }
                        break;

                    case ViewSelect.DemodBitsLongCaptureView:
                        if (SymbolPowerGraphForDemodBitsLongView != null)
                        {
                            // Long capture: graph on the top half and table on the bottom half,
                            // both full width.
                            SymbolPowerGraphForDemodBitsLongView.DesiredSize = new Size(width, halfHeight);
                        }
                        if (DemodBitsTable != null)
                        {
                            DemodBitsTable.DesiredSize = new Size(width, height - halfHeight);
                        }
                        break;

                }

				if (IsBase)
				{
					switch ((ViewSelect)m_ViewSwitch.Value)
                    {
                        case ViewSelect.CdpAndMetricsViewDownlink:
                            if (CdpGraph != null)
                            {
                                CdpGraph.DesiredSize = new Size(width, component1Height);
                            }
                            if (CdpMetricsDownlink != null)
                            {
                                CdpMetricsDownlink.DesiredSize = new Size(width, height - component1Height);
                            }
                            break;

                        case ViewSelect.CdpAndCdeViewDownlink:
                            if (CdpGraphForCdpCdeViewDownlink != null)
                            {
                                // CDP over CDE, each full width and half the height, the lower one
                                // taking any odd pixel.
                                CdpGraphForCdpCdeViewDownlink.DesiredSize = new Size(width, halfHeight);
                            }
                            if (CdeGraph != null)
                            {
                                CdeGraph.DesiredSize = new Size(width, height - halfHeight);
                            }
                            break;

                        case ViewSelect.IqSybmolPolorViewDownlink:
                            if (CdpGraphForIqSymbolPolarViewDownlink != null)
                            {
                                CdpGraphForIqSymbolPolarViewDownlink.DesiredSize = new Size(halfWidth, halfHeight);
                            }
                            if (SymbolPowerGraph != null)
                            {
                                SymbolPowerGraph.DesiredSize = new Size(width - halfWidth, halfHeight);
                            }
                            if (IqPolarGraph != null)
                            {
                                IqPolarGraph.DesiredSize = new Size(halfWidth, height - halfHeight);
                            }
                            if (IqErrorMetricsForIqSymbolView != null)
                            {
                                IqErrorMetricsForIqSymbolView.DesiredSize = new Size(width - halfWidth, height - halfHeight);
                            }

                            break;

                        case ViewSelect.DemodBitsViewDownlink:
                            if (CdpGraphDownlink != null)
                            {
                                CdpGraphDownlink.DesiredSize = new Size(halfWidth, halfHeight);
                            }
                            if (SymbolPowerGraphDownlink != null)
                            {
                                SymbolPowerGraphDownlink.DesiredSize = new Size(width - halfWidth, halfHeight);
                            }
                            if (DemodBitsTableDownlink != null)
                            {
                                // The demod bits table spans the full width under the two
                                // half-width graphs.
                                DemodBitsTableDownlink.DesiredSize = new Size(width, height - halfHeight);
                            }
                            break;
					}
                }
                else
                {
                    switch ((ViewSelect)m_ViewSwitch.Value)
                    {
                        case ViewSelect.CdpAndMetricsViewUplink:
                            if (CdpGraphForCdpMetricViewUplink != null)
                            {
                                CdpGraphForCdpMetricViewUplink.DesiredSize = new Size(width, component1Height);
                            }
                            if (CdpMetricsUplink != null)
                            {
                                CdpMetricsUplink.DesiredSize = new Size(width, height - component1Height);
                            }
                            break;

                        case ViewSelect.CdpAndCdeViewUplink:
                            if (CdpGraphForCdpCdeViewUplink != null)
                            {
                                CdpGraphForCdpCdeViewUplink.DesiredSize = new Size(width, halfHeight);
                            }
                            if (CdeGraphIqPhase != null)
                            {
                                CdeGraphIqPhase.DesiredSize = new Size(width, height - halfHeight);
                            }
                            break;

                        case ViewSelect.IqSymbolPolorViewUplink:
                            if (CdpGraphForIqSymbolViewUplink != null)
                            {
                                CdpGraphForIqSymbolViewUplink.DesiredSize = new Size(halfWidth, halfHeight);
                            }
                            if (SymbolPowerGraph != null)
                            {
                                SymbolPowerGraph.DesiredSize = new Size(width - halfWidth, halfHeight);
                            }
                            if (IqPolarGraph != null)
                            {
                                IqPolarGraph.DesiredSize = new Size(halfWidth, height - halfHeight);
                            }
                            if (IqErrorMetricsForIqSymbolView != null)
                            {
                                IqErrorMetricsForIqSymbolView.DesiredSize = new Size(width - halfWidth, height - halfHeight);
                            }
                            break;

                        case ViewSelect.DemodBitsViewUplink:
                            if (CdpGraphIqPhase != null)
                            {
                                CdpGraphIqPhase.DesiredSize = new Size(halfWidth, halfHeight);
                            }
                            if (SymbolPowerGraphUplink != null)
                            {
                                SymbolPowerGraphUplink.DesiredSize = new Size(width - halfWidth, halfHeight);
                            }
                            if (DemodBitsTableUplink != null)
                            {
                                DemodBitsTableUplink.DesiredSize = new Size(width, height - halfHeight);
                            }
                            break;
                    }

                }

                // Size the graphs
                SizeLayout();
            }  
        }

		/// <summary>
		/// Sets the Active View while switching Views
		/// </summary>
		private void SetActiveViewContext()
		{
            ViewSelect view = (ViewSelect)m_ViewSwitch.Value;

			AddDisplays(view);

            ActivateView(view);

			// Controls are created, then activated. Then any open scale panel is re-targeted to
			// the new view's active window, and a redraw is requested so the new view draws
			// without waiting for new data.
			ResetXYScaleMenu();

			SetStatusForUpdate();
		}

        private void ConnectUpdateAndRefreshEventsDependingOnView()
        {

            // Returns without changing any subscription if called before the view switch parameter
            // exists.
            if (m_ViewSwitch == null)
            {
                return;
            }

            ViewSelect viewSelect = (ViewSelect)m_ViewSwitch.Value;
            // For each view, a trace-update set and a refresh set are built. A set is filled only
            // when every control it names exists, so views not yet created contribute empty sets.
            var eventHandlersDemodBitsLongCaptureView = new Collection<EventHandler>();
            if (DemodBitsTable != null && SymbolPowerGraphForDemodBitsLongView != null)
            {
                eventHandlersDemodBitsLongCaptureView.Add(DemodBitsTable.OnTraceDataUpdate);
                eventHandlersDemodBitsLongCaptureView.Add(SymbolPowerGraphForDemodBitsLongView.OnTraceDataUpdate);
            }

            var eventHandlersActiveDsChannelView = new Collection<EventHandler>();
            if (DemodBitsTableDownlink != null && CdpGraphDownlink != null && SymbolPowerGraphDownlink != null)
            {
                eventHandlersActiveDsChannelView.Add(DemodBitsTableDownlink.OnTraceDataUpdate);
				eventHandlersActiveDsChannelView.Add(CdpGraphDownlink.OnTraceDataUpdate);
                eventHandlersActiveDsChannelView.Add(SymbolPowerGraphDownlink.OnTraceDataUpdate);
            }

            var eventHandlersActiveUsChannelView = new Collection<EventHandler>();
            if (DemodBitsTableUplink != null && CdpGraphIqPhase != null && SymbolPowerGraphUplink != null)
            {
                eventHandlersActiveUsChannelView.Add(DemodBitsTableUplink.OnTraceDataUpdate);
				eventHandlersActiveUsChannelView.Add(CdpGraphIqPhase.OnTraceDataUpdate);
                eventHandlersActiveUsChannelView.Add(SymbolPowerGraphUplink.OnTraceDataUpdate);
            }

            var eventHandlersIqErrorView = new Collection<EventHandler>();
            if (MagErrorVsSymbolGraph != null && PhaseErrorVsSymbolGraph != null && EvmVsSymbolGraph != null && IqErrorMetrics != null)
            {
                eventHandlersIqErrorView.Add(MagErrorVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
                eventHandlersIqErrorView.Add(PhaseErrorVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
                eventHandlersIqErrorView.Add(EvmVsSymbolGraph.IqErrorGraphHandler.OnTraceDataUpdate);
                eventHandlersIqErrorView.Add(IqErrorMetrics.OnTraceDataUpdate);
            }

            var eventHandlersPolarIqSymbolViewDownlink = new Collection<EventHandler>();
            if (CdpGraphForIqSymbolPolarViewDownlink != null && IqPolarGraph != null && SymbolPowerGraph != null && IqErrorMetricsForIqSymbolView != null)
            {
                eventHandlersPolarIqSymbolViewDownlink.Add(CdpGraphForIqSymbolPolarViewDownlink.OnTraceDataUpdate);
                eventHandlersPolarIqSymbolViewDownlink.Add(IqPolarGraph.OnTraceDataUpdate);
                eventHandlersPolarIqSymbolViewDownlink.Add(SymbolPowerGraph.OnTraceDataUpdate);
                eventHandlersPolarIqSymbolViewDownlink.Add(IqErrorMetricsForIqSymbolView.OnTraceDataUpdate);
            }

            var eventHandlersPolarIqSymbolViewUplink = new Collection<EventHandler>();
            if (CdpGraphForIqSymbolViewUplink != null && IqPolarGraph != null && SymbolPowerGraph != null && IqErrorMetricsForIqSymbolView != null)
            {
                eventHandlersPolarIqSymbolViewUplink.Add(CdpGraphForIqSymbolViewUplink.OnTraceDataUpdate);
                eventHandlersPolarIqSymbolViewUplink.Add(IqPolarGraph.OnTraceDataUpdate);
                eventHandlersPolarIqSymbolViewUplink.Add(SymbolPowerGraph.OnTraceDataUpdate);
                eventHandlersPolarIqSymbolViewUplink.Add(IqErrorMetricsForIqSymbolView.OnTraceDataUpdate);
            }

            var eventHandlersCdpAndCdeViewDownlink = new Collection<EventHandler>();
            if (CdpGraphForCdpCdeViewDownlink != null && CdeGraph != null)
            {
                eventHandlersCdpAndCdeViewDownlink.Add(CdpGraphForCdpCdeViewDownlink.OnTraceDataUpdate);
                eventHandlersCdpAndCdeViewDownlink.Add(CdeGraph.OnTraceDataUpdate);
            }

            var eventHandlersCdpAndCdeViewUplink = new Collection<EventHandler>();
            if (CdpGraphForCdpCdeViewUplink != null && CdeGraphIqPhase != null)
            {
                eventHandlersCdpAndCdeViewUplink.Add(CdpGraphForCdpCdeViewUplink.OnTraceDataUpdate);
                eventHandlersCdpAndCdeViewUplink.Add(CdeGraphIqPhase.OnTraceDataUpdate);
            }

            var eventHandlersCdpAndMetricsViewDownlink = new Collection<EventHandler>();
            if (CdpGraph != null && CdpMetricsDownlink != null)
            {
                eventHandlersCdpAndMetricsViewDownlink.Add(CdpGraph.OnTraceDataUpdate);
                eventHandlersCdpAndMetricsViewDownlink.Add(CdpMetricsDownlink.OnTraceDataUpdate);
            }

            var eventHandlersCdpAndMetricsViewUplink = new Collection<EventHandler>();
            if (CdpGraphForCdpMetricViewUplink != null && CdpMetricsUplink != null)
            {
                eventHandlersCdpAndMetricsViewUplink.Add(CdpGraphForCdpMetricViewUplink.OnTraceDataUpdate);
                eventHandlersCdpAndMetricsViewUplink.Add(CdpMetricsUplink.OnTraceDataUpdate);
            }

            var allTraceUpdateHandlers = eventHandlersDemodBitsLongCaptureView.Concat(eventHandlersActiveDsChannelView).Concat(eventHandlersActiveUsChannelView).Concat(eventHandlersIqErrorView);
            allTraceUpdateHandlers = allTraceUpdateHandlers.Concat(eventHandlersPolarIqSymbolViewDownlink);
            allTraceUpdateHandlers = allTraceUpdateHandlers.Concat(eventHandlersPolarIqSymbolViewUplink).Concat(eventHandlersCdpAndCdeViewDownlink);
            allTraceUpdateHandlers = allTraceUpdateHandlers.Concat(eventHandlersCdpAndCdeViewUplink);
            allTraceUpdateHandlers = allTraceUpdateHandlers.Concat(eventHandlersCdpAndMetricsViewDownlink).Concat(eventHandlersCdpAndMetricsViewUplink);

            // Every known handler is detached first. Removing a delegate that is not subscribed
            // leaves the event unchanged, so afterwards no view's handlers are attached, whatever
            // was connected before, and repeated calls never subscribe a handler twice.
            foreach (var eventHandler in allTraceUpdateHandlers)
            {
                TraceUpdateEvent -= eventHandler;
            }


            // The refresh sets differ from the trace sets. The demod bits tables are left out, so
            // tables get trace updates but no refresh events.
            var eventHandlersDemodBitsLongCaptureView1 = new Collection<EventHandler>();
            if (SymbolPowerGraphForDemodBitsLongView != null)
            {
                eventHandlersDemodBitsLongCaptureView1.Add(SymbolPowerGraphForDemodBitsLongView.OnRefresh);
            }

            var eventHandlersActiveDsChannelView1 = new Collection<EventHandler>();
            if (CdpGraphDownlink != null && SymbolPowerGraphDownlink != null)
            {
                eventHandlersActiveDsChannelView1.Add(CdpGraphDownlink.OnRefresh);
                eventHandlersActiveDsChannelView1.Add(SymbolPowerGraphDownlink.OnRefresh);
            }

            var eventHandlersActiveUsChannelView1 = new Collection<EventHandler>();
            if (CdpGraphIqPhase != null && SymbolPowerGraphUplink != null)
            {
                eventHandlersActiveUsChannelView1.Add(CdpGraphIqPhase.OnRefresh);
                eventHandlersActiveUsChannelView1.Add(SymbolPowerGraphUplink.OnRefresh);
            }


            var eventHandlersIqErrorView1 = new Collection<EventHandler>();
            if (MagErrorVsSymbolGraph != null && PhaseErrorVsSymbolGraph != null && EvmVsSymbolGraph != null && IqErrorMetrics != null)
            {
                eventHandlersIqErrorView1.Add(MagErrorVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
                eventHandlersIqErrorView1.Add(PhaseErrorVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
                eventHandlersIqErrorView1.Add(EvmVsSymbolGraph.IqErrorGraphHandler.OnRefresh);
                eventHandlersIqErrorView1.Add(IqErrorMetrics.OnRefresh);
            }

            var eventHandlersPolarIqSymbolViewDownlink1 = new Collection<EventHandler>();
            if (CdpGraphForIqSymbolPolarViewDownlink != null && IqPolarGraph != null && SymbolPowerGraph != null && IqErrorMetricsForIqSymbolView != null)
            {
                eventHandlersPolarIqSymbolViewDownlink1.Add(CdpGraphForIqSymbolPolarViewDownlink.OnRefresh);
                eventHandlersPolarIqSymbolViewDownlink1.Add(IqPolarGraph.OnRefresh);
                eventHandlersPolarIqSymbolViewDownlink1.Add(SymbolPowerGraph.OnRefresh);
                eventHandlersPolarIqSymbolViewDownlink1.Add(IqErrorMetricsForIqSymbolView.OnRefresh);
            }

            var eventHandlersPolarIqSymbolViewUplink1 = new Collection<EventHandler>();
            if (CdpGraphForIqSymbolViewUplink != null && IqPolarGraph != null && SymbolPowerGraph != null && IqErrorMetricsForIqSymbolView != null)
            {
                eventHandlersPolarIqSymbolViewUplink1.Add(CdpGraphForIqSymbolViewUplink.OnRefresh);
                eventHandlersPolarIqSymbolViewUplink1.Add(IqPolarGraph.OnRefresh);
                eventHandlersPolarIqSymbolViewUplink1.Add(SymbolPowerGraph.OnRefresh);
                eventHandlersPolarIqSymbolViewUplink1.Add(IqErrorMetricsForIqSymbolView.OnRefresh);
            }

            var eventHandlersCdpAndCdeViewDownlink1 = new Collection<EventHandler>();
            if (CdpGraphForCdpCdeViewDownlink != null && CdeGraph != null)
            {
                eventHandlersCdpAndCdeViewDownlink1.Add(CdpGraphForCdpCdeViewDownlink.OnRefresh);
                eventHandlersCdpAndCdeViewDownlink1.Add(CdeGraph.OnRefresh);
            }

            var eventHandlersCdpAndCdeViewUplink1 = new Collection<EventHandler>();
            if (CdpGraphForCdpCdeViewUplink != null && CdeGraphIqPhase != null)
            {
                eventHandlersCdpAndCdeViewUplink1.Add(CdpGraphForCdpCdeViewUplink.OnRefresh);
                eventHandlersCdpAndCdeViewUplink1.Add(CdeGraphIqPhase.OnRefresh);
            }

            var eventHandlersCdpAndMetricsViewDownlink1 = new Collection<EventHandler>();
            if (CdpGraph != null && CdpMetricsDownlink != null)
            {
                eventHandlersCdpAndMetricsViewDownlink1.Add(CdpGraph.OnRefresh);
                eventHandlersCdpAndMetricsViewDownlink1.Add(CdpMetricsDownlink.OnRefresh);
            }

            var eventHandlersCdpAndMetricsViewUplink1 = new Collection<EventHandler>();
            if (CdpGraphForCdpMetricViewUplink != null && CdpMetricsUplink != null)
            {
                eventHandlersCdpAndMetricsViewUplink1.Add(CdpGraphForCdpMetricViewUplink.OnRefresh);
                eventHandlersCdpAndMetricsViewUplink1.Add(CdpMetricsUplink.OnRefresh);
            }

            var allRefreshEventHandlers = eventHandlersDemodBitsLongCaptureView1.Concat(eventHandlersActiveDsChannelView1).Concat(eventHandlersActiveUsChannelView1).Concat(eventHandlersIqErrorView1);
            allRefreshEventHandlers = allRefreshEventHandlers.Concat(eventHandlersPolarIqSymbolViewDownlink1);
            allRefreshEventHandlers = allRefreshEventHandlers.Concat(eventHandlersPolarIqSymbolViewUplink1).Concat(eventHandlersCdpAndCdeViewDownlink1);
            allRefreshEventHandlers = allRefreshEventHandlers.Concat(eventHandlersCdpAndCdeViewUplink1).Concat(eventHandlersCdpAndMetricsViewDownlink1).Concat(eventHandlersCdpAndMetricsViewUplink1);

            foreach (var eventHandler in allRefreshEventHandlers)
            {
                RefreshEvent -= eventHandler;
            }

            /* Connect working set. */
            Collection<EventHandler> workingTraceUpdateSet = null;
            Collection<EventHandler> workingRefreshSet = null;

            // Picks the sets for the current view, first among the device-independent views and
            // then per device, mirroring ActivateView. The view value must be one handled for the
            // current device, since a foreach over a null set throws.
            switch (viewSelect)
            {
                case ViewSelect.IqErrorView:
                    workingTraceUpdateSet = eventHandlersIqErrorView;
                    workingRefreshSet = eventHandlersIqErrorView1;
                    break;

                case ViewSelect.DemodBitsLongCaptureView:
                    workingTraceUpdateSet = eventHandlersDemodBitsLongCaptureView;
                    workingRefreshSet = eventHandlersDemodBitsLongCaptureView1;
                    break;
            }

            if (IsBase)
            {
                switch (viewSelect)
                {
                    case ViewSelect.CdpAndMetricsViewDownlink:
                        workingTraceUpdateSet = eventHandlersCdpAndMetricsViewDownlink;
                        workingRefreshSet = eventHandlersCdpAndMetricsViewDownlink1;
                        break;

                    case ViewSelect.CdpAndCdeViewDownlink:
                        workingTraceUpdateSet = eventHandlersCdpAndCdeViewDownlink;
                        workingRefreshSet = eventHandlersCdpAndCdeViewDownlink1;
                        break;

                    case ViewSelect.IqSybmolPolorViewDownlink:
                        workingTraceUpdateSet = eventHandlersPolarIqSymbolViewDownlink;
                        workingRefreshSet = eventHandlersPolarIqSymbolViewDownlink1;
                        break;

                    case ViewSelect.DemodBitsViewDownlink:
                        workingTraceUpdateSet = eventHandlersActiveDsChannelView;
                        workingRefreshSet = eventHandlersActiveDsChannelView1;
                        break;
                }
            }
            else
            {
                ViewSelect activeViewSelect = (ViewSelect)m_ViewSwitch.Value;

                switch (activeViewSelect)
                {
                    case ViewSelect.CdpAndMetricsViewUplink:
                        workingTraceUpdateSet = eventHandlersCdpAndMetricsViewUplink;
                        workingRefreshSet = eventHandlersCdpAndMetricsViewUplink1;
                        break;

                    case ViewSelect.CdpAndCdeViewUplink:
                        workingTraceUpdateSet = eventHandlersCdpAndCdeViewUplink;
                        workingRefreshSet = eventHandlersCdpAndCdeViewUplink1;
                        break;

                    case ViewSelect.IqSymbolPolorViewUplink:
                        workingTraceUpdateSet = eventHandlersPolarIqSymbolViewUplink;
                        workingRefreshSet = eventHandlersPolarIqSymbolViewUplink1;
                        break;

                    case ViewSelect.DemodBitsViewUplink:
                        workingTraceUpdateSet = eventHandlersActiveUsChannelView;
                        workingRefreshSet = eventHandlersActiveUsChannelView1;
                        break;
                }

            }

            // Only the current view's controls are attached, so TraceUpdateAndRefreshOnView drives
            // just the displays on screen.
            foreach (var eventHandler in workingTraceUpdateSet)
                TraceUpdateEvent += eventHandler;

            foreach (var eventHandler in workingRefreshSet)
                RefreshEvent += eventHandler;
        }

		/// <summary>
		/// Draw Graphs and metrics.For each Views asks for update if 
		/// different from existing Traces and Results.
		/// </summary>
		protected override void DrawResults()
		{
            // The whole check and draw run while holding the measurement's SyncRoot. Both status
            // calls run before the test, so this container's flag is cleared on every pass even
            // when the measurement alone reports new data. When neither reports new data, nothing
            // is drawn.
            lock (m_parentMeas.SyncRoot)
            {
                bool measResultUpdate = m_parentMeas.GetStatusForUpdate();
                bool viewResultUpdate = GetStatusForUpdate();

                if (!measResultUpdate && !viewResultUpdate)
                {
                    return;
                }

                TraceUpdateAndRefreshOnView();

            } /* End lock. */
        }

		/// <summary>
		/// Connect Events as Initilize
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
		}

		/// <summary>
		/// Disconnect events as Dispose;
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
		}

		/// <summary>
		/// Subscribes the parameter change handlers through the manager passed in; the constructor
		/// supplies its own EventConnectionManager and adds the dirty flag handlers to it
		/// separately.
		/// </summary>
		private void ConnectEventsToMgr(EventConnectionManager eventConnectionMgr)
		{
			//deviceSelection
			eventConnectionMgr.Add(m_deviceSelection, deviceSelection_ValueChanged);

			//syncTypeMs
			eventConnectionMgr.Add(m_syncTypeMs, syncTypeMs_ValueChanged);

			//TxDiversityIqAxisRotationScpi
			eventConnectionMgr.Add(m_txDiversityIqAxisRotationScpi, TxDiversityIqAxisRotationScpi_ValueChanged);

			//ViewSwitch
			eventConnectionMgr.Add(m_ViewSwitch, ViewSwitch_ValueChanged);

			//ScrambleCodeMs
			eventConnectionMgr.Add(_dataDictionary.SafeGet<IIntParameter>("Scramble Code"), ScrambleCodeMs_ValueChanged);
		}
        #endregion
        

        #region On/Off Screen Resources Handling

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Shown containers prepare every created graph and table; hidden ones release them.
            base.OnVisibleChanged(e);
            // If we were made visible, prepare all the graphs.
            if (Visible)
            {
                PrepareResources();
            }
            // Otherwise, release all the graphs for the off screen saving of user space.
            else
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Covers every graph and demod bits table property that has been created, for all views
        /// and both devices, not only the active view.
        /// </summary>
        private void ReleaseResources()
        {
            if (EvmVsSymbolGraph != null)
            {
                EvmVsSymbolGraph.ReleaseResources();
            }
            if (MagErrorVsSymbolGraph != null)
            {
                MagErrorVsSymbolGraph.ReleaseResources();
            }
            if (PhaseErrorVsSymbolGraph != null)
            {
                PhaseErrorVsSymbolGraph.ReleaseResources();
            }

            if (CdpGraphForCdpCdeViewDownlink != null)
            {
                CdpGraphForCdpCdeViewDownlink.ReleaseResources();
            }
            if (CdpGraphForIqSymbolPolarViewDownlink != null)
            {
                CdpGraphForIqSymbolPolarViewDownlink.ReleaseResources();
            }

            if (CdpGraph != null)
            {
                CdpGraph.ReleaseResources();
            }
            if (CdpGraphIqPhase != null)
            {
                CdpGraphIqPhase.ReleaseResources();
            }

            if (CdpGraphForCdpMetricViewUplink != null)
            {
                CdpGraphForCdpMetricViewUplink.ReleaseResources();
            }
            if (CdpGraphForCdpCdeViewUplink != null)
            {
                CdpGraphForCdpCdeViewUplink.ReleaseResources();
            }
            if (CdpGraphForIqSymbolViewUplink != null)
            {
                CdpGraphForIqSymbolViewUplink.ReleaseResources();
            }

            if (CdeGraph != null)
            {
                CdeGraph.ReleaseResources();
            }
            if (CdeGraphIqPhase != null)
            {
                CdeGraphIqPhase.ReleaseResources();
            }

            if (CdpGraphDownlink != null)
            {
                CdpGraphDownlink.ReleaseResources();
            }
            if (SymbolPowerGraphDownlink != null)
            {
                SymbolPowerGraphDownlink.ReleaseResources();
            }
            if (DemodBitsTableDownlink != null)
            {
                DemodBitsTableDownlink.ReleaseResources();
            }

            if (SymbolPowerGraphUplink != null)
            {
                SymbolPowerGraphUplink.ReleaseResources();
            }

            if (DemodBitsTableUplink != null)
            {
                DemodBitsTableUplink.ReleaseResources();
            }

            if (SymbolPowerGraph != null)
            {
                SymbolPowerGraph.ReleaseResources();
            }

            if (SymbolPowerGraphForDemodBitsLongView != null)
            {
                SymbolPowerGraphForDemodBitsLongView.ReleaseResources();
            }

            if (IqPolarGraph != null)
            {
                IqPolarGraph.ReleaseResources();
            }

            if (DemodBitsTable != null)
            {
                DemodBitsTable.ReleaseResources();
            }
        }

        private void PrepareResources()
        {
            // Same set of controls as ReleaseResources, each checked for null.
            if (EvmVsSymbolGraph != null)
            {
                EvmVsSymbolGraph.PrepareResources();
            }
            if (MagErrorVsSymbolGraph != null)
            {
                MagErrorVsSymbolGraph.PrepareResources();
            }
            if (PhaseErrorVsSymbolGraph != null)
            {
                PhaseErrorVsSymbolGraph.PrepareResources();
            }

            if (CdpGraph != null)
            {
                CdpGraph.PrepareResources();
            }
            if (CdpGraphForCdpCdeViewDownlink != null)
            {
                CdpGraphForCdpCdeViewDownlink.PrepareResources();
            }
            if (CdpGraphForIqSymbolPolarViewDownlink != null)
            {
                CdpGraphForIqSymbolPolarViewDownlink.PrepareResources();
            }
            if (CdpGraphIqPhase != null)
            {
                CdpGraphIqPhase.PrepareResources();
            }
            if (CdpGraphForCdpMetricViewUplink != null)
            {
                CdpGraphForCdpMetricViewUplink.PrepareResources();
            }
            if (CdpGraphForCdpCdeViewUplink != null)
            {
                CdpGraphForCdpCdeViewUplink.PrepareResources();
            }
            if (CdpGraphForIqSymbolViewUplink != null)
            {
                CdpGraphForIqSymbolViewUplink.PrepareResources();
            }

            if (CdeGraph != null)
            {
                CdeGraph.PrepareResources();
            }
            if (CdeGraphIqPhase != null)
            {
                CdeGraphIqPhase.PrepareResources();
            }

            if (CdpGraphDownlink != null)
            {
                CdpGraphDownlink.PrepareResources();
            }
            if (SymbolPowerGraphDownlink != null)
            {
                SymbolPowerGraphDownlink.PrepareResources();
            }
            if (DemodBitsTableDownlink != null)
            {
                DemodBitsTableDownlink.PrepareResources();
            }

            if (SymbolPowerGraphUplink != null)
            {
                SymbolPowerGraphUplink.PrepareResources();
            }
            if (DemodBitsTableUplink != null)
            {
                DemodBitsTableUplink.PrepareResources();
            }

            if (SymbolPowerGraph != null)
            {
                SymbolPowerGraph.PrepareResources();
            }
            if (SymbolPowerGraphForDemodBitsLongView != null)
            {
                SymbolPowerGraphForDemodBitsLongView.PrepareResources();
            }

            if (IqPolarGraph != null)
            {
                IqPolarGraph.PrepareResources();
            }

            if (DemodBitsTable != null)
            {
                DemodBitsTable.PrepareResources();
            }
        }

        #endregion On/Off Screen Resources Handling

        /// <summary>
        /// Requests a draw on the next DrawResults pass; called after window, zoom and view
        /// changes.
        /// </summary>
        public void SetStatusForUpdate()
        {
            m_statusForUpdate = true;
        }

        /// <summary>
        /// Read-and-clear: returns true once per SetStatusForUpdate, and a further call without a
        /// new request returns false.
        /// </summary>
        public bool GetStatusForUpdate()
        {
            bool tmp = m_statusForUpdate;
            m_statusForUpdate = false;

            return tmp;
        }

        /// <summary>
        /// Builds the meas bar from m_parentMeas, which is why the measurement constructor assigns
        /// that field before calling this.
        /// </summary>
        private void InitializeComponent()
        {
            m_measBar = new CommonMeasBar(m_parentMeas, false, true, true);
            SuspendLayout();
            Controls.Add(m_measBar);
            Name = "CdpWcdmaViewContainer";
            ResumeLayout(false);
        }

        /// <summary>
        /// Both events are rewired per view by ConnectUpdateAndRefreshEventsDependingOnView, so
        /// their subscribers are the active view's controls.
        /// </summary>
        public event EventHandler TraceUpdateEvent;
        public event EventHandler RefreshEvent;

        /// <summary>
        /// Raises trace update once and refresh twice, first with "TraceResults" and then with
        /// "ScalarResults". Each refresh handler is therefore called once for each result kind
        /// after the trace handlers have run.
        /// </summary>
        public void TraceUpdateAndRefreshOnView()
        {
            if (TraceUpdateEvent != null)
            {
                TraceUpdateEvent(this, EventArgs.Empty);
            }

            if (RefreshEvent != null)
            {
                RefreshEvent(this, new RefreshEventArgs("TraceResults"));
                RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
            }
        }

 		private void DirtyFlag_ValueChanged_IqErrorView(object sender, EventArgs e)
        {
			// Shows or hides the dirty marker on the IQ error view's metrics panel to match the
			// DirtyMarker parameter, then repaints it. Nothing happens until that panel has been
			// created.
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				if (IqErrorMetrics != null)
				{
					IqErrorMetrics.IqErrMetrics.DirtyMarker.Visible = m_dirtyFlag.Value;
					IqErrorMetrics.IqErrMetrics.Invalidate(false);
				}
			});
        }

		private void DirtyFlag_ValueChanged_IqSymbolPolarViewDownlink(object sender, EventArgs e)
		{
			// Same update for the IQ symbol view's metrics panel; the uplink handler below targets
			// the same shared panel.
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				if (IqErrorMetricsForIqSymbolView != null)
				{
					IqErrorMetricsForIqSymbolView.IqErrMetrics.DirtyMarker.Visible = m_dirtyFlag.Value;
					IqErrorMetricsForIqSymbolView.IqErrMetrics.Invalidate(false);
				}
			});
		}

		private void DirtyFlag_ValueChanged_IqSymbolPolarViewUplink(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				if (IqErrorMetricsForIqSymbolView != null)
				{
					IqErrorMetricsForIqSymbolView.IqErrMetrics.DirtyMarker.Visible = m_dirtyFlag.Value;
					IqErrorMetricsForIqSymbolView.IqErrMetrics.Invalidate(false);
				}
			});
		}
    }
}
