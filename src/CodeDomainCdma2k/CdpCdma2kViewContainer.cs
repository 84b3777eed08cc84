/*
 * Displays CDMA2000 code domain results by hosting a measurement bar, a marker handler and up to
 * nine view objects, one of which is made active at a time according to the radio device parameter
 * (BTS or not) and the view-switch parameter. The constructor builds the bar and the downlink
 * CDP-and-metrics view, pulls typed parameters from the measurement's data dictionary, registers
 * value-changed handlers and then calls DoViewSwith to show the view matching the current
 * settings. Other views are created the first time they are selected and kept afterwards.
 * Front-panel key overrides open soft panels chosen from the active view and its current window.
 * DrawResults, under the measurement's SyncRoot lock, refreshes only the active view when the
 * measurement or this container has flagged an update.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Agilent.SA.Utils;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;

using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.Drawing;
using Agilent.SA.Plot.Sa70PlotCore;
using Agilent.SA.Plot.Sa70Plot;
using Agilent.SA.Graph.DrawEngine;
using Agilent.Sa.System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System.ComponentModel.Design.Serialization;
using System.Windows;
using System.Windows.Interop;
using Keysight.SA.Instrument.Data;
using System.Windows.Input;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Control for displaying multiple view types.
    /// </summary>
    [DesignerCategory("")]
    public class CdpCdma2kViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Preserves attributes when doing a retranslation
        /// </summary>
        private void InitializeComponent()
        {
            // Without a line like this, the currentView doesn't get the 'logmod' property set to Off
            // We need a line for each control we create.
            m_data["Average Counter"] = null;
            m_data["Average Number"] = null;
            m_data["Average State"] = null;

            m_measBar = new Cdma2kMeasBar(m_parentMeas, true, true, true);

            this.SuspendLayout();

            // create the measurement bar
            this.Controls.Add(m_measBar);

            this.Name = "CdpCdma2kViewContainer";

            this.ResumeLayout(false);
        }

        #region CalcMulticarrierSpeures

        /// <summary>
        /// A delegated used to start the Calculation Thread
        /// </summary>
        private delegate void CalcDelegate();

        #endregion

        #region DisplayDataUpdateMethod

        /// <summary>
        /// A delegated used to start the Display Data Thread
        /// </summary>
        private delegate void DisplayDataUpdateDelegate();

        #endregion

        #region Dispose

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when called through Dispose(true); the finalizer path
            // skips straight to the base call.
            if (disposing)
            {
                // The null check covers the case where no component container was ever assigned.
                if (components != null)
                {
                    components.Dispose();
                }
                // The marker handler is set to null inside this block, so a second Dispose call
                // skips the block and does not dispose the handler or the bar twice. The
                // measurement bar is disposed only inside this block, that is, only when a marker
                // handler exists.
                if (m_markerHandler != null)
                {
                    m_markerHandler.Dispose();
                    m_markerHandler = null;
                    // The bar's active-function selection is cleared before the bar itself is
                    // disposed, so the bar is not left pointing at a selected parameter while it
                    // tears down.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }
            }
            // The base class releases its own resources on both paths, after this class's members
            // are gone.
            base.Dispose(disposing);
        }
        #endregion // Dispose

        #region Boolean propertys

        /// <summary>
        /// Sets the screen annotation visibility and hides the metric labels 
        /// that are not used by this measurement.
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            // The value is forwarded to the base class, and then the same labels are hidden
            // whether the value is true or false, so turning annotation on never brings these
            // labels back. Only views that already exist are touched. A view created later keeps
            // its labels' own visibility until this property is set again.
            set
            {
                base.ScreenAnnotationVisible = value;


                // Views other than the downlink CDP-and-metrics view are null until first
                // selected, hence one null check per view.
                if (m_cdpAndMetricsViewDownlink != null)
                {
                    // In the downlink metrics panel the average-channel and maximum-channel labels
                    // are hidden.
                    m_cdpAndMetricsViewDownlink.CdpMetrics.CdpMetrics.LabelAvgCh.Visible = false;
                    m_cdpAndMetricsViewDownlink.CdpMetrics.CdpMetrics.LabelMaxCh.Visible = false;
                }
                if (m_cdpAndMetricsViewUplink != null)
                {
                    // The uplink metrics panel hides five labels: average channel, maximum
                    // channel, number of active channels and the two sync-channel labels.
                    m_cdpAndMetricsViewUplink.CdpMetrics.MetricsUplink.LabelAvgCh.Visible = false;
                    m_cdpAndMetricsViewUplink.CdpMetrics.MetricsUplink.LabelMaxCh.Visible = false;
                    m_cdpAndMetricsViewUplink.CdpMetrics.MetricsUplink.LabelNumOfActiveCh.Visible = false;
                    m_cdpAndMetricsViewUplink.CdpMetrics.MetricsUplink.LabelPsch.Visible = false;
                    m_cdpAndMetricsViewUplink.CdpMetrics.MetricsUplink.LabelSsch.Visible = false;
                }
                // The IQ error view is shared by both device types, so this one block covers
                // uplink and downlink.
                if (m_iqErrorView != null)
                {
                    m_iqErrorView.IqErrorMetrics.IqErrMetrics.LabelTDpch.Visible = false;
                    m_iqErrorView.IqErrorMetrics.IqErrMetrics.LabelTHSDpcch.Visible = false;
                }
                // Both IQ symbol polar views hide the same two labels as the IQ error view.
                if (m_iqSymbolPolarViewDownlink != null)
                {
                    m_iqSymbolPolarViewDownlink.IqErrorMetrics.IqErrMetrics.LabelTDpch.Visible = false;
                    m_iqSymbolPolarViewDownlink.IqErrorMetrics.IqErrMetrics.LabelTHSDpcch.Visible = false;
                }
                if (m_iqSymbolPolarViewUplink != null)
                {
                    m_iqSymbolPolarViewUplink.IqErrorMetrics.IqErrMetrics.LabelTDpch.Visible = false;
                    m_iqSymbolPolarViewUplink.IqErrorMetrics.IqErrMetrics.LabelTHSDpcch.Visible = false;
                }
            }
        }

        #endregion // Boolean propertys

        #region Privates

        /// <summary>
        /// Set from the constructor argument by a cast. Its SyncRoot guards DrawResults and its
        /// GetStatusForUpdate flag is read there. It stays null when the designer constructor is
        /// used.
        /// </summary>
        private CdpCdma2kMeasurement m_parentMeas = null;
        /// <summary>
        /// The measurement's data dictionary. Every parameter field below is fetched from it by
        /// name key, and InitializeComponent writes placeholder entries into it, so it must be set
        /// before InitializeComponent runs.
        /// </summary>
        private IDataDictionary m_data = null;
        private IContainer components = null;
        /// <summary>
        /// The update flag is raised by SetStatusForUpdate after window changes and zoom, and it is
        /// read and cleared by GetStatusForUpdate inside DrawResults. The field is volatile so that
        /// a write from one thread is seen by a read on another without a cached value.
        /// </summary>
        private volatile bool m_statusForUpdate = false;

        /// <summary>
        /// Created in InitializeComponent and also handed to the base class through MeasurementBar
        /// in the main constructor.
        /// </summary>
        private Cdma2kMeasBar m_measBar = null;
        /// <summary>
        /// Created in the constructor before Initialize, because AddDisplays and DoViewSwith call
        /// InitializeGraph on it for each view they create.
        /// </summary>
        private MarkerHandler m_markerHandler = null;  // handles all marker functionality

        /// <summary>
        /// This is the only view shared by both device types. DoViewSwith creates it in either
        /// branch, and the same object is reused after that.
        /// </summary>
        private IqErrorView m_iqErrorView = null;
        /// <summary>
        /// This is the only view created eagerly, in AddDisplays, and it is also DefaultView. All
        /// other view fields stay null until DoViewSwith first selects them.
        /// </summary>
        private CdpAndMetricsViewDownlink m_cdpAndMetricsViewDownlink = null;
        /// <summary>
        /// The uplink counterpart is created the first time the non-BTS branch of DoViewSwith
        /// selects CdpAndMetrics or falls through to its default case.
        /// </summary>
        private CdpAndMetricsViewUplink m_cdpAndMetricsViewUplink = null;
        private CdpAndCdeViewDownlink m_cdpAndCdeViewDownlink = null;
        private CdpAndCdeViewUplink m_cdpAndCdeViewUplink = null;
        private DemodBitsViewDownlink m_demodBitsViewDownlink = null;
        private DemodBitsViewUplink m_demodBitsViewUplink = null;
        private IqSymbolPolarViewDownlink m_iqSymbolPolarViewDownlink = null;
        private IqSymbolPolarViewUplink m_iqSymbolPolarViewUplink = null;

        private IIntParameter     m_presetThreshold = null; //for multicarrier measurement

        /// <summary>
        /// IsBase reads this value, and that selects between the downlink and uplink views
        /// throughout the class. Its change event triggers DoViewSwith.
        /// </summary>
        private IEnumParameter<RadioDevice> m_deviceSelection = null; // base station or mobile

        /// <summary>
        /// Read by measType_ValueChanged to choose dB or dBm as the suffix on the code-domain
        /// reference-value parameters.
        /// </summary>
        private IEnumParameter m_measType = null;
        private IEnumParameter m_syncTypeBs = null;
        private IDoubleParameter m_longCodeMaskMs = null;
        /// <summary>
        /// Its change event is routed through codeQOF_ValueChanged.
        /// </summary>
        private IIntParameter    m_walshCodeQOF= null;

        private IDoubleParameter m_activeSetThreshold = null; //for multicarrier measurement
        private IBooleanParameter m_activeSetThresholdAuto = null; //for multicarrier measurement

        // Measurement Parameters
        private IBooleanParameter m_chipPowerComposite = null;   // Chip Power: Default: false;  possible values False, True

        // From IDisplayContext
        private IIntParameter m_baseCodeLength = null;

        private IEnumParameter m_baseCodeLengthFP = null;

        private IEnumParameter m_codeOrder = null;

        private IBooleanParameter m_consolidatedMarker = null;

        #region Units
        //DisplayParameter
        private IEnumParameter m_ViewSwitch = null;
        private IIntParameter m_ViewSwitchNum = null;

        /// <summary>
        /// The symbol-trace Y-scale parameters come in sets of four for each trace (scale per
        /// division, reference value, reference position, auto-scale). Each is fetched by joining a
        /// prefix key with a trace key, and GetAmplitudeParameters builds the same joined keys.
        /// </summary>
        private IDoubleParameter m_yScaleDivMagError = null;
        private IDoubleParameter m_yScaleDivPhaseError = null;
        private IDoubleParameter m_yScaleDivSymbolEvm = null;
        private IDoubleParameter m_yScaleDivSymbolPower1 = null;
        private IDoubleParameter m_yScaleDivSymbolPower2 = null;
        private IDoubleParameter m_yScaleRefMagError = null;
        private IDoubleParameter m_yScaleRefPhaseError = null;
        private IDoubleParameter m_yScaleRefSymbolEvm = null;
        private IDoubleParameter m_yScaleRefSymbolPower1 = null;
        private IDoubleParameter m_yScaleRefSymbolPower2 = null;
        private IEnumParameter m_yScaleRefPosMagError = null;
        private IEnumParameter m_yScaleRefPosPhaseError = null;
        private IEnumParameter m_yScaleRefPosSymbolEvm = null;
        private IEnumParameter m_yScaleRefPosSymbolPower1 = null;
        private IEnumParameter m_yScaleRefPosSymbolPower2 = null;
        private IBooleanParameter m_yScaleAutoMagError = null;
        private IBooleanParameter m_yScaleAutoPhaseError = null;
        private IBooleanParameter m_yScaleAutoSymbolEvm = null;
        private IBooleanParameter m_yScaleAutoSymbolPower1 = null;
        private IBooleanParameter m_yScaleAutoSymbolPower2 = null;

        /// <summary>
        /// There is one code-domain power set per view's CDP graph. By GetAmplitudeParameters, 1 is
        /// CDP-and-metrics, 2 is CDP-and-CDE, 3 is IQ symbol polar and 4 is demod bits. The error
        /// set belongs to the CDE graph. These have no reference-position or auto-scale parameters.
        /// </summary>
        private IDoubleParameter m_yScaleDivCodeDomainPower1 = null;
        private IDoubleParameter m_yScaleDivCodeDomainPower2 = null;
        private IDoubleParameter m_yScaleDivCodeDomainPower3 = null;
        private IDoubleParameter m_yScaleDivCodeDomainPower4 = null;
        private IDoubleParameter m_yScaleDivCodeDomainError = null;
        private IDoubleParameter m_yScaleRefCodeDomainPower1 = null;
        private IDoubleParameter m_yScaleRefCodeDomainPower2 = null;
        private IDoubleParameter m_yScaleRefCodeDomainPower3 = null;
        private IDoubleParameter m_yScaleRefCodeDomainPower4 = null;
        private IDoubleParameter m_yScaleRefCodeDomainError = null;

        /// <summary>
        /// The X-scale parameters mirror the symbol-trace Y-scale sets: four parameters for each of
        /// the same five traces. There are no code-domain entries.
        /// </summary>
        private IDoubleParameter m_xScaleDivMagError = null;
        private IDoubleParameter m_xScaleDivPhaseError = null;
        private IDoubleParameter m_xScaleDivSymbolEvm = null;
        private IDoubleParameter m_xScaleDivSymbolPower1 = null;
        private IDoubleParameter m_xScaleDivSymbolPower2 = null;
        private IDoubleParameter m_xScaleRefMagError = null;
        private IDoubleParameter m_xScaleRefPhaseError = null;
        private IDoubleParameter m_xScaleRefSymbolEvm = null;
        private IDoubleParameter m_xScaleRefSymbolPower1 = null;
        private IDoubleParameter m_xScaleRefSymbolPower2 = null;
        private IEnumParameter m_xScaleRefPosMagError = null;
        private IEnumParameter m_xScaleRefPosPhaseError = null;
        private IEnumParameter m_xScaleRefPosSymbolEvm = null;
        private IEnumParameter m_xScaleRefPosSymbolPower1 = null;
        private IEnumParameter m_xScaleRefPosSymbolPower2 = null;
        private IBooleanParameter m_xScaleAutoMagError = null;
        private IBooleanParameter m_xScaleAutoPhaseError = null;
        private IBooleanParameter m_xScaleAutoSymbolEvm = null;
        private IBooleanParameter m_xScaleAutoSymbolPower1 = null;
        private IBooleanParameter m_xScaleAutoSymbolPower2 = null;

        /// <summary>
        /// These two are fetched with literal keys rather than through a name-string class.
        /// </summary>
        private IBooleanParameter m_ifGainAutoState = null;
        private IBooleanParameter m_ifGainOnOff = null;

        #endregion

        #region View Accessors
        /// <summary>
        /// Access the CDP, CPICH & Cdma2k Metrics View singleton (Downlink)
        /// </summary>
        public CdpAndMetricsViewDownlink ViewCdpAndMetricsDownlink
        {
            // Apart from this downlink CDP-and-metrics view, each accessor returns null until
            // DoViewSwith has created its view. Callers must check for null.
            get { return m_cdpAndMetricsViewDownlink; }
        }

        /// <summary>
        /// Access the CDP, CPICH & Cdma2k Metrics View singleton (Uplink)
        /// </summary>
        public CdpAndMetricsViewUplink ViewCdpAndMetricsUplink
        {
            get { return m_cdpAndMetricsViewUplink; }
        }

        /// <summary>
        /// Access the CDP CDP & CDE View singleton (Downlink)
        /// </summary>
        public CdpAndCdeViewDownlink ViewCdpAndCdeDownlink
        {
            get { return m_cdpAndCdeViewDownlink; }
        }

        /// <summary>
        /// Access the CDP CDP & CDE View singleton (Uplink)
        /// </summary>
        public CdpAndCdeViewUplink ViewCdpAndCdeUplink
        {
            get { return m_cdpAndCdeViewUplink; }
        }

        /// <summary>
        /// Access the Iq Error View
        /// </summary>
        public IqErrorView ViewIqError
        {
            // This is the same IqErrorView object whether the device is BTS or not.
            get { return m_iqErrorView; }
        }


        /// <summary>
        /// Access the Iq Symbol Polar View singleton (Downlink)
        /// </summary>
        public IqSymbolPolarViewDownlink ViewIqSymbolPolarDownlink
        {
            get { return m_iqSymbolPolarViewDownlink; }
        }

        /// <summary>
        /// Access the Iq Symbol Polar View singleton (Uplink)
        /// </summary>
        public IqSymbolPolarViewUplink ViewIqSymbolPolarUplink
        {
            get { return m_iqSymbolPolarViewUplink; }
        }


        /// <summary>
        /// Access the Demod Bits View singleton (Downlink)
        /// </summary>
        public DemodBitsViewDownlink ViewDemodBitsDownlink
        {
            get { return m_demodBitsViewDownlink; }
        }

        /// <summary>
        /// Access the Demod Bits View singleton (Uplink)
        /// </summary>
        public DemodBitsViewUplink ViewDemodBitsUplink
        {
            get { return m_demodBitsViewUplink; }
        }

        #endregion


        #region Constants

        /// <summary>
        /// Number of views displayed in this measurement.
        /// </summary>
        public const int NUM_OF_VIEWS = 5;

        /// <summary>
        /// Base code length for uplink view
        /// </summary>
        public const int BASE_CODE_LENGTH_UPLINK = 32;

        #endregion // Constants

        #endregion // Privates

        #region Constructor

        /// <summary>
        /// Default Constructor.  Used by windows forms editor.
        /// </summary>
        public CdpCdma2kViewContainer()
        {
            // Only InitializeComponent runs here. No parameters, views, marker handler or event
            // handlers are set up.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor used for the Code Domain Power measurement.
        /// </summary>
        /// <param name="theMeas">The measurement that will be drawn.</param>
        public CdpCdma2kViewContainer(IMeasurement theMeas, IApplicationView parentView)
            :base(theMeas, parentView)
        { 
            // The cast throws InvalidCastException if the measurement is not a
            // CdpCdma2kMeasurement. The dictionary is taken from it before InitializeComponent,
            // which writes entries into m_data.
            m_parentMeas = (CdpCdma2kMeasurement)theMeas;
            m_data = ((IDataContainer)m_parentMeas).DataDictionary;

            // InitializeComponent creates m_measBar, so it must come before the bar is assigned to
            // MeasurementBar.
            InitializeComponent();

            MeasurementBar = m_measBar;

            UpdateAssociations();

            // The marker handler must exist before Initialize runs, because AddDisplays registers
            // the first view's graph with it.
            m_markerHandler = new MarkerHandler(m_data, this, m_parentMeas);

            // initialize user control
            Initialize();

            // initialize data objects, settings and associations
            InitializeDataObject();
            // The parameter fields are filled by InitializeDataObject above, so they are non-null
            // by the time the event registration below hands them to the connection manager.
            InitializeDisplayContext();
            // Four value-changed handlers are registered here. The measurement bar's own handlers
            // are connected right after, by the following call.
            ConnectEventsToMgr(this.EventConnectionManager);

            // This causes the events to be connected after they have been loaded.
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);

            // AddDisplays always activated the downlink CDP-and-metrics view. This call replaces
            // it with the view matching the current device and view-switch values, which needs
            // m_deviceSelection and m_ViewSwitch, both fetched above.
            DoViewSwith();

        } // end constructor


        /// <summary>
        /// Initialize this view.
        /// </summary>
        private void Initialize()
        {
            // Sets the frequency panel as the current soft-panel context with automatic panel
            // control on.
            CreateSoftPanels();

            HookSoftPanels();

            // Creates, names, registers and activates the downlink CDP-and-metrics view.
            AddDisplays();

            // set up the default keys, etc
            TerminationProvider = new Cdma2kTerminationProvider(m_data);
            // The default panel uses the same activation info as CreateSoftPanels and
            // ProcessFrequencyKey: the frequency panel with the measurement and two flags.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo),
                new object[] { Measurement, true, false });

            // The default view is the downlink view even for a non-BTS device. The constructor's
            // later DoViewSwith call selects the actual view.
            DefaultView = m_cdpAndMetricsViewDownlink;
        }

        /// <summary>
        /// Called to initialize the Data Dictionary items needed for this control
        /// </summary>
        private void InitializeDataObject()
        {
            // Each line pulls one typed parameter from the dictionary by its name key. The generic
            // type given to SafeGet decides which interface the field holds.
            m_presetThreshold = m_data.SafeGet<IIntParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.PresetThreshold);
            // The device parameter uses a literal key and a typed enum interface, so its Value
            // compares directly against RadioDevice members in IsBase.
            m_deviceSelection = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            m_measType = m_data.SafeGet<IEnumParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.MeasType);
            m_syncTypeBs = m_data.SafeGet<IEnumParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.SyncTypeBs);
            m_longCodeMaskMs = m_data.SafeGet<IDoubleParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.LongCodeMask);
            m_walshCodeQOF = m_data.SafeGet<IIntParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.WalshCodeQOF);

            m_activeSetThreshold = m_data.SafeGet<IDoubleParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.ActiveSetThreshold);
            m_activeSetThresholdAuto = m_data.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.ActiveSetThresholdAuto);

            // Measurement Parameters
            m_chipPowerComposite = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.ChipPowerComposite);

            // From IDisplayContext
            m_baseCodeLength    = m_data.SafeGet<IIntParameter>(DisplayNameStrings.BaseCodeLength);

            m_baseCodeLengthFP  = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.BaseCodeLengthFP);

            m_codeOrder = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.CodeOrder);

            m_consolidatedMarker = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.ConsolidatedMarker);

            // The IF gain auto-state and on/off parameters are fetched here alongside the others.
            m_ifGainAutoState = m_data.SafeGet<IBooleanParameter>("IFGainAuto");
            m_ifGainOnOff     = m_data.SafeGet<IBooleanParameter>("IFGain");


            // The display parameters, including m_ViewSwitch, are fetched last. DoViewSwith,
            // DrawResults and the scaling methods all depend on m_ViewSwitch being set.
            InitializeDisplayParameters();

        }   // end InitializeDataObject

        /// <summary>
        /// Initializes the data objects associated with the DisplayContext
        /// </summary>
        private void InitializeDisplayContext()
        {

        }   // end InitializeDisplayContext

        /// <summary>
        /// initialize properties with data objects in the dictionary
        /// </summary>
        private void InitializeDisplayParameters()
        {
            // The selected view is stored as an enum parameter whose Value is cast to ViewSelect
            // (or int in DrawResults) wherever the active view is chosen.
            m_ViewSwitch = m_data.SafeGet<IEnumParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.ViewSwitch);
            m_ViewSwitchNum = m_data.SafeGet<IIntParameter>(Agilent.SA.Measurements.CodeDomainCdma2k.NameStrings.ViewSwitchNum);

            // The key is the prefix key followed by the trace key. For example, YScaleDiv joined
            // with MagErrorInSymbol gives the per-division parameter of the magnitude-error trace.
            // Changing either key string changes which parameter every lookup of that pair finds.
            m_yScaleDivMagError     = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.MagErrorInSymbol);
            m_yScaleDivPhaseError   = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.PhaseErrorInSymbol);
            m_yScaleDivSymbolEvm    = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.EvmInSymbol);
            m_yScaleDivSymbolPower1 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower1);
            m_yScaleDivSymbolPower2 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower2);
            
            m_yScaleRefMagError     = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.MagErrorInSymbol);
            m_yScaleRefPhaseError   = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.PhaseErrorInSymbol);
            m_yScaleRefSymbolEvm    = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.EvmInSymbol);
            m_yScaleRefSymbolPower1 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower1);
            m_yScaleRefSymbolPower2 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower2);

            m_yScaleRefPosMagError     = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.MagErrorInSymbol);
            m_yScaleRefPosPhaseError   = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol);
            m_yScaleRefPosSymbolEvm    = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.EvmInSymbol);
            m_yScaleRefPosSymbolPower1 = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower1);
            m_yScaleRefPosSymbolPower2 = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower2);

            m_yScaleAutoMagError    = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.MagErrorInSymbol);
            m_yScaleAutoPhaseError  = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.PhaseErrorInSymbol);
            m_yScaleAutoSymbolEvm   = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.EvmInSymbol);
            m_yScaleAutoSymbolPower1 = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower1);
            m_yScaleAutoSymbolPower2 = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower2);

            // Code-domain keys follow the same prefix-plus-trace rule. The reference-value
            // parameters fetched here are the ones whose unit suffix measType_ValueChanged
            // rewrites.
            m_yScaleDivCodeDomainPower1 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower1);
            m_yScaleDivCodeDomainPower2 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower2);
            m_yScaleDivCodeDomainPower3 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower3);
            m_yScaleDivCodeDomainPower4 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower4);
            m_yScaleDivCodeDomainError  = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainError);
            m_yScaleRefCodeDomainPower1 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower1);
            m_yScaleRefCodeDomainPower2 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower2);
            m_yScaleRefCodeDomainPower3 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower3);
            m_yScaleRefCodeDomainPower4 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower4);
            m_yScaleRefCodeDomainError  = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainError);

            // The X-scale keys use the X prefixes with the same five symbol-trace keys as the
            // Y-scale block.
            m_xScaleDivMagError     = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.MagErrorInSymbol);
            m_xScaleDivPhaseError   = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.PhaseErrorInSymbol);
            m_xScaleDivSymbolEvm    = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.EvmInSymbol);
            m_xScaleDivSymbolPower1 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower1);
            m_xScaleDivSymbolPower2 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower2);
            
            m_xScaleRefMagError     = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.MagErrorInSymbol);
            m_xScaleRefPhaseError   = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.PhaseErrorInSymbol);
            m_xScaleRefSymbolEvm    = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.EvmInSymbol);
            m_xScaleRefSymbolPower1 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower1);
            m_xScaleRefSymbolPower2 = m_data.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower2);

            m_xScaleRefPosMagError     = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.MagErrorInSymbol);
            m_xScaleRefPosPhaseError   = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol);
            m_xScaleRefPosSymbolEvm    = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.EvmInSymbol);
            m_xScaleRefPosSymbolPower1 = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower1);
            m_xScaleRefPosSymbolPower2 = m_data.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower2);

            m_xScaleAutoMagError    = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.MagErrorInSymbol);
            m_xScaleAutoPhaseError  = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.PhaseErrorInSymbol);
            m_xScaleAutoSymbolEvm   = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.EvmInSymbol);
            m_xScaleAutoSymbolPower1 = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower1);
            m_xScaleAutoSymbolPower2 = m_data.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower2);

        }   // end InitializeDisplayParameters

        #endregion Constructor

        #region Initialization

        /// <summary>
        /// Instructs the soft panels about what to display
        /// </summary>
        private void CreateSoftPanels()
        {
            // Initialize SoftPanel
            SetSoftPanelAutoControl(true);
            // Automatic soft-panel control is switched on before the frequency panel is set as the
            // starting context.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo),
                new object[] { Measurement, true, false }));
        }

        /// <summary>
        /// Connect to the events of the softpanel
        /// </summary>
        private void HookSoftPanels()
        {
        }

        /// <summary>
        /// Set the default display
        /// </summary>
        private void AddDisplays()
        {
            // Each view is created the same way: construct with the measurement and the shared
            // event connection manager, set ViewName from NameStrings, then register its graph
            // with the marker handler. DoViewSwith repeats this pattern for the lazily created
            // views.
            m_cdpAndMetricsViewDownlink = new CdpAndMetricsViewDownlink(m_parentMeas, this.EventConnectionManager);
            m_cdpAndMetricsViewDownlink.ViewName = NameStrings.CdpAndMetricsViewDownlink;
            m_markerHandler.InitializeGraph(m_cdpAndMetricsViewDownlink);
            // The view is made active immediately so the container shows something before
            // DoViewSwith runs.
            ActiveView(m_cdpAndMetricsViewDownlink);
        } // end AddDisplays
        #endregion // Initialization

        #region Override

        #region Keypress handlers

        /// <summary>
        /// Setup Frequency softkey.
        /// </summary>

        protected override void ProcessFrequencyKey()
        {
            // The Frequency key reopens the same frequency panel that CreateSoftPanels and
            // DefaultPanel use.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo),
                new object[] { Measurement, true, false }));
        }

        /// <summary>
        /// Connect to View
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            // Any selected active function is cleared before the view/display panel opens, so a
            // parameter chosen on another panel does not stay active there.
            ActiveFunction.SelectedObject = null;
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpViewDisplayPanelInfo), new object[] 
                { _dataDictionary, this}));
        }

        /// <summary>
        /// Called when the BW (Vid BW) key is pressed
        /// </summary>
        protected override void ProcessBWKey()
        {
            // The bandwidth key shows only a blank panel titled with the bandwidth resource. The
            // numeric argument is passed through unchanged.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.BandWidth, 0x6698}));             // 26264
        } // end ProcessBWKey

        /// <summary>
        /// Called when the trace key is pressed
        /// </summary>
        protected override void ProcessTraceKey()
        {
            // The trace key likewise shows a blank panel, titled with the trace/detector resource.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.TraceDetector, 0x666F}));         // 26223
        } // end ProcessTraceKey

        /// <summary>
        /// Connect to Meas setup
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
                // The measurement is passed with an as-cast, which yields null rather than
                // throwing if the measurement is of another type.
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), 
                    new object[] { _dataDictionary, Measurement as CdpCdma2kMeasurement }));

        } // end ProcessMeasSetupKey

        #region Marker keys

        /// <summary>
        /// Marker key was pressed
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            // this method is called whenever the 'Marker' skey is pressed in the key context
            // it performs a preset marker operation
            m_markerHandler.MarkerHKeyPressed();
        } 

        /// <summary>
        /// The 'MarkerTo' key was pressed.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            // Each marker-related key is handled entirely by the marker handler. This container
            // does not change soft-panel context for them.
            m_markerHandler.MarkerToHKeyPressed();
        }
        
        /// <summary>
        /// 'Peak Search' key was pressed.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            m_markerHandler.PeakSearchHKeyPressed();
        } 


        /// <summary>
        /// 'Marker Function' key was pressed.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            m_markerHandler.MarkerFunctionHKeyPressed();
        } 

        #endregion

        /// <summary>
        /// 'Span' key was pressed.
        /// </summary>
        protected override void ProcessSpanKey()
        {
            // The Span key does not have a fixed panel. SetContextXScaling picks one from the
            // active view and its current window.
            SetContextXScaling();
        } // end ProcessSpanKey

        /// <summary>
        /// Amplitude key was pressed.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // The amplitude panel receives this container, whose internal GetAmplitudeParameters
            // and GetHelpContext resolve the Y-scale parameters and help ids for the current view
            // and window.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpAmplitudeYScalePanelInfo), new object[] 
                { this }));
        }

        /// <summary>
        /// Called when the 'Trigger' key is pressed
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // The trigger panel gets the measurement dictionary and a true flag.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] 
                {m_data,true}));    
        }

        /// <summary>
        /// Sweep Key was hit
        /// </summary>
        protected override void ProcessSweepKey()
        {
            // The sweep panel gets the dictionary and the name of a pausing flag along with its
            // two key codes.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), new object[] 
                { _dataDictionary,"m_isPausing", 0x6694, 0x6695})); //keycode 26260,26261
        }

        /// <summary>
        /// The base call moves to the next window first, so CurrentWindow already points at the new
        /// window when the scale panels are rebuilt and the demod bits table is resized.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            ResetXYScaleMenu();
            CheckAndResizeDemodBitsTable();

            // If the view-settings panel is showing, it is backed out and reopened so its contents
            // are rebuilt for the newly selected window. Any other panel is left as it is.
            ViewSettingsPanelInfo panel = this.PanelBase.CurrentContextInfo as ViewSettingsPanelInfo;
            if (panel!=null)
            {
                this.PanelBase.Previous();
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewSettingsPanelInfo), new object[]
                {
                    _dataDictionary, this
                }));
            }

            // Forces the next DrawResults to refresh the active view even if the measurement has
            // no new data, because the window layout changed.
            SetStatusForUpdate();
        }

        /// <summary>
        /// When zoom key is pressed.
        /// </summary>
        protected override void ProcessZoomKey()
        {
            // Zoom changes window sizes, so the demod bits table is resized after the base zoom
            // and a redraw is requested.
            base.ProcessZoomKey();

            CheckAndResizeDemodBitsTable();
            SetStatusForUpdate();
        }
        #endregion // Keypress handlers
        #endregion // Override

        /// <summary>
        /// Returns true only when the device is BTS. Every other RadioDevice value selects the
        /// uplink-side views and windows.
        /// </summary>
        private bool IsBase()
        {
            if (m_deviceSelection.Value == RadioDevice.BTS)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reset the Amplititude Menu condition when the window is changed
        /// </summary>
        private void ResetXYScaleMenu()
        {
            // The method has two passes. First, if an X-scale-style panel is showing, it is
            // replaced through SetContextXScaling, because the new window may need a different
            // panel type. Then the current context is read again, since that call may have swapped
            // it, and the new panel is refreshed. If no X-scale-style panel was showing, the soft
            // panel is left alone.
            SoftPanelInfo currentSoftPanelInfo = this.PanelBase.CurrentContextInfo;

            if(currentSoftPanelInfo != null)
            {
                XScalePanelInfo    cdmaXScalePanel          = currentSoftPanelInfo as XScalePanelInfo;
                CodeSpanPanelInfo  cdmaCodeSpanPanel        = currentSoftPanelInfo as CodeSpanPanelInfo;
                XScaleBlankPanelInfo xScaleBlankPanel       = currentSoftPanelInfo as XScaleBlankPanelInfo;

                //update softpanel
                if (cdmaXScalePanel != null || cdmaCodeSpanPanel!=null || xScaleBlankPanel!=null)
                {
                    SetContextXScaling();
                }

                //update data
                currentSoftPanelInfo = this.PanelBase.CurrentContextInfo;
                // The panel type is re-checked because SetContextXScaling may have replaced the
                // panel. For example, a code-span panel becomes an XScalePanelInfo when the window
                // moves from a CDP graph to a symbol-power graph.
                cdmaXScalePanel = currentSoftPanelInfo as XScalePanelInfo;
                cdmaCodeSpanPanel = currentSoftPanelInfo as CodeSpanPanelInfo;
                xScaleBlankPanel = currentSoftPanelInfo as XScaleBlankPanelInfo;

                // An X-scale panel rebinds its keys to the parameters of the current window.
                if (cdmaXScalePanel != null)
                {
                    cdmaXScalePanel.SetContextXScaling();
                }

                if (cdmaCodeSpanPanel != null)
                {
                    // A code-span panel refreshes its displayed values.
                    cdmaCodeSpanPanel.Update();
                }
            }

            // The amplitude panel is rebound to its current page so its keys follow the newly
            // current window. If the panel's active function had the same name as the reference
            // value or scale-per-division parameter, it is pointed at the info's current object of
            // that name, so editing continues on the rebound parameter.
            if (this.PanelBase.CurrentContext is CommonSoftPanel && this.PanelBase.CurrentContextInfo is CdpAmplitudeYScalePanelInfo)
            {
                CommonSoftPanel panel = this.PanelBase.CurrentContext as CommonSoftPanel;

                CdpAmplitudeYScalePanelInfo info = panel.CurrentSoftPanelInfo as CdpAmplitudeYScalePanelInfo;
                info.BindPanel(panel, info.CurrentPage);

                if (info.RefValue.Name == panel.CurrentActiveFunction.Name)
                    info.ActiveFunction = info.RefValue;

                if (info.ScalePerDiv.Name == panel.CurrentActiveFunction.Name)
                    info.ActiveFunction = info.ScalePerDiv;
            }        
        } // end ResetXYScaleMenu
        
        /// <summary>
        /// Sets every key in the collection back to the Normal state, clearing any selected or
        /// highlighted state.
        /// </summary>
        private void ResetNButtonCollection(OneOfNButtonCollection buttonCollection)
        {
            foreach (SoftKey key in buttonCollection)
            {
                key.KeyState = SoftKeyStates.Normal;
            }
        }

        /// <summary>
        /// All four outputs start as null and are filled only when the active view and its current
        /// window match a branch. CDP and CDE graphs get only a reference value and scale per
        /// division. Symbol-trace graphs also get a reference position and auto-scale. For example,
        /// the IqError view with its phase-error graph current returns the four PhaseErrorInSymbol
        /// parameters. Any other window, such as a metrics panel, returns four nulls, so callers
        /// must handle null.
        /// </summary>
        internal virtual void GetAmplitudeParameters(out INumericParameter refVal,
            out INumericParameter scaleDiv, out IEnumParameter refPos, out IBooleanParameter autoScale)
        {
            refVal = null;
            scaleDiv = null;
            refPos = null;
            autoScale = null;
            // A ViewSwitch value that matches none of the five cases leaves every output null.
            switch ((ViewSelect)m_ViewSwitch.Value)
            {
                case ViewSelect.CdpAndMetrics:
                    // Since && binds tighter than ||, this reads as (BTS and the downlink window
                    // is the CDP graph) or (not BTS and the uplink window is its IQ-phase CDP
                    // graph). The same shape is used in every branch below.
                    if (IsBase() && m_cdpAndMetricsViewDownlink.CurrentWindow == m_cdpAndMetricsViewDownlink.CdpGraph
                        || !IsBase() && m_cdpAndMetricsViewUplink.CurrentWindow == m_cdpAndMetricsViewUplink.CdpGraphIqPhase)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower1);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower1);
                    }
                    break;
                case ViewSelect.CdpAndCde:
                    if (IsBase() && m_cdpAndCdeViewDownlink.CurrentWindow == m_cdpAndCdeViewDownlink.CdpGraph
                        || !IsBase() && m_cdpAndCdeViewUplink.CurrentWindow == m_cdpAndCdeViewUplink.CdpGraphIqPhase)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower2);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower2);
                    }
                    else if (IsBase() && m_cdpAndCdeViewDownlink.CurrentWindow == m_cdpAndCdeViewDownlink.CdeGraph
                        || !IsBase() && m_cdpAndCdeViewUplink.CurrentWindow == m_cdpAndCdeViewUplink.CdeGraphIqPhase)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainError);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainError);
                    }
                    break;
                // The IQ error view exists once for both device types, so its branches do not test
                // IsBase.
                case ViewSelect.IqError:
                    if (m_iqErrorView.CurrentWindow == m_iqErrorView.MagErrorVsSymbolGraph)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.MagErrorInSymbol);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.MagErrorInSymbol);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.MagErrorInSymbol);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.MagErrorInSymbol);
                    }
                    else if (m_iqErrorView.CurrentWindow == m_iqErrorView.PhaseErrorVsSymbolGraph)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.PhaseErrorInSymbol);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.PhaseErrorInSymbol);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.PhaseErrorInSymbol);
                    }
                    else if (m_iqErrorView.CurrentWindow == m_iqErrorView.EvmVsSymbolGraph)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.EvmInSymbol);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.EvmInSymbol);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.EvmInSymbol);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.EvmInSymbol);
                    }
                    break;
                // The polar view's CDP graph uses code-domain set 3. Its symbol-power graph uses
                // symbol-power set 1 and so also returns a reference position and auto-scale.
                case ViewSelect.IqSymPolor:
                    if (IsBase() && m_iqSymbolPolarViewDownlink.CurrentWindow == m_iqSymbolPolarViewDownlink.CdpGraph
                        || !IsBase() && m_iqSymbolPolarViewUplink.CurrentWindow == m_iqSymbolPolarViewUplink.CdpGraphIqPhase)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower3);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower3);
                    }
                    else if (IsBase() && m_iqSymbolPolarViewDownlink.CurrentWindow == m_iqSymbolPolarViewDownlink.SymbolPowerGraph
                        || !IsBase() && m_iqSymbolPolarViewUplink.CurrentWindow == m_iqSymbolPolarViewUplink.SymbolPowerGraph)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower1);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower1);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower1);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower1);
                    }
                    break;

                // The demod bits view uses code-domain set 4 for its CDP graph and symbol-power
                // set 2 for its symbol-power graph. The table window matches neither and returns
                // nulls.
                case ViewSelect.DemodBits:
                    if (IsBase() && m_demodBitsViewDownlink.CurrentWindow == m_demodBitsViewDownlink.CdpGraph
                        || !IsBase() && m_demodBitsViewUplink.CurrentWindow == m_demodBitsViewUplink.CdpGraphIqPhase)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower4);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower4);
                    }
                    else if (IsBase() && m_demodBitsViewDownlink.CurrentWindow == m_demodBitsViewDownlink.SymbolPowerGraph
                        || !IsBase() && m_demodBitsViewUplink.CurrentWindow == m_demodBitsViewUplink.SymbolPowerGraph)
                    {
                        refVal = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower2);
                        scaleDiv = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower2);
                        refPos = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower2);
                        autoScale = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower2);
                    }
                    break;
            }
        }

        /// <summary>
        /// This parallels GetAmplitudeParameters branch for branch but returns literal help ids.
        /// Every output starts at zero, and zero remains wherever a window has no such control.
        /// Auto-scaling and reference-position ids are set only for the symbol-trace windows,
        /// matching where GetAmplitudeParameters returns those parameters.
        /// </summary>
        internal virtual void GetHelpContext(out int refValue, out int autoScaling, out int refPos,
            out int scalePerDiv)
        {
            refValue = 0;
            refPos = 0;
            autoScaling = 0;
            scalePerDiv = 0;
            // An unknown ViewSwitch value returns four zeros.
            switch ((ViewSelect)m_ViewSwitch.Value)
            {
                case ViewSelect.CdpAndMetrics:
                    if (IsBase() && m_cdpAndMetricsViewDownlink.CurrentWindow == m_cdpAndMetricsViewDownlink.CdpGraph
                        || !IsBase() && m_cdpAndMetricsViewUplink.CurrentWindow == m_cdpAndMetricsViewUplink.CdpGraphIqPhase)
                    {
                        refValue = 26180;
                        scalePerDiv = 26192;
                    }
                    break;
                case ViewSelect.CdpAndCde:
                    if (IsBase() && m_cdpAndCdeViewDownlink.CurrentWindow == m_cdpAndCdeViewDownlink.CdpGraph
                        || !IsBase() && m_cdpAndCdeViewUplink.CurrentWindow == m_cdpAndCdeViewUplink.CdpGraphIqPhase)
                    {
                        refValue = 26181;
                        scalePerDiv = 26193;
                    }
                    else if (IsBase() && m_cdpAndCdeViewDownlink.CurrentWindow == m_cdpAndCdeViewDownlink.CdeGraph
                        || !IsBase() && m_cdpAndCdeViewUplink.CurrentWindow == m_cdpAndCdeViewUplink.CdeGraphIqPhase)
                    {
                        refValue = 26182;
                        scalePerDiv = 26194;
                    }
                    break;
                case ViewSelect.IqError:
                    if (m_iqErrorView.CurrentWindow == m_iqErrorView.MagErrorVsSymbolGraph)
                    {
                        refValue = 26183;
                        autoScaling = 26210;
                        scalePerDiv = 26195;
                        refPos = 26204;
                    }
                    else if (m_iqErrorView.CurrentWindow == m_iqErrorView.PhaseErrorVsSymbolGraph)
                    {
                        refValue = 26184;
                        autoScaling = 26211;
                        scalePerDiv = 26196;
                        refPos = 26205;
                    }
                    else if (m_iqErrorView.CurrentWindow == m_iqErrorView.EvmVsSymbolGraph)
                    {
                        refValue = 26185;
                        autoScaling = 26212;
                        scalePerDiv = 26197;
                        refPos = 26206;
                    }
                    break;
                case ViewSelect.IqSymPolor:
                    if (IsBase() && m_iqSymbolPolarViewDownlink.CurrentWindow == m_iqSymbolPolarViewDownlink.CdpGraph
                        || !IsBase() && m_iqSymbolPolarViewUplink.CurrentWindow == m_iqSymbolPolarViewUplink.CdpGraphIqPhase)
                    {
                        refValue = 26186;
                        scalePerDiv = 26198;
                    }
                    else if (IsBase() && m_iqSymbolPolarViewDownlink.CurrentWindow == m_iqSymbolPolarViewDownlink.SymbolPowerGraph
                        || !IsBase() && m_iqSymbolPolarViewUplink.CurrentWindow == m_iqSymbolPolarViewUplink.SymbolPowerGraph)
                    {
                        refValue = 26187;
                        autoScaling = 26213;
                        scalePerDiv = 26199;
                        refPos = 26207;
                    }
                    break;

                case ViewSelect.DemodBits:
                    if (IsBase() && m_demodBitsViewDownlink.CurrentWindow == m_demodBitsViewDownlink.CdpGraph
                        || !IsBase() && m_demodBitsViewUplink.CurrentWindow == m_demodBitsViewUplink.CdpGraphIqPhase)
                    {
                        refValue = 26188;
                        scalePerDiv = 26200;
                    }
                    else if (IsBase() && m_demodBitsViewDownlink.CurrentWindow == m_demodBitsViewDownlink.SymbolPowerGraph
                        || !IsBase() && m_demodBitsViewUplink.CurrentWindow == m_demodBitsViewUplink.SymbolPowerGraph)
                    {
                        refValue = 26189;
                        autoScaling = 26214;
                        scalePerDiv = 26201;
                        refPos = 26208;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the softpanel for the X scale key.
        /// </summary>
        private void SetContextXScaling()
        {
            // CDP and CDE graphs get the code-span panel. Symbol-trace graphs get XScalePanelInfo
            // with the dictionary and this container. Any other window of a known view gets the
            // blank X-scale panel with its title resource and -1. For example, the demod bits view
            // with its table current gets the blank panel. An unknown ViewSwitch value sets no
            // panel, and the current one stays.
            switch ((ViewSelect)m_ViewSwitch.Value)
            {
                case ViewSelect.CdpAndMetrics:
                    if (IsBase() && m_cdpAndMetricsViewDownlink.CurrentWindow == m_cdpAndMetricsViewDownlink.CdpGraph
                        || !IsBase() && m_cdpAndMetricsViewUplink.CurrentWindow == m_cdpAndMetricsViewUplink.CdpGraphIqPhase)
                    {
                        // In the metrics view only the CDP graph has an X-scale panel; the metrics
                        // window falls to the blank panel.
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CodeSpanPanelInfo)));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleBlankPanelInfo),
                            new object[] { SoftpanelResources.XScale, -1 }));
                    }
                    break;
                case ViewSelect.CdpAndCde:
                    if (IsBase() && m_cdpAndCdeViewDownlink.CurrentWindow == m_cdpAndCdeViewDownlink.CdpGraph
                        || !IsBase() && m_cdpAndCdeViewUplink.CurrentWindow == m_cdpAndCdeViewUplink.CdpGraphIqPhase)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CodeSpanPanelInfo)));
                    }
                    else if (IsBase() && m_cdpAndCdeViewDownlink.CurrentWindow == m_cdpAndCdeViewDownlink.CdeGraph
                        || !IsBase() && m_cdpAndCdeViewUplink.CurrentWindow == m_cdpAndCdeViewUplink.CdeGraphIqPhase)
                    {
                        // The CDE graph shares the code-span panel with the CDP graph.
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CodeSpanPanelInfo)));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleBlankPanelInfo),
                            new object[] { SoftpanelResources.XScale, -1 }));
                    }
                    break;
                case ViewSelect.IqError:
                    // All three IQ error graphs open the same XScalePanelInfo. The panel is given
                    // this container, from which it can resolve the current window.
                    if (m_iqErrorView.CurrentWindow == m_iqErrorView.MagErrorVsSymbolGraph)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo),
                            new object[] { _dataDictionary, this }));
                    }
                    else if (m_iqErrorView.CurrentWindow == m_iqErrorView.PhaseErrorVsSymbolGraph)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo),
                            new object[] { _dataDictionary, this }));
                    }
                    else if (m_iqErrorView.CurrentWindow == m_iqErrorView.EvmVsSymbolGraph)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo),
                            new object[] { _dataDictionary, this }));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleBlankPanelInfo),
                            new object[] { SoftpanelResources.XScale, -1 }));
                    }
                    break;
                case ViewSelect.IqSymPolor:
                    if (IsBase() && m_iqSymbolPolarViewDownlink.CurrentWindow == m_iqSymbolPolarViewDownlink.CdpGraph
                        || !IsBase() && m_iqSymbolPolarViewUplink.CurrentWindow == m_iqSymbolPolarViewUplink.CdpGraphIqPhase)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CodeSpanPanelInfo)));
                    }
                    else if (IsBase() && m_iqSymbolPolarViewDownlink.CurrentWindow == m_iqSymbolPolarViewDownlink.SymbolPowerGraph
                        || !IsBase() && m_iqSymbolPolarViewUplink.CurrentWindow == m_iqSymbolPolarViewUplink.SymbolPowerGraph)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo),
                            new object[] { _dataDictionary, this }));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleBlankPanelInfo),
                            new object[] { SoftpanelResources.XScale, -1 }));
                    }
                    break;

                case ViewSelect.DemodBits:
                    if (IsBase() && m_demodBitsViewDownlink.CurrentWindow == m_demodBitsViewDownlink.CdpGraph
                        || !IsBase() && m_demodBitsViewUplink.CurrentWindow == m_demodBitsViewUplink.CdpGraphIqPhase)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CodeSpanPanelInfo)));
                    }
                    else if (IsBase() && m_demodBitsViewDownlink.CurrentWindow == m_demodBitsViewDownlink.SymbolPowerGraph
                        || !IsBase() && m_demodBitsViewUplink.CurrentWindow == m_demodBitsViewUplink.SymbolPowerGraph)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo),
                            new object[] { _dataDictionary, this }));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScaleBlankPanelInfo),
                            new object[] { SoftpanelResources.XScale, -1 }));
                    }
                    break;
            }
        } // end SetContextXScaling

        /// <summary>
        /// Only when the demod bits view is active and its table window is current, the data text
        /// box is sized to the table's full width and to its height minus the title label and
        /// header box. For example, a table 400 pixels high with a 20-pixel title and 30-pixel
        /// header gives a 350-pixel data box. Any other view or window leaves the sizes unchanged.
        /// </summary>
        private void CheckAndResizeDemodBitsTable()
        {
            if ((ViewSelect)m_ViewSwitch.Value == ViewSelect.DemodBits)
            {
                if (IsBase())
                {
                    if (m_demodBitsViewDownlink.CurrentWindow == m_demodBitsViewDownlink.DemodBitsTable)
                    {
                        int width = m_demodBitsViewDownlink.DemodBitsTable.DemodBitsTableWcdma.Width;
                        int height = m_demodBitsViewDownlink.DemodBitsTable.DemodBitsTableWcdma.Height - m_demodBitsViewDownlink.DemodBitsTable.DemodBitsTableWcdma.LabelTitle.Height
                            - m_demodBitsViewDownlink.DemodBitsTable.DemodBitsTableWcdma.RichTextBoxHeader.Height;
                        m_demodBitsViewDownlink.DemodBitsTable.DemodBitsTableWcdma.RichTextBoxData.Size = new System.Drawing.Size(width, height);
                    }
                }
                else
                {
                    if (m_demodBitsViewUplink.CurrentWindow == m_demodBitsViewUplink.DemodBitsTable)
                        if (m_demodBitsViewUplink.CurrentWindow == m_demodBitsViewUplink.DemodBitsTable)
                        {
                            // The uplink table uses the same arithmetic on its own controls.
                            int width = m_demodBitsViewUplink.DemodBitsTable.DemodBitsTableWcdma.Width;
                            int height = m_demodBitsViewUplink.DemodBitsTable.DemodBitsTableWcdma.Height - m_demodBitsViewUplink.DemodBitsTable.DemodBitsTableWcdma.LabelTitle.Height
                                - m_demodBitsViewUplink.DemodBitsTable.DemodBitsTableWcdma.RichTextBoxHeader.Height;
                            m_demodBitsViewUplink.DemodBitsTable.DemodBitsTableWcdma.RichTextBoxData.Size = new System.Drawing.Size(width, height);
                        }
                }
            }
        }
        #region Event Handlers


        /// <summary>
        /// Called when the selection is clicked.
        /// Retrieve the view type from the button data and switch to the view.
        /// </summary>
        /// <param name="sender">Key object that sent this message.</param>
        /// <param name="e">Event that describes the current state.</param>
        private void ViewSettings_DemodBits_Click(object sender, System.EventArgs e)
        {
            // The sender must be a SoftKeyBase whose ButtonData holds a
            // PagingEventArgs.PagingType. Either cast throws InvalidCastException otherwise.
            SoftKeyBase sk = (SoftKeyBase)sender;
            PagingEventArgs.PagingType type = (PagingEventArgs.PagingType)sk.ButtonData;

            PagingEventArgs args = new PagingEventArgs(type);

            // The paging request goes to the demod bits table of the view matching the current
            // device type.
            if (IsBase())
            {
                m_demodBitsViewDownlink.DemodBitsTable.OnPagingUpdate(this, args);
            }
            else
            {
                m_demodBitsViewUplink.DemodBitsTable.OnPagingUpdate(this, args);
            }
            
        }   // end ViewSettings_DemodBits_Click

        /// <summary>
        /// Called when  deviceSelection is changed
        /// </summary>
        private void deviceSelection_ValueChanged(object sender, System.EventArgs e)
        {
            // The switch is queued through SafeBeginInvoke onto the control's invoke queue, so
            // view creation and activation run there rather than in the context that raised the
            // change.
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                DoViewSwith();
            }));
        }

        /// <summary>
        /// Called when  the Wash Code QOF is changed
        /// </summary>
        private void codeQOF_ValueChanged(object sender, System.EventArgs e)  
        {       

            // The walsh-code change is likewise queued rather than handled in the raising context.
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                SetContextWalshCodeQOF(m_walshCodeQOF);
            }));
        }

        /// <summary>
        /// Set the context of the Walsh code QOF.
        /// </summary>
        private void SetContextWalshCodeQOF(IIntParameter codeType)
        {
        } // end SetContextWalshCodeQOF

        /// <summary>
        /// Called when measType is changed
        /// </summary>
        private void measType_ValueChanged(object sender, System.EventArgs e)
        {
            // Normalized results show the code-domain reference values in dB. Any other results
            // type shows them in dBm. Only the reference-value parameters change;
            // scale-per-division and symbol-trace parameters keep their suffixes. For example,
            // switching from absolute to Normalized makes all five CDP/CDE reference values
            // display with a dB suffix.
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                if ((MeasResultsType)m_measType.Value == MeasResultsType.Normalized)
                {
                    m_yScaleRefCodeDomainPower1.FormattedValueSuffix = "dB";
                    m_yScaleRefCodeDomainPower2.FormattedValueSuffix = "dB";
                    m_yScaleRefCodeDomainPower3.FormattedValueSuffix = "dB";
                    m_yScaleRefCodeDomainPower4.FormattedValueSuffix = "dB";
                    m_yScaleRefCodeDomainError.FormattedValueSuffix = "dB";
                }
                else
                {
                    m_yScaleRefCodeDomainPower1.FormattedValueSuffix = "dBm";
                    m_yScaleRefCodeDomainPower2.FormattedValueSuffix = "dBm";
                    m_yScaleRefCodeDomainPower3.FormattedValueSuffix = "dBm";
                    m_yScaleRefCodeDomainPower4.FormattedValueSuffix = "dBm";
                    m_yScaleRefCodeDomainError.FormattedValueSuffix = "dBm";
                }
            }));
        }   // end measType_ValueChanged

        /// <summary>
        /// Called when ViewSwitch is changed
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, System.EventArgs e)
        {
            // A view-switch change is queued the same way as a device change, and both end in
            // DoViewSwith.
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                DoViewSwith();
            }));
        }

        /// <summary>
        /// The method first picks the BTS (downlink) or other (uplink) branch, then the view for
        /// the current ViewSwitch value. A view missing on first use is created, named, registered
        /// with the marker handler and kept, so later switches reuse the same object and its state.
        /// An unknown ViewSwitch value falls back to the CDP-and-metrics view of that branch.
        /// Changing the device keeps the same ViewSwitch selection but swaps to the matching view
        /// of the other family.
        /// </summary>
        private void DoViewSwith()
        {
            if (IsBase())
            {
                switch ((ViewSelect)m_ViewSwitch.Value)
                {
                    case ViewSelect.CdpAndMetrics:
                        // No null check is needed here, since AddDisplays created this view in the
                        // constructor.
                        ActiveView(m_cdpAndMetricsViewDownlink);
                        break;
                    case ViewSelect.CdpAndCde:
                        if (m_cdpAndCdeViewDownlink == null)
                        {
                            m_cdpAndCdeViewDownlink = new CdpAndCdeViewDownlink(m_parentMeas, this.EventConnectionManager);
                            m_cdpAndCdeViewDownlink.ViewName = NameStrings.CdpAndCdeViewDownlink;
                            m_markerHandler.InitializeGraph(m_cdpAndCdeViewDownlink);
                        }
                        ActiveView(m_cdpAndCdeViewDownlink);
                        break;
                    // The IQ error case is the same in both branches and shares one field, so a
                    // view created under one device type is reused under the other.
                    case ViewSelect.IqError:
                        if (m_iqErrorView == null)
                        {
                            m_iqErrorView = new IqErrorView(m_parentMeas, this.EventConnectionManager);
                            m_iqErrorView.ViewName = NameStrings.IqErrorView;
                            m_markerHandler.InitializeGraph(m_iqErrorView);
                        }
                        ActiveView(m_iqErrorView);
                        break;
                    case ViewSelect.IqSymPolor:
                        if (m_iqSymbolPolarViewDownlink == null)
                        {
                            m_iqSymbolPolarViewDownlink = new IqSymbolPolarViewDownlink(m_parentMeas, this.EventConnectionManager);
                            m_iqSymbolPolarViewDownlink.ViewName = NameStrings.IqSymbolPolorViewDownlink;
                            m_markerHandler.InitializeGraph(m_iqSymbolPolarViewDownlink);
                        }
                        ActiveView(m_iqSymbolPolarViewDownlink);
                        break;
                    case ViewSelect.DemodBits:
                        if (m_demodBitsViewDownlink == null)
                        {
                            m_demodBitsViewDownlink = new DemodBitsViewDownlink(m_parentMeas, this.EventConnectionManager);
                            m_demodBitsViewDownlink.ViewName = NameStrings.DemodBitsViewDownlink;
                            m_markerHandler.InitializeGraph(m_demodBitsViewDownlink);
                        }
                        ActiveView(m_demodBitsViewDownlink);
                        break;
                    // The default case creates the view if needed, which covers any ViewSwitch
                    // value outside the five known cases.
                    default:
                        if (m_cdpAndMetricsViewDownlink == null)
                        {
                            m_cdpAndMetricsViewDownlink = new CdpAndMetricsViewDownlink(m_parentMeas, this.EventConnectionManager);
                            m_cdpAndMetricsViewDownlink.ViewName = NameStrings.CdpAndMetricsViewDownlink;
                            m_markerHandler.InitializeGraph(m_cdpAndMetricsViewDownlink);
                        }
                        ActiveView(m_cdpAndMetricsViewDownlink);
                        break;
                }
            }
            else
            {
                // The uplink branch mirrors the downlink one with the uplink fields and names.
                // Here even CdpAndMetrics needs a null check, because no uplink view is created up
                // front.
                switch ((ViewSelect)m_ViewSwitch.Value)
                {
                    case ViewSelect.CdpAndMetrics:
                        if (m_cdpAndMetricsViewUplink == null)
                        {
                            m_cdpAndMetricsViewUplink = new CdpAndMetricsViewUplink(m_parentMeas, this.EventConnectionManager);
                            m_cdpAndMetricsViewUplink.ViewName = NameStrings.CdpAndMetricsViewUplink;
                            m_markerHandler.InitializeGraph(m_cdpAndMetricsViewUplink);
                        }
                        ActiveView(m_cdpAndMetricsViewUplink);
                        break;
                    case ViewSelect.CdpAndCde:
                        if (m_cdpAndCdeViewUplink == null)
                        {
                            m_cdpAndCdeViewUplink = new CdpAndCdeViewUplink(m_parentMeas, this.EventConnectionManager);
                            m_cdpAndCdeViewUplink.ViewName = NameStrings.CdpAndCdeViewUplink;
                            m_markerHandler.InitializeGraph(m_cdpAndCdeViewUplink);
                        }
                        ActiveView(m_cdpAndCdeViewUplink);
                        break;
                    case ViewSelect.IqError:
                        if (m_iqErrorView == null)
                        {
                            m_iqErrorView = new IqErrorView(m_parentMeas, this.EventConnectionManager);
                            m_iqErrorView.ViewName = NameStrings.IqErrorView;
                            m_markerHandler.InitializeGraph(m_iqErrorView);
                        }
                        ActiveView(m_iqErrorView);
                        break;
                    case ViewSelect.IqSymPolor:
                        if (m_iqSymbolPolarViewUplink == null)
                        {
                            m_iqSymbolPolarViewUplink = new IqSymbolPolarViewUplink(m_parentMeas, this.EventConnectionManager);
                            m_iqSymbolPolarViewUplink.ViewName = NameStrings.IqSymbolPolorViewUplink;
                            m_markerHandler.InitializeGraph(m_iqSymbolPolarViewUplink);
                        }
                        ActiveView(m_iqSymbolPolarViewUplink);
                        break;
                    case ViewSelect.DemodBits:
                        if (m_demodBitsViewUplink == null)
                        {
                            m_demodBitsViewUplink = new DemodBitsViewUplink(m_parentMeas, this.EventConnectionManager);
                            m_demodBitsViewUplink.ViewName = NameStrings.DemodBitsViewUplink;
                            m_markerHandler.InitializeGraph(m_demodBitsViewUplink);
                        }
                        ActiveView(m_demodBitsViewUplink);
                        break;
                    default:
                        if (m_cdpAndMetricsViewUplink == null)
                        {
                            m_cdpAndMetricsViewUplink = new CdpAndMetricsViewUplink(m_parentMeas, this.EventConnectionManager);
                            m_cdpAndMetricsViewUplink.ViewName = NameStrings.CdpAndMetricsViewUplink;
                            m_markerHandler.InitializeGraph(m_cdpAndMetricsViewUplink);
                        }
                        ActiveView(m_cdpAndMetricsViewUplink);
                        break;
                }
            }

            // After the active view changes, any X-scale or amplitude panel is rebuilt for the new
            // view's current window.
            ResetXYScaleMenu();
        }

        #endregion // EventProcessors


        /// <summary>
        /// Refreshes the current active window with the latest results
        /// </summary>
        protected override void DrawResults()
        {
            // The measurement's SyncRoot is held for the whole refresh so the measurement's
            // results and update flag are read under the same lock the measurement uses.
            lock (m_parentMeas.SyncRoot)
            {
                // Both flags are read into locals before the test. Each GetStatusForUpdate call
                // clears its flag, so both are cleared on every draw. Writing them directly into
                // the || condition would short-circuit and leave the screen flag set whenever the
                // measurement flag was true.
                bool paramForUpdate = m_parentMeas.GetStatusForUpdate();
                bool screenForUpdate = GetStatusForUpdate();

                if (paramForUpdate || screenForUpdate)
                {
                    int viewSwitch; 
                    // With no view-switch parameter, as when the designer constructor is used,
                    // nothing is drawn. Returning inside the lock still releases it.
                    if (m_ViewSwitch != null)
                    {
                        viewSwitch = (int)m_ViewSwitch.Value;     // For pause
                    }
                    else
                    {
                        return;
                    }

                    // DoViewSwith creates the view for a new selection, but it runs as a queued
                    // call from the value-changed handlers, so a draw can see the new selection
                    // before its view exists. A view that does not exist yet is skipped.
                    if (IsBase())
                    {
                        // Only the active view is refreshed. The IQ error case calls the same
                        // shared view in both switches.
                        switch (viewSwitch)
                        {
                            case (int)ViewSelect.CdpAndMetrics:
                                if (m_cdpAndMetricsViewDownlink != null) m_cdpAndMetricsViewDownlink.UpdateResults();
                                break;
                            case (int)ViewSelect.CdpAndCde:
                                if (m_cdpAndCdeViewDownlink != null) m_cdpAndCdeViewDownlink.UpdateResults();
                                break;
                            case (int)ViewSelect.IqError:
                                if (m_iqErrorView != null) m_iqErrorView.UpdateResults();
                                break;
                            case (int)ViewSelect.IqSymPolor:
                                if (m_iqSymbolPolarViewDownlink != null) m_iqSymbolPolarViewDownlink.UpdateResults();
                                break;
                            case (int)ViewSelect.DemodBits:
                                if (m_demodBitsViewDownlink != null) m_demodBitsViewDownlink.UpdateResults();
                                break;
                        }
                    }
                    else
                    {
                        switch (viewSwitch)
                        {
                            case (int)ViewSelect.CdpAndMetrics:
                                if (m_cdpAndMetricsViewUplink != null) m_cdpAndMetricsViewUplink.UpdateResults();
                                break;
                            case (int)ViewSelect.CdpAndCde:
                                if (m_cdpAndCdeViewUplink != null) m_cdpAndCdeViewUplink.UpdateResults();
                                break;
                            case (int)ViewSelect.IqError:
                                if (m_iqErrorView != null) m_iqErrorView.UpdateResults();
                                break;
                            case (int)ViewSelect.IqSymPolor:
                                if (m_iqSymbolPolarViewUplink != null) m_iqSymbolPolarViewUplink.UpdateResults();
                                break;
                            case (int)ViewSelect.DemodBits:
                                if (m_demodBitsViewUplink != null) m_demodBitsViewUplink.UpdateResults();
                                break;
                        }
                    }
                }
            } //END lock
        }

        /// <summary>
        /// Connect underlying application events.
        /// </summary>
        protected override void ConnectEvents()
        {
            // No events beyond the base class's are connected here. This container's parameter
            // handlers go through ConnectEventsToMgr instead.
            base.ConnectEvents();
        } // end ConnectEvents


        /// <summary>
        /// Disconnect underlying application events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Only the base class's events are disconnected here.
            base.DisconnectEvents();
        } // end DisconnectEvents

        /// <summary>
        /// This is called once from the constructor after InitializeDataObject, so each parameter
        /// passed is already fetched. Connections are held by the shared event connection manager,
        /// which the views also receive when they are created.
        /// </summary>
        private void ConnectEventsToMgr(EventConnectionManager eventConnectionMgr)
        {
            eventConnectionMgr.Add(m_deviceSelection, this.deviceSelection_ValueChanged);
            eventConnectionMgr.Add(m_measType, this.measType_ValueChanged);

            eventConnectionMgr.Add(m_walshCodeQOF, this.codeQOF_ValueChanged);

            eventConnectionMgr.Add(m_ViewSwitch, ViewSwitch_ValueChanged);
        }

        /// <summary>
        /// The base handler runs first. Then every view created so far, not just the active one,
        /// gets resources prepared when the container becomes visible and released when it is
        /// hidden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible == true)
            {
                PrepareResources();
            }
            else
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Views that were never selected are null and are skipped. The order of the checks follows
        /// the field list, not the display order.
        /// </summary>
        private void ReleaseResources()
        {
            if (m_iqErrorView != null)
                m_iqErrorView.ReleaseResources();
            if (m_cdpAndMetricsViewDownlink != null)
                m_cdpAndMetricsViewDownlink.ReleaseResources();
            if (m_cdpAndMetricsViewUplink != null)
                m_cdpAndMetricsViewUplink.ReleaseResources();
            if (m_cdpAndCdeViewDownlink != null)
                m_cdpAndCdeViewDownlink.ReleaseResources();
            if (m_cdpAndCdeViewUplink != null)
                m_cdpAndCdeViewUplink.ReleaseResources();
            if (m_demodBitsViewDownlink != null)
                m_demodBitsViewDownlink.ReleaseResources();
            if (m_demodBitsViewUplink != null)
                m_demodBitsViewUplink.ReleaseResources();
            if (m_iqSymbolPolarViewDownlink != null)
                m_iqSymbolPolarViewDownlink.ReleaseResources();
            if (m_iqSymbolPolarViewUplink != null)
                m_iqSymbolPolarViewUplink.ReleaseResources();
        }

        /// <summary>
        /// This covers the same set of views as ReleaseResources, so every view released on hide is
        /// prepared again on show.
        /// </summary>
        private void PrepareResources()
        {
            if (m_iqErrorView != null)
                m_iqErrorView.PrepareResources();
            if (m_cdpAndMetricsViewDownlink != null)
                m_cdpAndMetricsViewDownlink.PrepareResources();
            if (m_cdpAndMetricsViewUplink != null)
                m_cdpAndMetricsViewUplink.PrepareResources();
            if (m_cdpAndCdeViewDownlink != null)
                m_cdpAndCdeViewDownlink.PrepareResources();
            if (m_cdpAndCdeViewUplink != null)
                m_cdpAndCdeViewUplink.PrepareResources();
            if (m_demodBitsViewDownlink != null)
                m_demodBitsViewDownlink.PrepareResources();
            if (m_demodBitsViewUplink != null)
                m_demodBitsViewUplink.PrepareResources();
            if (m_iqSymbolPolarViewDownlink != null)
                m_iqSymbolPolarViewDownlink.PrepareResources();
            if (m_iqSymbolPolarViewUplink != null)
                m_iqSymbolPolarViewUplink.PrepareResources();
        }

        /// <summary>
        /// Called after window changes and zoom so the next DrawResults redraws even without new
        /// measurement data.
        /// </summary>
        public void SetStatusForUpdate()
        {
            m_statusForUpdate = true;
        }
        /// <summary>
        /// This is a read-and-clear. One SetStatusForUpdate yields one true. If the flag is set
        /// twice before a draw, the first call returns true and the next returns false.
        /// </summary>
        public bool GetStatusForUpdate()
        {
            var result = m_statusForUpdate;
            m_statusForUpdate = false;
            return result;
        }

        /// <summary>
        /// These are the view names assigned to ViewName in AddDisplays and DoViewSwith, one for
        /// each view field. The IQ error view has a single name because one object serves both
        /// device types.
        /// </summary>
        [DesignerCategory("")]
        public class NameStrings
        {
            public static readonly string CdpAndMetricsViewDownlink = "CdpAndMetricsViewDownlink";
            public static readonly string CdpAndMetricsViewUplink = "CdpAndMetricsViewUplink";
            public static readonly string CdpAndCdeViewDownlink = "CdpAndCdeViewDownlink";
            public static readonly string CdpAndCdeViewUplink = "CdpAndCdeViewUplink";
            public static readonly string IqErrorView = "IqErrorView";
            public static readonly string IqSymbolPolorViewDownlink = "IqSybmolPolorViewDownlink";
            public static readonly string IqSymbolPolorViewUplink = "IqSymbolPolorViewUplink";

            public static readonly string DemodBitsViewDownlink = "DemodBitsViewDownlink";
            public static readonly string DemodBitsViewUplink = "DemodBitsViewUplink";

        }

    } // end class CdpCdma2kViewContainer
} // end namespace Agilent.SA.Measurements.CodeDomainCdma2k
