/*
 * Runs the spectrum emission mask result view. It builds a measurement bar, a spectrum graph, a
 * per-offset metrics table and an optional gate time-domain graph, binds them to parameters in the
 * measurement's data dictionary, and redraws them as results arrive. The constructor fixes the
 * setup order: parameters are bound before the events, menu and layout that read them, and
 * displays exist before axis ranges, layout and the marker handler are applied. DrawResults runs
 * under the measurement's lock and picks either a partial trace refresh or a full refresh that
 * also rebuilds pass/fail and the offset table. Parameter-change handlers post their work through
 * ControlsHelper.SafeBeginInvoke, and protected virtual hooks let mode-specific subclasses replace
 * parts of the setup.
 */
namespace Agilent.SA.Measurements.Sem
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.BlockMemoryManager;
    using Agilent.SA.Constants;
    using Agilent.SA.Dsp;
    using Agilent.SA.DspWrap;
    using Agilent.SA.Framework.Helpers;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.LimitTest;
    using Agilent.SA.LimitTest.Model;
    using Agilent.SA.LimitTest.Presentation;
    using Agilent.SA.MAC.Sem;
    using Agilent.SA.Measurements.Settings.Spectrum;
    using Agilent.SA.InstConfAccessLib.MsaConfigurations;
    using Agilent.SA.InstrumentConfiguration;
    using Agilent.SA.MeasPresentationCommon;
    using Agilent.SA.MeasProcess;
    using Agilent.SA.MeasProcessClient;
    using Agilent.SA.MeasureScience;
    using Agilent.SA.Physics.UnitConverter;
    using Agilent.SA.Physics.BasicTypes;
    using Agilent.SA.SaMarkerMath;
    using Agilent.SA.Spectrum;
    using Agilent.SA.SystemUtility;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Agilent.SA.Probe.Sense;

    using IconResources = Agilent.SA.Application.ResourceCatalog.IconResources;
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    using CommonResources = Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources;
    using ApplicationResources = Agilent.SA.Application.ResourceCatalog.files.Application.ApplicationResources;
    using MeasResults = Agilent.SA.Measurements.ResultMetricsInfo;
    using Agilent.SA.Communication.MessageDefinition;
    using CommonScale = Agilent.SA.Physics.BasicTypes.CommonScale;
    using Agilent.SA.Measurements.BackwardsCompatibility;
    using CommonMath = Agilent.SA.MeasurementMath.CommonMath;
    using Agilent.SA.Communication;
    using Agilent.SA.Communication.Serialize;
    using Agilent.SA.Communication.CommunicationBase;
    using HDRGraphFrameInfo = Agilent.SA.MeasScience.HDRGraphFrameInfo;
    using VSAData = Agilent.Vsa.DataLib.Interop;
    using Agilent.SA.DataInterface.BasicDataShare;
    using Agilent.SA.Vsa.LTE.UI;
    using Agilent.SA.MeasurementMath;
    using Agilent.SA.GpsaEngine;
    using JumpScanParameters = Agilent.SA.MAC.GSM.Common.JumpScanParameters;   
    using GsmCalcResult = Agilent.SA.MAC.GSM.Common.GlobalCalculationResults;
    using GsmPvtTimeTraces = Agilent.SA.MAC.GSM.Common.PvtTimeTraces;
    using RadioPanelInfo = Agilent.SA.Settings.PresentationItems.RadioPanelInfo;
    using ResultsUtilityF = Agilent.SA.MAC.GSM.Common.ResultsUtilityFactor;
    using MeasUIPropertyPage = Agilent.SA.Settings.PresentationItems.MeasUIPropertyPage;
    using Agilent.SA.Measurements.Settings;
    using Agilent.SA.Measurements.Settings.Sem;
    #endregion

    /// <summary>
    /// Summary description for SemMeasurementViewContainer.
    /// </summary>
    [DesignerCategory("")]
    public class SemMeasurementViewContainer : MeasurementViewContainer
    {
        #region Definitions and members
        /// <summary>
        /// The constructor's IMeasurement argument, cast once and kept. DrawResults locks its
        /// SyncRoot, the table builder reads its offset count, and the gate graph reads its
        /// zero-span trace description (data amount, sweep time, valid points).
        /// </summary>
        protected SemMeasurement m_SemMeas;
        
        /// <summary>
        /// Placeholder for a value cell when an offset is switched off or its margin is unusable.
        /// The parenthesised form fills the matching margin cell in those same rows, so the two
        /// always appear together.
        /// </summary>
        private const string strDashOut = "---";
        private const string strDashOutWithParenthesis = "(---)";
        /// <summary>
        /// Inactive value.
        /// </summary>
        private const double m_inactiveValue = -999.0;
        /// <summary>
        /// Keys under which UpdateLayout caches its two layouts. Each layout is built the first
        /// time it is needed and then found again through FindLayout instead of being rebuilt.
        /// </summary>
        protected const string GateLayout = "GateLayout";
        protected const string NoGateLayout = "NoGateLayout";
        
        /// <summary>
        /// The three result displays, created in AddDisplays and disposed and cleared in Dispose.
        /// SetSize checks each one for null before it assigns a DesiredSize.
        /// </summary>
        protected SemSpectrumGraphControl m_spectrumResult;
        protected SemResultMetricsControl m_resultMetrics;
        protected CommonGateResultControl m_gateResult;
        
        /// <summary>
        /// The concrete bar type depends on the mode (see CreateMeasurementBar). DrawResults
        /// refreshes its counts on every draw, and UpdatePassFail writes PASS or FAIL into its
        /// CellAB.
        /// </summary>
        protected CommonMeasBar m_measBar;
        /// <summary>
        /// Set in AddDisplays to the spectrum control's SpectrumWindow, which is the same object
        /// that GraphControl returns.
        /// </summary>
        protected Agilent.SA.Spectrum.SemGraph m_SemGraph;
        protected MeasMode m_measMode;
        protected SemMarkerUIHandler m_markerUIHandler;
        /// <summary>
        /// Built over the data dictionary in the constructor and installed as this view's
        /// TerminationProvider.
        /// </summary>
        protected SOAppsTerminationProvider m_yUnitTermProvider;
        protected Keysight.SA.Data.IFrequencyParameter m_centerFrequency;
        protected Keysight.SA.Data.ITimeParameter m_captureTime;
        /// <summary>
        /// Chooses which parameter set UpdateReferenceDataObjects binds: 0 selects the arrays whose
        /// keys end in BTS, and any other value selects the MS ones. It also indexes m_ChanIntegBW
        /// in UpdateCarrierResults, and a change to it triggers a rebinding.
        /// </summary>
        protected Keysight.SA.Data.IIntParameter _radioDeviceIndex;
        
        /// <summary>
        /// m_MeasType is read as a RefType and decides the headers, fonts, annotation visibility
        /// and which level arrays fill the table. m_ViewSelection is read as a ViewSelectionEnum
        /// and decides which quantity each table column shows.
        /// </summary>
        protected Keysight.SA.Data.IEnumParameter m_MeasType;
        protected Keysight.SA.Data.IEnumParameter m_ViewSelection;
        /// <summary>
        /// Both are bound with SafeGetIfExists, so they can be null. InitializeEvents and
        /// UpdateMetricsAnnotations check m_YAxisUnit for null, and unit-terminated table cells
        /// pass both values to SemUIUtils.GetUnitTerminatedResult.
        /// </summary>
        protected Keysight.SA.Data.IAmplitudeUnitParameter m_YAxisUnit;
        protected Keysight.SA.Data.IAmplitudeParameter m_UnitConversionData;
        protected Keysight.SA.Data.IBooleanParameter m_LimitLine;
        /// <summary>
        /// The three carrier references. Their formatted values appear in the metrics window. Their
        /// numeric values are the base that UpdateLimitReferenceLine_VideoApps adds relative
        /// offsets to.
        /// </summary>
        protected Keysight.SA.Data.IAmplitudeParameter m_chanPwrRef;
        protected Keysight.SA.Data.IAmplitudeParameter m_chanPsdRef;
        protected Keysight.SA.Data.IAmplitudeParameter m_chanPeakRef;

        /// <summary>
        /// Channel Integ. BW
        /// </summary>
        protected Keysight.SA.Data.IDoubleParameterArray m_ChanIntegBW;
        /// <summary>
        /// Channel Resolution BW
        /// </summary>
        protected Keysight.SA.Data.IDoubleParameterArray m_ChanResBw;
        /// <summary>
        /// These three arrays, together with m_OffsetState, are replaced by
        /// UpdateReferenceDataObjects whenever the radio device index changes. Always read them
        /// through the fields, never from a stored copy. They are indexed by offset number, so
        /// offset n uses entry n.
        /// </summary>
        protected Keysight.SA.Data.IFrequencyParameterArray m_OffsetStartFrequencyArray;
        protected Keysight.SA.Data.IFrequencyParameterArray m_OffsetStopFrequencyArray;                     
        protected Keysight.SA.Data.IFrequencyParameterArray m_OffsetIntegBW;

        /// <summary>
        /// Result arrays indexed by side rather than by offset number. The lower side of offset n
        /// is at 2n+2 and the upper side at 2n+3, so offset 0 uses entries 2 and 3 and offset 2
        /// uses 6 and 7. Entries 0 and 1 are not read by the table code.
        /// </summary>
        protected Keysight.SA.Data.IDoubleParameterArray m_OffsetMinMarginLevel;
        protected Keysight.SA.Data.IDoubleParameterArray m_OffsetMinMargin;
        protected Keysight.SA.Data.IFrequencyParameterArray m_OffsetMinMarginFrequency;
        protected Keysight.SA.Data.IDoubleParameterArray m_OffsetMinMarginLevelRatio;        
        protected Keysight.SA.Data.IDoubleParameterArray m_OffsetIntegPwrRatio;
        /// <summary>
        /// Offset Integrated Power.
        /// </summary>
        protected Keysight.SA.Data.IDoubleParameterArray m_OffsetIntegPwr;
        protected Keysight.SA.Data.IDoubleParameterArray m_OffsetPSDLevel;
        protected Keysight.SA.Data.IDoubleParameterArray m_OffsetPSDRatio;
        

        /// <summary>
        /// m_OffsetState is indexed by offset number like the frequency arrays.
        /// m_OffsetResultPassFailArray uses the 2n+2 / 2n+3 side indexing of the result arrays.
        /// m_dirtyMarkerFlag is bound in InitializeEvents, not in BindDataObjects.
        /// </summary>
        protected Keysight.SA.Data.IBooleanParameterArray m_OffsetState;
        protected Keysight.SA.Data.IBooleanParameterArray m_OffsetResultPassFailArray;
        protected Keysight.SA.Data.IBooleanParameter m_dirtyMarkerFlag;

        protected Keysight.SA.Data.IEnumParameter m_RadioStandard;
        /// <summary>
        /// m_gateView is bound through DicUtil.SafeBind and read without a null check. Its value is
        /// copied into _showGate at binding time and on every change, but UpdateZeroSpanTrace reads
        /// it directly.
        /// </summary>
        private Keysight.SA.Data.IBooleanParameter m_gateView;
        /// <summary>
        /// Header texts computed by UpdateMetricsAnnotations and copied into the first five table
        /// rows each time UpdateNormalNumericResults runs. They stay empty until the first
        /// annotation update.
        /// </summary>
        protected string m_ColumnHeader1 = string.Empty;
        protected string m_ColumnHeader2 = string.Empty;
        protected string m_ColumnHeader3 = string.Empty;
        protected string m_ColumnHeader4 = string.Empty;
        protected string m_ColumnHeader5 = string.Empty;
        /// <summary>
        /// Cached gate-view state. UpdateLayout and SetSize read it to choose between the
        /// three-display and two-display arrangements.
        /// </summary>
        protected bool _showGate;
        /// <summary>
        /// Trace lists fetched afresh on every UpdateZeroSpanTrace call. They are kept as fields
        /// only between calls.
        /// </summary>
        private Keysight.SA.Data.SAListParameter<float> zeroSpanTrace;
        private Keysight.SA.Data.SAListParameter<float> zeroSpanSyncTrace;
        /// <summary>
        /// Disposed in Dispose when non-null. InitializeComponent does not assign it.
        /// </summary>
        private IContainer components;
        #endregion
        
        #region Constructor
        //This never gets called, it is here just to satisfy the VS designer.
        private SemMeasurementViewContainer()
        {
           
        }

        /// <summary>
        /// Virtual members called from this constructor run subclass overrides before the subclass
        /// constructor body has run. Overrides of BindDataObjects, AddDisplays, InitializeEvents
        /// and similar methods must therefore not depend on fields that the subclass sets in its
        /// own constructor.
        /// </summary>
        public SemMeasurementViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode) : base(theMeas, parentView)
        {
            // The cast throws InvalidCastException for any measurement that is not a
            // SemMeasurement. The data dictionary is taken through the IDataContainer interface so
            // every later binding uses the same dictionary.
            m_SemMeas = (SemMeasurement) theMeas;
            m_measMode = measMode;
            IDataContainer dataConatnier = m_SemMeas;
            _dataDictionary = dataConatnier.DataDictionary;
            InitializeComponent();

            // The bar is created and added to Controls first. The later calls to
            // InitializeValueChangedEvents and AddGateState need it to exist.
            CreateMeasurementBar();

            UpdateAssociations();
            // BindDataObjects has to come before InitializeEvents, CreateResultViewsMenu and
            // UpdateLayout. Those use the bound parameters and the _showGate value it sets.
            BindDataObjects();
            CreateSoftPanels();

            UseSplitterLayout();

            // AddDisplays creates the controls that the two range setters, the marker handler, the
            // limit-line logic and UpdateLayout all use, so it has to run before any of them.
            AddDisplays();
            SetSpectrumXRange();
            SetSpectrumYRange();

            // The termination provider is created only after the displays and parameters exist and
            // is then assigned to the base TerminationProvider.
            this.m_yUnitTermProvider = new Agilent.SA.Measurements.SOAppsTerminationProvider(_dataDictionary);

            TerminationProvider = this.m_yUnitTermProvider;
            // Subscriptions come after binding, because InitializeEvents passes the bound
            // parameter objects to EventConnectionManager and skips the optional ones that came
            // back null.
            this.InitializeEvents();

            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
            m_measBar.AddGateState(this.EventConnectionManager);
            
            CreateMarkerUIHandler();
            CreateResultViewsMenu();

            this.AssignHelpMapIds();            

            // Same arguments as ProcessFrequencyKey. The first flag is true in every mode except
            // Wimaxapps, and the second is true only in Sem mode.
            DefaultPanel = new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(Agilent.SA.Measurements.FreqPanelInfo),
                new object[]{Measurement, m_measMode != MeasMode.Wimaxapps, m_measMode == MeasMode.Sem});

            // Runs last because it needs both the created displays and the _showGate value read
            // during binding. It picks and sizes the gate or no-gate layout.
            UpdateLayout();

            this.IsDynamic = true;
        }

        /// <summary>
        /// Each entry pairs a resource label with a ViewSelectionEnum value. The menu writes the
        /// chosen value into m_ViewSelection, which fires both view-selection handlers, so this has
        /// to run after BindDataObjects.
        /// </summary>
        protected virtual void CreateResultViewsMenu()
        {
            ResultViewsMenu = new ResultViewsMenuEntry();
            ((ResultViewsMenuEntry)ResultViewsMenu).ViewParameter = this.m_ViewSelection;
            ((ResultViewsMenuEntry)ResultViewsMenu).Items.Add(SoftpanelResources.AbsPwrFreq, ViewSelectionEnum.Power);
            ((ResultViewsMenuEntry)ResultViewsMenu).Items.Add(SoftpanelResources.RelPwrFreq, ViewSelectionEnum.Ratio);
            ((ResultViewsMenuEntry)ResultViewsMenu).Items.Add(SoftpanelResources.IntegratedPower, ViewSelectionEnum.Intergration);
        }
        
        /// <summary>
        /// The handler shares the data dictionary and the measurement's marker data handler.
        /// DrawResults notifies it after every draw, ProcessMarkerKey forwards the marker hardkey
        /// to it, and Dispose disconnects its events.
        /// </summary>
        protected virtual void CreateMarkerUIHandler()
        {
            this.m_markerUIHandler = new SemMarkerUIHandler(this._dataDictionary, this, m_SemMeas.MarkerDataHandler);
        }

        /// <summary>
        /// Picks the bar type by mode. Wcdmaapps, Cdma2kapps and Cdo_evdoapps use the three-flag
        /// SemMeasBar form, and the last two also set CellE2 to a radio-standard label. Msrapps,
        /// the two LteAdv modes and Wlanac build their bars from averaging parameter names. Every
        /// other mode, including Sem and Cvoapps, takes the default branch.
        /// </summary>
        protected virtual void CreateMeasurementBar()
        {
            switch (m_measMode)
            {
                default:
                    this.m_measBar = new SemMeasBar(this.m_SemMeas, true, false, false, true);
                    break;
                case MeasMode.Wcdmaapps:
                    this.m_measBar = new SemMeasBar(this.m_SemMeas, false, true, true);
                    break;
                case MeasMode.Msrapps:
                    this.m_measBar = new MsrSemMeasBar(this.m_SemMeas, "SemAverageState", "SemAverageNumber", "SemAveragePercentage");
                    break;
                case MeasMode.TddLteAdvSem:
                    this.m_measBar = new TddLteAdvSemMeasBar(this.m_SemMeas, "SemAverageState", "SemAverageNumber", "SemAveragePercentage");
                    break;
                case MeasMode.FddLteAdvSem:
                    this.m_measBar = new FddLteAdvSemMeasBar(this.m_SemMeas, "SemAverageState", "SemAverageNumber", "SemAveragePercentage");
                    break;                
                case MeasMode.Wimaxapps:
                    this.m_measBar = new WimaxSemMeasBar(this.m_SemMeas, false, true, true);
                    break;
                case MeasMode.Cdma2kapps:
                    this.m_measBar = new SemMeasBar(this.m_SemMeas, false, true, true);
                    this.m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "cdma2000";
                    break;
                case MeasMode.Cdo_evdoapps:
                    this.m_measBar = new SemMeasBar(this.m_SemMeas, false, true, true);
                    this.m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "1xEV-DO";
                    break;
                case MeasMode.Wlanac:
                    this.m_measBar = new WlanSemMeasBar(this.m_SemMeas, "SemAverageState", "SemAverageNumber", "SemAveragePercentage", "LimitState", "LimitStandard");
                    break;
            }
            // Added to the view's Controls and published through MeasurementBar, so the base class
            // and Dispose work with the same instance.
            Controls.Add(this.m_measBar);
            this.MeasurementBar = m_measBar;
        }

        /// <summary>
        /// Parameters fetched with SafeGet are treated as always present and are dereferenced
        /// freely later. Those fetched with SafeGetIfExists (radio standard, sweep time, Y-axis
        /// unit and its conversion) are treated as optional and null-checked where events are
        /// attached.
        /// </summary>
        protected virtual void BindDataObjects()
        {
            m_MeasType = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("MeasType");
            m_ViewSelection = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("ViewSelection");
            m_RadioStandard = _dataDictionary.SafeGetIfExists<Keysight.SA.Data.IEnumParameter>(Agilent.SA.Names.RadioStandard);

            // Goes through the virtual CenterFrequency property, so a subclass that redirects the
            // key affects both this field and SetSpectrumXRange.
            m_centerFrequency = CenterFrequency;
            m_captureTime = _dataDictionary.SafeGetIfExists<Keysight.SA.Data.ITimeParameter>("Sweep Time");
            _radioDeviceIndex = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("RadioDeviceIndex");

            m_YAxisUnit = _dataDictionary.SafeGetIfExists<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit");
            m_UnitConversionData = _dataDictionary.SafeGetIfExists<Keysight.SA.Data.IAmplitudeParameter>("UnitConversionForYAxisUnit");

            m_LimitLine = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("LimitLine");
            
            m_chanPwrRef = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("PowerReference");
            m_chanPsdRef = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("PSDReference");
            m_chanPeakRef = _dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("PeakReference");
            m_ChanIntegBW = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("ChanIntegBW");
            m_ChanResBw = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("ChanResBW");
            
            m_OffsetMinMarginLevel = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetMinMarginLevel");
            m_OffsetMinMargin = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetMinMargin");
            m_OffsetMinMarginFrequency = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("OffsetMinMarginFrequency");
            m_OffsetMinMarginLevelRatio = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetMinMarginLevelRatio");
            m_OffsetIntegPwrRatio = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetIntegRatio");
            m_OffsetIntegPwr = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetIntegLevel");
            m_OffsetPSDLevel = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetPSD");
            m_OffsetPSDRatio = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetPSDRatio");

            m_OffsetResultPassFailArray = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("PassFailStatus");

            // The headers are cleared here and filled later by UpdateMetricsAnnotations, which
            // Activate reaches through UpdateReferencePowerAnnotationVisible.
            m_ColumnHeader1 = string.Empty;
            m_ColumnHeader2 = string.Empty;
            m_ColumnHeader3 = string.Empty;
            m_ColumnHeader4 = string.Empty;
            m_ColumnHeader5 = string.Empty;

            // UpdateReferenceDataObjects reads _radioDeviceIndex.Value, so it must follow that
            // binding above. It binds the offset start, stop, bandwidth and state arrays.
            UpdateReferenceDataObjects();
            // _showGate takes the current gate-view value immediately so the constructor's
            // UpdateLayout call picks the right arrangement.
            m_gateView = DicUtil.SafeBind(_dataDictionary, "GateView", typeof(Keysight.SA.Data.IBooleanParameter)) as Keysight.SA.Data.IBooleanParameter;
            _showGate = m_gateView.Value;
        }

        /// <summary>
        /// Every subscription goes through EventConnectionManager. Optional parameters are
        /// subscribed only when bound. m_ViewSelection gets two handlers: one rebuilds the numeric
        /// table and the other recomputes the column headers.
        /// </summary>
        protected virtual void InitializeEvents()
        {
            EventConnectionManager.Add(m_ViewSelection, new EventHandler(OnViewSelectionValueChanged));

            this.EventConnectionManager.Add(this.m_LimitLine, new EventHandler(this.m_LimitLine_ValueChanged));
            this.EventConnectionManager.Add(this.m_MeasType, new EventHandler(this.m_MeasType_ValueChanged));
            this.EventConnectionManager.Add(this.m_ViewSelection, new EventHandler(this.m_ViewSelection_ValueChanged));
            if (m_YAxisUnit != null)
            {
                this.EventConnectionManager.Add(this.m_YAxisUnit, new EventHandler(this.m_YAxisUnit_ValueChanged));
            }
            if (m_RadioStandard != null)
            {
                this.EventConnectionManager.Add(this.m_RadioStandard, new EventHandler(this.m_RadioStandard_ValueChanged));
            }
            if(_radioDeviceIndex != null)
            {
                // A radio device change only rebinds the offset arrays. The table shows them the
                // next time UpdateNormalNumericResults runs.
                this.EventConnectionManager.Add(this._radioDeviceIndex, new EventHandler(this.DataObjectReferences_ValueChanged));
            }
            m_dirtyMarkerFlag = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");

            this.EventConnectionManager.Add(m_dirtyMarkerFlag, new EventHandler(this.OnDirtyMarkerFlag_ValueChanged));

            // A gate-view change updates _showGate and posts a layout switch (see
            // OnGateViewChanged).
            this.EventConnectionManager.Add(m_gateView, OnGateViewChanged);
            
        }
            
        /// <summary>
        /// The only setup here is enabling automatic softpanel control. Subclasses override it to
        /// build their own panels.
        /// </summary>
        protected virtual void CreateSoftPanels()
        { 
            this.SetSoftPanelAutoControl(true);
        }

        /// <summary>
        /// Creates the spectrum graph, the metrics table and the gate graph and names each by its
        /// ResultName. The graph's Y reference string is supplied from outside (see
        /// SetSpectrumYRange), and RBW, VBW, sweep time and frequency offset annotations are
        /// hidden.
        /// </summary>
        protected virtual void AddDisplays()
        {
            m_spectrumResult = new SemSpectrumGraphControl(_dataDictionary, m_SemMeas);
            m_spectrumResult.Name = m_spectrumResult.ResultName = "SpectrumResult";
            // The table is created with room for NUM_OF_OFFSETS rows. UpdateNormalNumericResults
            // later fills NumOfOffset rows from the measurement.
            m_resultMetrics = new SemResultMetricsControl(m_SemMeas.NUM_OF_OFFSETS);
            m_resultMetrics.Name = m_resultMetrics.ResultName = "ResultMetrics";
            m_gateResult = new CommonGateResultControl(_dataDictionary);
            m_gateResult.Name = m_gateResult.ResultName = "GateResult";
            m_SemGraph = m_spectrumResult.SpectrumWindow;

            // With UseExternalFormat on, the graph shows the string that SetSpectrumYRange copies
            // from the YRefValue parameter's FormattedValue.
            m_spectrumResult.SpectrumWindow.Graticule.AutoYAxisUnitConversion = true;
            m_spectrumResult.SpectrumWindow.YRef.UseExternalFormat = true;
            m_spectrumResult.SpectrumWindow.Annotation.XAxis.Vbw.Visible = false;
            m_spectrumResult.SpectrumWindow.Annotation.XAxis.Rbw.Visible = false;
            m_spectrumResult.SpectrumWindow.Annotation.XAxis.SweepTime.Visible = false;
            m_spectrumResult.SpectrumWindow.Annotation.XAxis.FreqOffset.Visible = false;
            m_spectrumResult.SpectrumWindow.SelectedTrace = 3;
        }

        /// <summary>
        /// After base activation, refreshes which reference annotations are visible and recomputes
        /// the headers. In Cvoapps mode it turns on the styled limit reference line; in other modes
        /// it clears both CVO flags. Finally it syncs the limit traces with the LimitLine
        /// parameter.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            this.UpdateReferencePowerAnnotationVisible();
            if (m_measMode == MeasMode.Cvoapps)
            {
                m_spectrumResult.SpectrumWindow.IsCVOApps = true;
                // Blue, 1.5-width line with a blue label; shown only when LimitLine is on.
                this.m_spectrumResult.SpectrumWindow.IsLimitReferenceLineOn = this.m_LimitLine.Value == true;
                this.m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.LineColor = Color.Blue;
                this.m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.LineWidth = 1.5f;
                this.m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.Label.TextColor = Color.Blue;
            }
            else
            {
                m_spectrumResult.SpectrumWindow.IsCVOApps = false;
                m_spectrumResult.SpectrumWindow.IsLimitReferenceLineOn = false;
            }

            // Runs last so trace visibility, and in Cvoapps the reference-line flag, follow the
            // current LimitLine value.
            UpdataLimitLineState();
        }

        #endregion
        
        #region Protected methods
        /// <summary>
        /// Dispose resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed teardown happens only when disposing is true. The marker handler is
            // disconnected first so it stops reacting to events while the controls below are
            // disposed, and the displays are nulled afterwards so the null checks in SetSize see
            // them as gone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (null != m_markerUIHandler)
                {
                    m_markerUIHandler.DisconnectEvents();
                    m_markerUIHandler = null;
                }
                if (m_measBar != null)
                {
                    // The bar's active-function selection is cleared before the bar is disposed.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }
                if (null != m_spectrumResult)
                {
                    m_spectrumResult.Dispose();
                    m_spectrumResult = null;
                }
                if (null != m_resultMetrics)
                {
                    m_resultMetrics.Dispose();
                    m_resultMetrics = null;
                }
                if (null != m_gateResult)
                {
                    m_gateResult.Dispose();
                    m_gateResult = null;
                }
            }

            // The base class is disposed on both the disposing and non-disposing paths.
            base.Dispose(disposing);

        }
        #endregion

        #region Private methods
        
        #region Initialization
        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "SemMeasurementViewContainer";
        }
        #endregion

        /// <summary>
        /// Trace resources are released when the view is hidden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Trace memory is released as soon as the view is hidden. This override does nothing
            // when the view becomes visible again.
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                ReleaseResources();
            }
        }

        #endregion
        
        #region Internal members
        /// <summary>
        /// The spectrum graph window, exposed to callers inside the assembly. It is the same object
        /// as m_SemGraph.
        /// </summary>
        internal SemGraph GraphControl
        {
            get
            {
                return m_spectrumResult.SpectrumWindow;
            }
        }

        /// <summary>
        /// Looks up "ViewCenterFreq" on every access. Subclasses can override it to read a
        /// different center frequency, and both binding and the X range use it.
        /// </summary>
        protected virtual Keysight.SA.Data.IFrequencyParameter CenterFrequency
        {
            get
            {
                return _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ViewCenterFreq");
            }
        }
        #endregion

        #region Event handlers
        
        #region Spectrum graph axis

        /// <summary>
        /// Centers the visible span on the view center frequency. For example, a 1 GHz center with
        /// a 10 MHz span gives start 995 MHz and stop 1005 MHz. It runs once from the constructor.
        /// </summary>
        private void SetSpectrumXRange()
        {
            Keysight.SA.Data.IFrequencyParameter viewCenterFrequency = CenterFrequency;
            Keysight.SA.Data.IFrequencyParameter viewSpan = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ViewSpan");
            m_spectrumResult.SpectrumWindow.StartFreq = viewCenterFrequency.Value - (viewSpan.Value / 2.0f);
            m_spectrumResult.SpectrumWindow.StopFreq = viewCenterFrequency.Value + (viewSpan.Value / 2.0f);

        }

        /// <summary>
        /// Derives the graph's Y limits from the reference level, the dB-per-division scale and the
        /// reference position, always over ten divisions. The top is computed per position, and the
        /// bottom is always ten divisions below the top.
        /// </summary>
        private void SetSpectrumYRange()
        {
            double divs = 10.0d;
            Keysight.SA.Data.IAmplitudeParameter yRefValue = (Keysight.SA.Data.IAmplitudeParameter)_dataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("YRefValue");
            double ylevel0 = yRefValue.Value;
            double yrange0 = ylevel0;

            double yScalePerDiv = _dataDictionary.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("YScalePerDiv").Value;
            YRefPosition yRefPosition = (YRefPosition)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPosition").Value;

            //Reset the max and min display scope
            switch (yRefPosition)
            {
                // Middle places the reference five divisions below the top. For example, ref −10
                // with 10 per division gives top 40.
                case YRefPosition.Middle:
                    {
                        yrange0 = ylevel0 + yScalePerDiv * divs / 2.0f;
                        break;
                    }
                case YRefPosition.Bottom:
                    {
                        // Bottom: top = ref + 10 divs, so the reference line sits at the bottom
                        // of the graticule.
                        yrange0 = ylevel0 + yScalePerDiv * divs;
                        break;
                    }
                case YRefPosition.UpperEdge://top
                    {
                        // Upper edge: top stays equal to the reference, so the range spans from the
                        // reference down ten divisions.
                        break;
                    }
            }
            // Bottom is always 100 units below top at 10 per division. Middle: top 40 gives bottom
            // −60. Bottom: ref −10 gives top 90 and bottom −10. Upper edge, or any unlisted
            // position: top −10, bottom −110.
            double ylevel1 = yrange0 - yScalePerDiv * divs;
            // The graph shows the parameter's own formatted text as the reference label, matching
            // the external format set in AddDisplays.
            m_spectrumResult.SpectrumWindow.YRef.FormatedString = yRefValue.FormattedValue;
            m_spectrumResult.SpectrumWindow.SetUpYRange(ylevel1, yrange0);
        }
        #endregion
        /// <summary>
        /// Rebuilds the offset table for the new view selection. The header update for the same
        /// change comes from m_ViewSelection_ValueChanged.
        /// </summary>
        private void OnViewSelectionValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(this.UpdateNormalNumericResults));
        }    

        /// <summary>
        /// Reads PassFailTotal when the posted delegate runs, not when this method is called, and
        /// writes only PASS or FAIL with no third state.
        /// </summary>
        protected void UpdatePassFail()
        {
            MethodInvoker invoker = () =>
            {
                bool resultPF = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("PassFailTotal").Value;
                if (resultPF == true)
                {
                    m_measBar.CellAB = "PASS";
                }
                else
                {
                    m_measBar.CellAB = "FAIL";
                }
            };
            ControlsHelper.SafeBeginInvoke(this, invoker);
        }

        /// <summary>
        /// The cached flag is updated at once in the caller's context, while the layout switch is
        /// posted through SafeBeginInvoke.
        /// </summary>
        protected virtual void OnGateViewChanged(object sender, EventArgs e)
        {
            _showGate = m_gateView.Value;
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateLayout));
        }

        /// <summary>
        /// Frequency panel arguments match the DefaultPanel set in the constructor.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                    typeof (Agilent.SA.Measurements.FreqPanelInfo),
                    new object[]{Measurement, m_measMode != MeasMode.Wimaxapps, m_measMode == MeasMode.Sem}));
        }

        /// <summary>
        /// Opens the measurement setup panel with OnMeasSetupPanelActivated as the activation
        /// callback, so per-mode button hiding happens once the panel is up.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(
              new Agilent.SA.Application.SoftPanelActivationInfo(
                  typeof(MeasSetupPanelInfo),
                  m_SemMeas,
                  new EventHandler(OnMeasSetupPanelActivated)));
        }

        /// <summary>
        /// Handle MeasSetupPanelActivated Event.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="eh">EventHandler</param>
        private void OnMeasSetupPanelActivated(object sender, EventArgs eh)
        {
            // Any sender that is not a MeasSetupPanelInfo is ignored.
            MeasSetupPanelInfo measSetupPanel = sender as MeasSetupPanelInfo;
            if (measSetupPanel == null)
            {
                return;
            }

            // Only Cdma2kapps and Cdo_evdoapps hide the RRC filter and filter alpha buttons. Every
            // other mode leaves them as the panel set them.
            switch (m_measMode)
            {
                case MeasMode.Cdma2kapps:                
                case MeasMode.Cdo_evdoapps:
                {
                    measSetupPanel.RrcFilterButton.Visible = false;
                    measSetupPanel.FilterAlphaButton.Visible = false;
                    break;
                }
            }
        }

        /// <summary>
        /// The view-display panel gets the data dictionary and this view, so its settings act on
        /// the same parameters this class binds.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {            
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(SemViewDisplayPanelInfo),
                DataDictionary, 
                this));
        }

        /// <summary>
        /// Amplitude, span, bandwidth and trigger keys each open a fixed panel type without passing
        /// any state from this view.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(AmplitudeYScalePanels)));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(SemSpanPanelInfo)));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(BandwidthPanelInfo)));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(TriggerPanelInfoEx)));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(MenuChannelTraceDetectorInfo),
                -1, -1, -1, -1));
        }

        /// <summary>
        /// The marker hardkey goes to the marker handler instead of opening a panel directly.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            this.m_markerUIHandler.MarkerHKeyPressed();
        }

        /// <summary>
        /// Marker function, next-marker and peak-search keys all open the generic blank panel type,
        /// each with its own resource title and numeric id.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(Agilent.SA.Application.BlankPanelInfo), 
                SoftpanelResources.MarkerFunction, 9074));
        }

        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(Agilent.SA.Application.BlankPanelInfo), 
                SoftpanelResources.MarkerTo, 9073));
        }

        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof(Agilent.SA.Application.BlankPanelInfo), 
                SoftpanelResources.PeakSearch, 9072));
        }

        protected override void ProcessSweepKey()
        {
            // The sweep panel receives the current mode.
            PanelBase.SetContext(
                new Agilent.SA.Application.SoftPanelActivationInfo(
                typeof (SweepControlPanelInfo), this.m_measMode, null));
        }

        /// <summary>
        /// Both branches pass this view, the amplitude correction key state and HideFunction last.
        /// Only the fifth and sixth key states differ: Off and On in Sem mode, null and Off
        /// otherwise.
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            if (m_measMode == MeasMode.Sem)
            {
                PanelBase.SetContext(
                    new Agilent.SA.Application.SoftPanelActivationInfo(
                        typeof(Agilent.SA.Application.IOPanelInfo), 
                        this,
                        this.AmplitudeCorrectionKeyState,
                        null,
                        KeyState.Off,
                        KeyState.On,
                        KeyState.Off,
                        KeyState.HideFunction));
            }
            else
            {
                PanelBase.SetContext(
                    new Agilent.SA.Application.SoftPanelActivationInfo(
                        typeof(Agilent.SA.Application.IOPanelInfo), 
                        this,
                        this.AmplitudeCorrectionKeyState,
                        null,
                        null,
                        KeyState.Off,
                        KeyState.Off,
                        KeyState.HideFunction));
            }
        }

        /// <summary>
        /// In Sem mode the source panel opens only when at least one of the three source licenses
        /// is present. Otherwise an advisory message is posted and the panel context stays as it
        /// was. Other modes use the base behaviour.
        /// </summary>
        protected override void ProcessSourceKey()
        {
            if (m_measMode == MeasMode.Sem)
            {
                if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed)
                {
                    PanelBase.SetContext(
                        new Agilent.SA.Application.SoftPanelActivationInfo(
                            typeof(Agilent.SA.Application.EscSourcePanelInfo), 
                            this, 
                            KeyState.HideFunction));
                }
                else
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostAdvisoryMsg(CommonResources.ESG_UnsupportedDisplay);
                }
            }
            else
            {
                base.ProcessSourceKey();
            }
        }

        /// <summary>
        /// Called to draw results. Bar counts, the amplitude-correction trace hook, the
        /// limit-reference-line hook and the marker refresh run on every call. A partial update
        /// refreshes only the graphs and carrier values. A final update also refreshes pass/fail
        /// and the offset table. Each branch clears the flag it consumed.
        /// </summary>
        protected override void DrawResults()
        {
            SemMeasurement meas = Measurement as SemMeasurement;
            if (meas == null) return;

            Keysight.SA.Data.IBooleanParameter resultsReadyObject = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResultDataReady");
            Keysight.SA.Data.IBooleanParameter partialUpdateObject = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("PartialUpdateNeeded");
            
            // The flags are read and cleared while holding the measurement's SyncRoot. The
            // check-and-clear of ResultDataReady and PartialUpdateNeeded is therefore one step
            // relative to any other code that locks the same object.
            lock (m_SemMeas.SyncRoot)
            {
                m_measBar.DrawCounts();
                this.UpdateAmpcorTrace();
                UpdateLimitReferenceLineForVideoApps();
                m_markerUIHandler.SpectrumGraphView_TraceRefreshed();

                // If both flags are set, the final update wins and PartialUpdateNeeded stays true.
                // Trace: partial=true, ready=true → final update, ready cleared; next call
                // partial=true, ready=false → partial update, partial cleared.
                if (partialUpdateObject.Value && !resultsReadyObject.Value)
                {
                    PartialTraceUpdate();
                    partialUpdateObject.Value = false;
                    return;
                }

                // Clearing the ready flag after drawing keeps a later call from redrawing the same
                // result set as final.
                if (!resultsReadyObject.Value) return;
                FinalDisplayUpdate();
                resultsReadyObject.Value = false;
            }
        }

        /// <summary>
        /// Refreshes the gate graph, spectrum graph and carrier values without touching pass/fail
        /// or the offset table.
        /// </summary>
        protected void PartialTraceUpdate()
        {
            UpdateResults();
        }

        /// <summary>
        /// Pass/fail is posted through SafeBeginInvoke, while UpdateResults and the table rebuild
        /// run directly in the caller, inside the lock when called from DrawResults.
        /// </summary>
        protected void FinalDisplayUpdate()
        {
            UpdatePassFail();
            UpdateResults();
            UpdateNormalNumericResults();
        }

        /// <summary>
        /// Empty hooks. DrawResults calls both on every draw, under the lock and before the
        /// partial/final decision. Subclasses override them for mode-specific traces and lines.
        /// </summary>
        protected virtual void UpdateAmpcorTrace()
        {

        }
        protected virtual void UpdateLimitReferenceLineForVideoApps()
        {
            //do nothing
        }
        /// <summary>
        /// Empty hook, called once near the end of the constructor.
        /// </summary>
        protected virtual void AssignHelpMapIds()
        {
            //do nothing
        }
        #region POST Layout
        /// <summary>
        /// Builds each layout only the first time its key is missing, listing the displays in
        /// order: gate, spectrum, metrics (or spectrum, metrics). It then activates the layout,
        /// passing 2 for the gate arrangement, and always finishes with SetSize.
        /// </summary>
        protected virtual void UpdateLayout()
        {
            List<Control> displays = new List<Control>();
			if(_showGate)
            {
                if (!FindLayout(GateLayout))
                {
                    displays.Add(m_gateResult);
                    displays.Add(m_spectrumResult);
                    displays.Add(m_resultMetrics);
                    AddLayout(GateLayout, LayoutType.Vertical3, displays);
                }
                ActiveLayout(GateLayout, 2);
            }
            else
            {
                if (!FindLayout(NoGateLayout))
                {
                    displays.Add(m_spectrumResult);
                    displays.Add(m_resultMetrics);
                    AddLayout(NoGateLayout, LayoutType.Vertical2, displays);
                }
                ActiveLayout(NoGateLayout);
            }
            SetSize();
        }

        /// <summary>
        /// Splits the client height by fixed fractions, truncating with int casts, and gives the
        /// metrics table the remainder so the heights always add up to the client height. With gate
        /// and height 600: gate 180, spectrum (420×0.62)=260, metrics 160.
        /// </summary>
        protected override void SetSize()
        {
            int clientWidth = this.ViewClientSize.Width;
            int clientHeight = this.ViewClientSize.Height;
            if (_showGate)
            {
                int gateResultHeight = (int)(clientHeight * 0.3);
                int spectrumHeight = (int)((clientHeight - gateResultHeight) * 0.62);
                if (null != m_gateResult)
                {
                    m_gateResult.DesiredSize = new System.Drawing.Size(clientWidth, gateResultHeight);
                }
                if (null != m_spectrumResult)
                {
                    m_spectrumResult.DesiredSize = new System.Drawing.Size(clientWidth, spectrumHeight);
                }
                if (null != m_resultMetrics)
                {
                    m_resultMetrics.DesiredSize = new System.Drawing.Size(clientWidth, clientHeight - gateResultHeight - spectrumHeight);
                }
            }
            else
            {
                // Without the gate graph, 62% goes to the spectrum. For height 600: spectrum 372,
                // metrics 228.
                int spectrumHeight = (int)(clientHeight * 0.62);
                if (null != m_spectrumResult)
                {
                    m_spectrumResult.DesiredSize = new System.Drawing.Size(clientWidth, spectrumHeight);
                }
                if (null != m_resultMetrics)
                {
                    m_resultMetrics.DesiredSize = new System.Drawing.Size(clientWidth, clientHeight - spectrumHeight);
                }
            }
            // Applies the DesiredSize values just assigned to the active layout.
            SizeLayout();
        }        
        #endregion

        #region Update Display
        /// <summary>
        /// Frees the spectrum graph's trace resources. OnVisibleChanged calls it when the view is
        /// hidden.
        /// </summary>
        public void ReleaseResources()
        {
            m_spectrumResult.SpectrumWindow.Traces.ReleaseResources();
        }

        /// <summary>
        /// Refreshes the gate graph first, then the spectrum graph, then the carrier reference
        /// values. Both partial and final draws use this method.
        /// </summary>
        public virtual void UpdateResults()
        {
            UpdateZeroSpanTrace();
            m_spectrumResult.UpdateGraphResultControl();
            UpdateCarrierResults();
        }

        /// <summary>
        /// Does nothing unless gate view is on. Trace data is copied only when the list length
        /// equals the measurement's DataAmount, so a size mismatch leaves the previous trace on
        /// screen.
        /// </summary>
        public void UpdateZeroSpanTrace()
        {
            if (m_gateView.Value)
            {
                zeroSpanTrace = _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ZeroSpanTrace");
                if (zeroSpanTrace != null)
                {
                    if (zeroSpanTrace.Value.Length == m_SemMeas.ZeroSpanTrace.DataAmount)
                    {
                        m_gateResult.m_gateGraph.SweepTime = m_SemMeas.ZeroSpanTrace.SweepTime;
                        // Points are spaced so the first and last samples span the full sweep
                        // time. For example, a 1 ms sweep with 1001 points gives 1 µs per point,
                        // starting at GateViewStartTime.
                        this.m_gateResult.m_gateGraph.SelectedTraceData.Update((_dataDictionary.SafeGet<Keysight.SA.Data.ITimeParameter>("GateViewStartTime")).Value, (m_SemMeas.ZeroSpanTrace.SweepTime / (m_SemMeas.ZeroSpanTrace.DataAmount - 1)), zeroSpanTrace.Value, m_SemMeas.ZeroSpanTrace.DataAmount, m_SemMeas.ZeroSpanTrace.NumberOfValidPoints);
                    }
                }
                // The second gate trace carries sync data only when EnableUnseenTrace is set.
                // Otherwise that trace is switched off.
                if (m_SemMeas.ZeroSpanTrace.EnableUnseenTrace)
                {
                    zeroSpanSyncTrace = _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<float>>("ZeroSpanSyncTrace");
                    if (zeroSpanSyncTrace != null)
                    {
                        if (zeroSpanSyncTrace.Value.Length == m_SemMeas.ZeroSpanTrace.DataAmount)
                        {
                            //update sync trace data
                            this.m_gateResult.m_gateGraph.Traces[1].Update((_dataDictionary.SafeGet<Keysight.SA.Data.ITimeParameter>("GateViewStartTime")).Value, (m_SemMeas.ZeroSpanTrace.SweepTime / (m_SemMeas.ZeroSpanTrace.DataAmount - 1)), zeroSpanSyncTrace.Value, m_SemMeas.ZeroSpanTrace.DataAmount, m_SemMeas.ZeroSpanTrace.NumberOfValidPoints);
                        }
                    }
                }
                else
                {
                    this.m_gateResult.m_gateGraph.Traces[1].On = false;
                }
                // Invalidate(false) repaints the gate graph without invalidating its child
                // controls.
                this.m_gateResult.m_gateGraph.Refresh();
                this.m_gateResult.m_gateGraph.Invalidate(false);
            }
        }

        /// <summary>
        /// Shows the channel power reference with a trailing " /". The measurement type then
        /// decides which of the three reference annotations is bold at size 14, which labels are
        /// shown, and which formatted reference values are copied. An unlisted type updates only
        /// the total-power string.
        /// </summary>
        public virtual void UpdateCarrierResults()
        {
            m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString =
                m_chanPwrRef.FormattedValue + " /";

            switch ((int)m_MeasType.Value)
            {
                case (int)RefType.BTS:
                    {
                        // The integration bandwidth for the current radio device is divided by one
                        // million, so 3 840 000 is shown as 3.84.
                        this.m_resultMetrics.m_MetricsWindow.CarrierIntegBW =
                            m_ChanIntegBW[_radioDeviceIndex.Value].Value / 1000000;

                        this.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
                        this.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 13, FontStyle.Regular);
                        this.m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 13, FontStyle.Regular);

                        this.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Text = "Total Power Ref";
                        this.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Text = "";

                        break;
                    }
                case (int)RefType.MS:
                    {
                        this.m_resultMetrics.m_MetricsWindow.CarrierIntegBW =
                            m_ChanIntegBW[_radioDeviceIndex.Value].Value / 1000000;

                        // Only the MS branch copies the PSD reference value, and only the
                        // spectrum-peak branch copies the peak reference value, matching which of
                        // them UpdateReferencePowerAnnotationVisible makes visible.
                        this.m_resultMetrics.m_MetricsWindow.CarrierPsdRefPower.FormatedString = m_chanPsdRef.FormattedValue;

                        this.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 13, FontStyle.Regular);
                        this.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);
                        this.m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 13, FontStyle.Regular);

                        this.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Text = "Total Power";
                        this.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Text = "PSD Ref";
                        break;
                    }
                case (int)RefType.SPECTRUMPEAK:
                    {
                        this.m_resultMetrics.m_MetricsWindow.CarrierIntegBW =
                            m_ChanIntegBW[_radioDeviceIndex.Value].Value / 1000000;

                        this.m_resultMetrics.m_MetricsWindow.CarrierPeakRefPower.FormatedString = m_chanPeakRef.FormattedValue;

                        this.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 13, FontStyle.Regular);
                        this.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 13, FontStyle.Regular);
                        this.m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Font = PenBrushFontFactory.GetFont("Arial", 14, FontStyle.Bold);

                        this.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Text = "Total Power";
                        this.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Text = "Spectrum Peak Ref";
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds one table row per offset from the offset settings and the side-indexed result
        /// arrays. Each side goes through one of three cases: dashes, dashes with pass/fail kept,
        /// or full values. Headers are then attached to the first five rows, the rows are handed to
        /// the metrics window, it is repainted, and TraceRefreshed is raised.
        /// </summary>
        private void UpdateNormalNumericResults()
        {
            int offsetNUMAmount = m_SemMeas.NumOfOffset;
            int tempOffsetIndex = 0;

            // This value and unit are passed by ref into every AddUnit call, for every offset and
            // both sides, so the unit chosen for one frequency cell carries into the next. The
            // unit starts with a leading space because the cell format puts no separator before
            // it.
            double lastNonMarginFrequencyValue = 0.0d;
            string frequencyUnit = " Hz";

            SemOffsetTableMember[] opvl = new SemOffsetTableMember[offsetNUMAmount];
            for (int loopIndex = 0; loopIndex < offsetNUMAmount; ++loopIndex)
            {
                // Start, stop and integration bandwidth are formatted as four significant digits
                // plus a unit string derived from the same value.
                opvl[loopIndex].StartFreq = string.Format(
                    "{0} {1}",
                    NumericStringFormatter.ToFourDigitsString(m_OffsetStartFrequencyArray[loopIndex].Value),
                    NumericStringFormatter.FreqUnitString(m_OffsetStartFrequencyArray[loopIndex].Value));

                opvl[loopIndex].StopFreq = string.Format(
                    "{0} {1}",
                    NumericStringFormatter.ToFourDigitsString(m_OffsetStopFrequencyArray[loopIndex].Value),
                    NumericStringFormatter.FreqUnitString(m_OffsetStopFrequencyArray[loopIndex].Value));

                opvl[loopIndex].IntegBW = string.Format(
                    "{0} {1}",
                    NumericStringFormatter.ToFourDigitsString(m_OffsetIntegBW[loopIndex].Value),
                    NumericStringFormatter.FreqUnitString(m_OffsetIntegBW[loopIndex].Value));

                // Lower-side result index for this offset, e.g. offset 1 → 4. The upper side below
                // uses one more.
                tempOffsetIndex = (loopIndex * 2 + 2);

                //Update the result for Left Side.
                if (m_OffsetState[loopIndex].Value == false ||
                    SemUIUtils.IsInactiveOrNaN(m_OffsetMinMargin[tempOffsetIndex].Value))
                {
                    // An offset that is off, or whose lower margin is inactive or NaN, shows
                    // dashes, and its margin flag is set to true instead of coming from the
                    // pass/fail array.
                    opvl[loopIndex].Column4 = strDashOut;
                    opvl[loopIndex].Column4_Margin = strDashOutWithParenthesis;
                    this.m_resultMetrics.m_MetricsWindow.Column4_MarginResult[loopIndex] = true;
                    opvl[loopIndex].Column5 = strDashOut;
                }
                else if (m_OffsetState[loopIndex].Value == true &&
                    double.IsPositiveInfinity(m_OffsetMinMargin[tempOffsetIndex].Value))
                {
                    // A +infinity margin also shows dashes, but the margin flag takes the real
                    // pass/fail entry for this side.
                    opvl[loopIndex].Column4 = strDashOut;
                    opvl[loopIndex].Column4_Margin = strDashOutWithParenthesis;
                    this.m_resultMetrics.m_MetricsWindow.Column4_MarginResult[loopIndex] = m_OffsetResultPassFailArray[tempOffsetIndex].Value;
                    opvl[loopIndex].Column5 = strDashOut;
                }
                else
                {
                    // Only a finite, active margin reaches the detailed formatter, which fills
                    // Column4/Column5 according to measurement type and view selection.
                    UpdateOffsetResultsLower(opvl, loopIndex, tempOffsetIndex, offsetNUMAmount, ref lastNonMarginFrequencyValue, ref frequencyUnit);
                }

                //Update the result for Right Side.
                tempOffsetIndex = (loopIndex * 2 + 3);
                // Upper side: same three cases as the lower side, written into Column6/Column7
                // with index 2n+3.
                if (m_OffsetState[loopIndex].Value == false ||
                    SemUIUtils.IsInactiveOrNaN(m_OffsetMinMargin[tempOffsetIndex].Value))
                {
                    opvl[loopIndex].Column6 = strDashOut;
                    opvl[loopIndex].Column6_Margin = strDashOutWithParenthesis;
                    this.m_resultMetrics.m_MetricsWindow.Column6_MarginResult[loopIndex] = true;
                    opvl[loopIndex].Column7 = strDashOut;
                }
                else if (m_OffsetState[loopIndex].Value == true &&
                    double.IsPositiveInfinity(m_OffsetMinMargin[tempOffsetIndex].Value))
                {
                    opvl[loopIndex].Column6 = strDashOut;
                    opvl[loopIndex].Column6_Margin = strDashOutWithParenthesis;
                    this.m_resultMetrics.m_MetricsWindow.Column6_MarginResult[loopIndex] = m_OffsetResultPassFailArray[tempOffsetIndex].Value;
                    opvl[loopIndex].Column7 = strDashOut;
                }
                else
                {
                    UpdateOffsetResultsUpper(opvl, loopIndex, tempOffsetIndex, offsetNUMAmount, ref lastNonMarginFrequencyValue, ref frequencyUnit);
                }
            }

            // The headers go on the first five rows only. The table reads them from those fixed
            // rows.
            opvl[0].ColumnHeader = m_ColumnHeader1;
            opvl[1].ColumnHeader = m_ColumnHeader2;
            opvl[2].ColumnHeader = m_ColumnHeader3;
            opvl[3].ColumnHeader = m_ColumnHeader4;
            opvl[4].ColumnHeader = m_ColumnHeader5;

            // The finished rows are handed to the metrics window in one call, then the window is
            // repainted without its child controls.
            m_resultMetrics.m_MetricsWindow.AddOffsetPower(opvl);
            ((Control)m_resultMetrics.m_MetricsWindow).Invalidate(false);

            // Listeners are notified only after the table has been rebuilt. The field is
            // null-checked because it has no subscriber by default.
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Update offset results for Left side.
        /// </summary>
        /// <param name="opvl">OffsetPeakOutput</param>
        /// <param name="loopIndex">Loop index</param>
        /// <param name="offsetIndex">Offset Index</param>
        /// <param name="numOfOffset">Num of offset</param>
        /// <param name="handleValue">Frictional value to init format. Sample data: 659.888879716 MHz.</param>
        /// <param name="frequencyUnit">Frequency unit. Sample data: "Hz"</param>
        public void UpdateOffsetResultsLower(SemOffsetTableMember[] opvl, int loopIndex, int offsetIndex, int numOfOffset, ref double handleValue, ref string frequencyUnit)
        {
            // BTS uses the peak-level, level-ratio and integrated-power arrays. Other types use
            // the PSD level and ratio arrays. In every case the margin cell shows the min margin
            // in parentheses, and the margin flag takes the side's pass/fail entry.
            bool isBTS = ((RefType)(m_MeasType.Value) == RefType.BTS) ? true : false;
            if (isBTS)
            {
                switch (((ViewSelectionEnum)(m_ViewSelection.Value)))
                {
                    case ViewSelectionEnum.Power:
                        {
                            // The level goes through SemUIUtils.GetUnitTerminatedResult with the
                            // Y-axis unit and its conversion data, so this cell follows the chosen
                            // Y unit while the ratio cells stay plain numbers.
                            opvl[loopIndex].Column4 = SemUIUtils.GetUnitTerminatedResult(m_OffsetMinMarginLevel[offsetIndex], m_UnitConversionData, m_YAxisUnit);
                            // N2 rounds to two decimals with group separators, e.g. −3.456 →
                            // "(-3.46)".
                            opvl[loopIndex].Column4_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column4_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            // AddUnit updates the shared value and unit before the frequency cell
                            // is formatted. The number and unit are then joined with no separator,
                            // so "{0}{1}" with " Hz" gives "x Hz".
                            SemUIUtils.AddUnit(m_OffsetMinMarginFrequency[offsetIndex].Value, ref handleValue, ref frequencyUnit);
                            opvl[loopIndex].Column5 = string.Format(
                                "{0}{1}",
                                NumericStringFormatter.ToFourDigitsString(m_OffsetMinMarginFrequency[offsetIndex].Value),
                                frequencyUnit);
                            break;
                        }

                    case ViewSelectionEnum.Ratio:
                        {
                            // A NaN ratio shows dashes in the value cell, while the margin and
                            // frequency cells are still filled.
                            if (double.IsNaN(m_OffsetMinMarginLevelRatio[offsetIndex].Value))
                            {
                                opvl[loopIndex].Column4 = strDashOut;
                            }
                            else
                            {
                                opvl[loopIndex].Column4 = m_OffsetMinMarginLevelRatio[offsetIndex].Value.ToString("N2");
                            }

                            opvl[loopIndex].Column4_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column4_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;

                            SemUIUtils.AddUnit(m_OffsetMinMarginFrequency[offsetIndex].Value, ref handleValue, ref frequencyUnit);
                            opvl[loopIndex].Column5 = string.Format(
                                "{0}{1}",
                                NumericStringFormatter.ToFourDigitsString(m_OffsetMinMarginFrequency[offsetIndex].Value),
                                frequencyUnit);
                            break;
                        }

                    case ViewSelectionEnum.Intergration:
                        {
                            // The integration view shows the integrated power ratio in Column4 and
                            // the unit-terminated integrated power in Column5 instead of a
                            // frequency.
                            if (double.IsNaN(m_OffsetIntegPwrRatio[offsetIndex].Value))
                            {
                                opvl[loopIndex].Column4 = strDashOut;
                            }
                            else
                            {
                                opvl[loopIndex].Column4 = m_OffsetIntegPwrRatio[offsetIndex].Value.ToString("N2");
                            }

                            opvl[loopIndex].Column4_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column4_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            opvl[loopIndex].Column5 = SemUIUtils.GetUnitTerminatedResult(m_OffsetIntegPwr[offsetIndex], m_UnitConversionData, m_YAxisUnit);
                            break;
                        }
                }
            }
            else
            {
                // For MS and spectrum-peak types the values come from the PSD arrays and are shown
                // as plain two-decimal numbers without unit termination.
                switch (((ViewSelectionEnum)(m_ViewSelection.Value)))
                {
                    case ViewSelectionEnum.Power:
                        {
                            opvl[loopIndex].Column4 = m_OffsetPSDLevel[offsetIndex].Value.ToString("N2");
                            opvl[loopIndex].Column4_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column4_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            SemUIUtils.AddUnit(m_OffsetMinMarginFrequency[offsetIndex].Value, ref handleValue, ref frequencyUnit);
                            opvl[loopIndex].Column5 = string.Format(
                                "{0}{1}",
                                NumericStringFormatter.ToFourDigitsString(m_OffsetMinMarginFrequency[offsetIndex].Value),
                                frequencyUnit);
                            break;
                        }

                    case ViewSelectionEnum.Ratio:
                        {
                            if (double.IsNaN(m_OffsetPSDRatio[offsetIndex].Value))
                            {
                                opvl[loopIndex].Column4 = strDashOut;
                            }
                            else
                            {
                                opvl[loopIndex].Column4 = m_OffsetPSDRatio[offsetIndex].Value.ToString("N2");
                            }
                            opvl[loopIndex].Column4_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column4_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;

                            SemUIUtils.AddUnit(m_OffsetMinMarginFrequency[offsetIndex].Value, ref handleValue, ref frequencyUnit);
                            opvl[loopIndex].Column5 = string.Format(
                                "{0}{1}",
                                NumericStringFormatter.ToFourDigitsString(m_OffsetMinMarginFrequency[offsetIndex].Value),
                                frequencyUnit);
                            break;
                        }

                    // Here Column5 shows the PSD level as a plain N2 number rather than a
                    // frequency.
                    case ViewSelectionEnum.Intergration:
                        {
                            if (double.IsNaN(m_OffsetPSDRatio[offsetIndex].Value))
                            {
                                opvl[loopIndex].Column4 = strDashOut;
                            }
                            else
                            {
                                opvl[loopIndex].Column4 = m_OffsetPSDRatio[offsetIndex].Value.ToString("N2");
                            }
                            opvl[loopIndex].Column4_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column4_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            opvl[loopIndex].Column5 = m_OffsetPSDLevel[offsetIndex].Value.ToString("N2");
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Update offset results for Right side.
        /// </summary>
        /// <param name="opvl">OffsetPeakOutput</param>
        /// <param name="loopIndex">Loop index</param>
        /// <param name="offsetIndex">Offset Index</param>
        /// <param name="numOfOffset">Num of offset</param>
        /// <param name="handleValue">Frictional value to init format. Sample data: 659.888879716 MHz.</param>
        /// <param name="frequencyUnit">Frequency unit. Sample data: "Hz"</param>
        public void UpdateOffsetResultsUpper(SemOffsetTableMember[] opvl, int loopIndex, int offsetIndex, int numOfOffset, ref double handleValue, ref string frequencyUnit)
        {
            // Same rules as UpdateOffsetResultsLower, applied to the upper side and written into
            // Column6, Column6_Margin, Column6_MarginResult and Column7.
            bool isBTS = ((RefType)(m_MeasType.Value) == RefType.BTS) ? true : false;
            if (isBTS)
            {
                switch (((ViewSelectionEnum)(m_ViewSelection.Value)))
                {
                    case ViewSelectionEnum.Power:
                        {
                            opvl[loopIndex].Column6 = SemUIUtils.GetUnitTerminatedResult(m_OffsetMinMarginLevel[offsetIndex], m_UnitConversionData, m_YAxisUnit);
                            opvl[loopIndex].Column6_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column6_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            SemUIUtils.AddUnit(m_OffsetMinMarginFrequency[offsetIndex].Value, ref handleValue, ref frequencyUnit);
                            opvl[loopIndex].Column7 = string.Format(
                                "{0}{1}",
                                NumericStringFormatter.ToFourDigitsString(m_OffsetMinMarginFrequency[offsetIndex].Value),
                                frequencyUnit);
                            break;
                        }

                    case ViewSelectionEnum.Ratio:
                        {
                            if (double.IsNaN(m_OffsetMinMarginLevelRatio[offsetIndex].Value))
                            {
                                opvl[loopIndex].Column6 = strDashOut;
                            }
                            else
                            {
                                opvl[loopIndex].Column6 = m_OffsetMinMarginLevelRatio[offsetIndex].Value.ToString("N2");
                            }

                            opvl[loopIndex].Column6_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column6_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            SemUIUtils.AddUnit(m_OffsetMinMarginFrequency[offsetIndex].Value, ref handleValue, ref frequencyUnit);
                            opvl[loopIndex].Column7 = string.Format(
                                "{0}{1}",
                                NumericStringFormatter.ToFourDigitsString(m_OffsetMinMarginFrequency[offsetIndex].Value),
                                frequencyUnit);
                            break;
                        }

                    case ViewSelectionEnum.Intergration:
                        {
                            if (double.IsNaN(m_OffsetIntegPwrRatio[offsetIndex].Value))
                            {
                                opvl[loopIndex].Column6 = strDashOut;
                            }
                            else
                            {
                                opvl[loopIndex].Column6 = m_OffsetIntegPwrRatio[offsetIndex].Value.ToString("N2");
                            }
                            opvl[loopIndex].Column6_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column6_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            opvl[loopIndex].Column7 = SemUIUtils.GetUnitTerminatedResult(m_OffsetIntegPwr[offsetIndex], m_UnitConversionData, m_YAxisUnit);
                            break;
                        }
                }
            }
            else
            {
                switch (((ViewSelectionEnum)(m_ViewSelection.Value)))
                {
                    case ViewSelectionEnum.Power:
                        {
                            opvl[loopIndex].Column6 = m_OffsetPSDLevel[offsetIndex].Value.ToString("N2");
                            opvl[loopIndex].Column6_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column6_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            SemUIUtils.AddUnit(m_OffsetMinMarginFrequency[offsetIndex].Value, ref handleValue, ref frequencyUnit);
                            opvl[loopIndex].Column7 = string.Format(
                                "{0}{1}",
                                NumericStringFormatter.ToFourDigitsString(m_OffsetMinMarginFrequency[offsetIndex].Value),
                                frequencyUnit);
                            break;
                        }

                    case ViewSelectionEnum.Ratio:
                        {
                            if (double.IsNaN(m_OffsetPSDRatio[offsetIndex].Value))
                            {
                                opvl[loopIndex].Column6 = strDashOut;
                            }
                            else
                            {
                                opvl[loopIndex].Column6 = m_OffsetPSDRatio[offsetIndex].Value.ToString("N2");
                            }

                            opvl[loopIndex].Column6_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column6_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            SemUIUtils.AddUnit(m_OffsetMinMarginFrequency[offsetIndex].Value, ref handleValue, ref frequencyUnit);
                            opvl[loopIndex].Column7 = string.Format(
                                "{0}{1}",
                                NumericStringFormatter.ToFourDigitsString(m_OffsetMinMarginFrequency[offsetIndex].Value),
                                frequencyUnit);
                            break;
                        }

                    case ViewSelectionEnum.Intergration:
                        {
                            if (double.IsNaN(m_OffsetPSDRatio[offsetIndex].Value))
                            {
                                opvl[loopIndex].Column6 = strDashOut;
                            }
                            else
                            {
                                opvl[loopIndex].Column6 = m_OffsetPSDRatio[offsetIndex].Value.ToString("N2");
                            }
                            opvl[loopIndex].Column6_Margin = string.Format("({0})", m_OffsetMinMargin[offsetIndex].Value.ToString("N2"));
                            this.m_resultMetrics.m_MetricsWindow.Column6_MarginResult[loopIndex] = m_OffsetResultPassFailArray[offsetIndex].Value;
                            opvl[loopIndex].Column7 = m_OffsetPSDLevel[offsetIndex].Value.ToString("N2");
                            break;
                        }
                }
            }
        }

        private void m_LimitLine_ValueChanged(object sender, EventArgs e)
        {
            // Posts the limit-line update through SafeBeginInvoke, so the graph traces are
            // switched from the control's own thread.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdataLimitLineState();
            });
        }

        /// <summary>
        /// update the displaying state of limit line based on the latest m_LimitLine value.
        /// </summary>
        private void UpdataLimitLineState()
        {
            // Traces 1 and 2 always follow the flag. Trace 3 is switched only when
            // CombinedLimitTraceAvailable is true, and in Cvoapps mode the reference line follows
            // the flag too.
            if (m_LimitLine.Value)
            {
                m_spectrumResult.SpectrumWindow.Traces[1].On = true;
                m_spectrumResult.SpectrumWindow.Traces[2].On = true;

                if (m_spectrumResult.CombinedLimitTraceAvailable)
                {
                    m_spectrumResult.SpectrumWindow.Traces[3].On = true;
                }

                if (m_measMode == MeasMode.Cvoapps)
                {
                    m_spectrumResult.SpectrumWindow.IsLimitReferenceLineOn = true;
                }
            }
            else
            {
                m_spectrumResult.SpectrumWindow.Traces[1].On = false;
                m_spectrumResult.SpectrumWindow.Traces[2].On = false;

                if (m_spectrumResult.CombinedLimitTraceAvailable)
                {
                    m_spectrumResult.SpectrumWindow.Traces[3].On = false;
                }

                if (m_measMode == MeasMode.Cvoapps)
                {
                    m_spectrumResult.SpectrumWindow.IsLimitReferenceLineOn = false;
                }
            }
        }

        private void m_MeasType_ValueChanged(object sender, EventArgs e)
        {
            // A measurement type change updates the reference annotation visibility and, through
            // it, the headers. The table picks up the new headers on its next rebuild.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateReferencePowerAnnotationVisible();
            });
        }

        /// <summary>
        /// Sets the reference line level from the first enabled offset, among the first six, whose
        /// fail mask is Relative or Absolute. Relative adds the start offset to the carrier
        /// reference for the measurement type; Absolute uses the start value as is. If none
        /// matches, the level is unchanged, but the line is still made visible.
        /// </summary>
        public void UpdateLimitReferenceLine_VideoApps()
        {
            switch ((int)m_MeasType.Value)
            {
                case (int)RefType.BTS:
                    {
                        double tempBTSOffset = 0.0;
                        for (int i = 0; i < 6; i++)
                        {
                            if (m_OffsetState[i].Value == true)
                            {
                                if ((FailMask)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("OffsetLimitFailMaskBTS")[i].Value == FailMask.Relative)
                                {
                                    tempBTSOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetLimitRelStartBTS")[i].Value;
                                    // Relative case: channel power reference −10 with a relative
                                    // start of −30 places the line at −40.
                                    m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.Value = (m_chanPwrRef.Value + tempBTSOffset);
                                    // This break leaves the for loop, so later offsets are not
                                    // examined once a line level is set.
                                    break;
                                }
                                else if ((FailMask)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("OffsetLimitFailMaskBTS")[i].Value == FailMask.Absolute)
                                {
                                    tempBTSOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetLimitAbsStartBTS")[i].Value;
                                    m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.Value = tempBTSOffset;
                                    break;
                                }
                            }
                        }

                        break;
                    }

                case (int)RefType.MS:
                    {
                        double tempMSOffset = 0.0;
                        for (int i = 0; i < 6; i++)
                        {
                            if (m_OffsetState[i].Value == true)
                            {
                                if ((FailMask)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("OffsetLimitFailMaskBTS")[i].Value == FailMask.Relative)
                                {
                                    tempMSOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetLimitRelStartBTS")[i].Value;
                                    m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.Value = (m_chanPsdRef.Value + tempMSOffset);
                                    break;
                                }
                                else if ((FailMask)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("OffsetLimitFailMaskBTS")[i].Value == FailMask.Absolute)
                                {
                                    tempMSOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetLimitAbsStartBTS")[i].Value;
                                    m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.Value = tempMSOffset;
                                    break;
                                }
                            }
                        }
                        break;
                    }
                case (int)RefType.SPECTRUMPEAK:
                    {
                        double tempOffset = 0.0;
                        for (int i = 0; i < 6; i++)
                        {
                            if (m_OffsetState[i].Value == true)
                            {
                                if ((FailMask)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("OffsetLimitFailMaskBTS")[i].Value == FailMask.Relative)
                                {
                                    tempOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetLimitRelStartBTS")[i].Value;

                                    m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.Value = (m_chanPeakRef.Value + tempOffset);
                                    break;
                                }
                                else if ((FailMask)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("OffsetLimitFailMaskBTS")[i].Value == FailMask.Absolute)
                                {
                                    tempOffset = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("OffsetLimitAbsStartBTS")[i].Value;
                                    m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.Value = tempOffset;
                                    break;
                                }
                            }
                        }
                        break;
                    }
            }
            m_spectrumResult.SpectrumWindow.LimitReferenceLine_VideoApps.Visible = true;
        }

        /// <summary>
        /// BTS hides both the PSD and peak references, MS shows only PSD, and spectrum peak shows
        /// only peak. Any other type leaves visibility unchanged. The column headers are then
        /// recomputed.
        /// </summary>
        protected virtual void UpdateReferencePowerAnnotationVisible()
        {
            switch ((int)m_MeasType.Value)
            {
                case (int)RefType.BTS:
                    {
                        this.m_resultMetrics.m_MetricsWindow.CarrierPsdRefVisible = false;
                        this.m_resultMetrics.m_MetricsWindow.CarrierPeakRefVisible = false;
                        break;
                    }
                case (int)RefType.MS:
                    {
                        this.m_resultMetrics.m_MetricsWindow.CarrierPsdRefVisible = true;
                        this.m_resultMetrics.m_MetricsWindow.CarrierPeakRefVisible = false;
                        break;
                    }
                case (int)RefType.SPECTRUMPEAK:
                    {
                        this.m_resultMetrics.m_MetricsWindow.CarrierPsdRefVisible = false;
                        this.m_resultMetrics.m_MetricsWindow.CarrierPeakRefVisible = true;
                        break;
                    }
            }
            UpdateMetricsAnnotations();
        }
        private void m_ViewSelection_ValueChanged(object sender, EventArgs e)
        {
            // View selection, Y unit and radio standard changes all just recompute the headers on
            // the UI thread. The rows change when the table is rebuilt.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateMetricsAnnotations();
            });
        }

        private void m_YAxisUnit_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateMetricsAnnotations();
            });
        }

        private void m_RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateMetricsAnnotations();
            });
        }

        protected void DataObjectReferences_ValueChanged(object sender, EventArgs e)
        {
            // Rebinds the offset parameter arrays for the new radio device on the UI thread.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateReferenceDataObjects();
            });
        }
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // Shows or hides the dirty-marker indicator to match the flag and repaints the metrics
            // window.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                this.m_resultMetrics.m_MetricsWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                this.m_resultMetrics.m_MetricsWindow.Invalidate(false);
            });
        }
        /// <summary>
        /// Sets the five header strings from the measurement type and view selection. BTS and
        /// spectrum peak label Power/Ratio as peak columns, MS labels them as integrated columns,
        /// and units come from the Y-axis unit. An unlisted type leaves the previous headers in
        /// place.
        /// </summary>
        protected void UpdateMetricsAnnotations()
        {
            ViewSelectionEnum viewSelection = (ViewSelectionEnum)m_ViewSelection.Value;

            // Without a bound Y-axis unit parameter, headers use "dBm". MS headers add "/Hz" to
            // this unit, e.g. "dBm/Hz".
            string unitString = "dBm";
            if (m_YAxisUnit != null)
            {
                unitString = SemUIUtils.GetUnitString(m_YAxisUnit.Value);
            }
           
            switch ((int)m_MeasType.Value)
            {
                case (int)RefType.BTS:
                    {
                        switch (viewSelection)
                        {
                            case ViewSelectionEnum.Power:
                                {
                                    this.m_ColumnHeader1 = "<- Peak ->";
                                    this.m_ColumnHeader2 = unitString;
                                    this.m_ColumnHeader3 = "Freq (Hz)";

                                    this.m_ColumnHeader4 = unitString;
                                    this.m_ColumnHeader5 = "Freq (Hz)";
                                    break;
                                }
                            case ViewSelectionEnum.Ratio:
                                {
                                    this.m_ColumnHeader1 = "<- Peak ->";
                                    // BTS ratios are labelled dBc, while MS and spectrum peak
                                    // ratios are labelled dB.
                                    this.m_ColumnHeader2 = "dBc";
                                    this.m_ColumnHeader3 = "Freq (Hz)";
                                    this.m_ColumnHeader4 = "dBc";
                                    this.m_ColumnHeader5 = "Freq (Hz)";
                                    break;
                                }
                            case ViewSelectionEnum.Intergration:
                                {
                                    this.m_ColumnHeader1 = "<- Integ ->";
                                    this.m_ColumnHeader2 = "dBc";
                                    this.m_ColumnHeader3 = unitString;
                                    this.m_ColumnHeader4 = "dBc";
                                    this.m_ColumnHeader5 = unitString;
                                    break;
                                }
                        }
                        break;
                    }

                case (int)RefType.MS:
                    {
                        switch (viewSelection)
                        {
                            case ViewSelectionEnum.Power:
                                {
                                    this.m_ColumnHeader1 = "<- Integ ->";
                                    this.m_ColumnHeader2 = unitString + "/Hz";
                                    this.m_ColumnHeader3 = "Freq (Hz)";

                                    this.m_ColumnHeader4 = unitString + "/Hz";
                                    this.m_ColumnHeader5 = "Freq (Hz)";
                                    break;
                                }
                            case ViewSelectionEnum.Ratio:
                                {
                                    this.m_ColumnHeader1 = "<- Integ ->";
                                    this.m_ColumnHeader2 = "dB";
                                    this.m_ColumnHeader3 = "Freq (Hz)";
                                    this.m_ColumnHeader4 = "dB";
                                    this.m_ColumnHeader5 = "Freq (Hz)";
                                    break;
                                }
                            case ViewSelectionEnum.Intergration:
                                {
                                    this.m_ColumnHeader1 = "<- Integ -> ";
                                    this.m_ColumnHeader2 = "dB";
                                    this.m_ColumnHeader3 = unitString + "/Hz";
                                    this.m_ColumnHeader4 = "dB";
                                    this.m_ColumnHeader5 = unitString + "/Hz";
                                    break;
                                }
                        }
                        break;
                    }

                case (int)RefType.SPECTRUMPEAK:
                    {
                        switch (viewSelection)
                        {
                            case ViewSelectionEnum.Power:
                                {
                                    this.m_ColumnHeader1 = "<- Peak ->";
                                    this.m_ColumnHeader2 = unitString;
                                    this.m_ColumnHeader3 = "Freq (Hz)";


                                    this.m_ColumnHeader4 = unitString;
                                    this.m_ColumnHeader5 = "Freq (Hz)";
                                    break;
                                }
                            case ViewSelectionEnum.Ratio:
                                {
                                    this.m_ColumnHeader1 = "<- Peak ->";
                                    this.m_ColumnHeader2 = "dB";
                                    this.m_ColumnHeader3 = "Freq (Hz)";
                                    this.m_ColumnHeader4 = "dB";
                                    this.m_ColumnHeader5 = "Freq (Hz)";
                                    break;
                                }
                            case ViewSelectionEnum.Intergration:
                                {
                                    this.m_ColumnHeader1 = "<- Peak -> ";
                                    this.m_ColumnHeader2 = "dB";
                                    this.m_ColumnHeader3 = unitString;
                                    this.m_ColumnHeader4 = "dB";
                                    this.m_ColumnHeader5 = unitString;
                                    break;
                                }
                        }
                        break;
                    }
            }
        }
     
        /// <summary>
        /// Radio device index 0 binds the BTS start, stop, bandwidth and state arrays. Any other
        /// value, negative included, binds the MS arrays. Only the fields change; existing event
        /// subscriptions are left alone.
        /// </summary>
        protected virtual void UpdateReferenceDataObjects()
        {
            if (_radioDeviceIndex.Value == 0)	// Use BTS Value
            {
                m_OffsetStartFrequencyArray = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("OffsetStartFrequencyBTS");
                m_OffsetStopFrequencyArray = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("OffsetStopFrequencyBTS");
                m_OffsetIntegBW = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("OffsetIntegBWBTS");
                m_OffsetState = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("OffsetStateBTS");
            }
            else                // Use MS Value
            {
                m_OffsetStartFrequencyArray = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("OffsetStartFrequencyMS");
                m_OffsetStopFrequencyArray = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("OffsetStopFrequencyMS");
                m_OffsetIntegBW = _dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("OffsetIntegBWMS");
                m_OffsetState = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("OffsetStateMS");
            }
        }

        #endregion

        #region Public events
        /// <summary>
        /// Public delegate field raised, with EventArgs.Empty, at the end of every offset table
        /// rebuild. Callers can assign it directly or add handlers with +=.
        /// </summary>
        public EventHandler TraceRefreshed;
        #endregion

    }
}
#endregion
