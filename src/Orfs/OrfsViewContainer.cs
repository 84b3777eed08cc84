/*
 * Displays results for the ORFS measurement. It builds a measurement bar and ten result views over
 * the measurement's shared data dictionary, then activates one view chosen from three enum
 * parameters: view selection, measurement method and measurement type. Parameter-change callbacks
 * queue view switches and label refreshes through ControlsHelper.SafeBeginInvoke. The DrawResults
 * override redraws the active view while holding the measurement's SyncRoot lock, driven by the
 * PartialUpdateNeeded, ResultDataReady and DirtyMarker flags in the dictionary. Key overrides open
 * soft panels through PanelBase.SetContext, and the zoom, next-window and marker keys act on the
 * view those same selection rules made active.
 */
namespace Agilent.SA.Measurements.Orfs
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.MAC.Orfs;
    using Agilent.SA.Utils;
    using Agilent.SA.Types;
    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;

    [DesignerCategory("")]
    public class OrfsViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Data dictionary of the measurement. All parameters bound below and all views except
        /// SpectrumView read from this one instance.
        /// </summary>
        private IDataDictionary m_data;

        private OrfsMeasBar m_measBar;
        private OrfsMeasurement m_orfsMeas;

        private MultiOffsetModView m_multiOffsetModView;
        private MultiOffsetTransView m_multiOffsetTransView;
        private MultiOffsetModTransView m_multiOffsetModTransView;
        private SingleOffsetView m_singleOffsetView;
        private SpectrumView m_spectrumView;
        private CarrierInfoMultiOffsetView m_carrierinfoMultiOffsetModView;
        private CarrierInfoMultiOffsetModSwView m_carrierinfoMultiOffsetModSwView;
        private CarrierInfoSingleOffsetView m_carrierInfoSingleOffsetView;
        private CarrierInfoSingleOffsetModSwView m_carrierInfoSingleOffsetModSwView;
        private CarrierInfoSweptView m_carrierInfoSweptView;

        private OrfsMarkerUIHandler m_markerUIHandler;

        /// <summary>
        /// Set when the ViewSelection parameter changes and cleared at the end of DrawResults. It
        /// forces a full redraw of the newly selected view even when ResultDataReady is false.
        /// </summary>
        private bool m_isViewSelectionChanged;

        protected SOAppsTerminationProvider m_yUnitTermProvider;

        private IEnumParameter m_measType;
        private IEnumParameter m_measMethod;
        private IEnumParameter m_multiOffsetFreqList;
        private IEnumParameter m_viewSelection;
        private IEnumParameter m_actualMCBtsClass;
        private IBooleanParameter m_mcBtsClassAutoDet;
        private IBooleanParameter m_isDataReady;
        private IBooleanParameter m_partialUpdate;
        private IBooleanParameter m_dirtyMarkerFlag;

        private IContainer components;

        /// <summary>
        /// Raised after every SwitchView and every next-window key press, including the
        /// BasebandDemod case where no window actually moves.
        /// </summary>
        public event EventHandler SelectedWindowChanged;
        /// <summary>
        /// Raised on every DrawResults pass that gets past the measurement type check, while the
        /// SyncRoot lock is still held. Handlers therefore run inside that lock.
        /// </summary>
        public event EventHandler TraceRefreshed;

        #region ISA integration

        /// <summary>
        /// Initializes a new instance of the <see cref="OrfsViewContainer"/> class.
        /// </summary>
        public OrfsViewContainer()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrfsViewContainer"/> class.
        /// </summary>
        /// <param name="theMeas">parent measurement</param>
        /// <param name="parentView">parent view</param>
        /// <param name="measMode">measurement mode</param>
        public OrfsViewContainer(
            IMeasurement theMeas,
            IApplicationView parentView,
            MeasMode measMode): base(theMeas, parentView)
        {
            // The cast throws if the measurement passed in is not an OrfsMeasurement, so this
            // container only works with that type.
            m_orfsMeas = (OrfsMeasurement)theMeas;
            m_data = ((IDataContainer)m_orfsMeas).DataDictionary;


            InitializeComponent();

            // The measurement bar must exist before AddDisplays, because SwitchView, reached from
            // AddDisplays, writes to m_measBar.CellAB.
            CreatMeasBar();
            UpdateAssociations();
            // Binding must come before AddDisplays, because SwitchView and
            // SwitchMultiOffsetFreqLabel read m_viewSelection, m_measMethod, m_measType and
            // m_multiOffsetFreqList.
            BindDataObjects();

            AddDisplays();

            // The termination provider is built from the same data dictionary the views use.
            TerminationProvider = new SOAppsTerminationProvider(m_data);

            // Handlers are connected only after every view exists, so a parameter change can never
            // reach a null view field.
            InitializeEvents();

            // The default view is set after AddDisplays has already activated the view that
            // matches the current parameters. Activation does not depend on this assignment.
            this.DefaultView = m_spectrumView;

            // Created last because it is given this fully built container together with the
            // measurement's marker data handler and SCPI name.
            m_markerUIHandler = new OrfsMarkerUIHandler(m_data, m_orfsMeas, this, m_orfsMeas.MarkerDataHandler, m_orfsMeas.ScpiName);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrfsViewContainer"/> class.
        /// </summary>
        /// <param name="theMeas">parent measurement</param>
        /// <param name="parentView">parent view</param>
        /// <param name="measMode">measurement mode</param>
        /// <param name="defPanel">default panel indicator</param>
        public OrfsViewContainer(
              IMeasurement theMeas,
              IApplicationView parentView,
              MeasMode measMode,
              SoftPanelActivationInfo defPanel)
            : this(theMeas, parentView, measMode)
        {
            // Set only after the chained constructor has fully built the views and connected the
            // events.
            this.DefaultPanel = defPanel;
        }

        /// <summary>
        /// Looks up every parameter this container reacts to by its dictionary key. The two
        /// multi-carrier BTS class parameters use SafeGet, and all the others go through
        /// DDUtil.NullCheck.
        /// </summary>
        private void BindDataObjects()
        {
            m_measType = DDUtil.NullCheck(m_data, "MeasType") as IEnumParameter;
            m_measMethod = DDUtil.NullCheck(m_data, "MeasMethod") as IEnumParameter;
            m_multiOffsetFreqList = DDUtil.NullCheck(m_data, "MultiOffsetFreqList") as IEnumParameter;
            m_viewSelection = DDUtil.NullCheck(m_data, "ViewSelection") as IEnumParameter;
            m_actualMCBtsClass = m_data.SafeGet<IEnumParameter>("ActualMCBtsClass");
            m_mcBtsClassAutoDet = m_data.SafeGet<IBooleanParameter>("MCBtsClassAutoDet");
            m_isDataReady = DDUtil.NullCheck(m_data, "ResultDataReady") as IBooleanParameter;
            m_partialUpdate = DDUtil.NullCheck(m_data, "PartialUpdateNeeded") as IBooleanParameter;
            m_dirtyMarkerFlag = DDUtil.NullCheck(m_data, "DirtyMarker") as IBooleanParameter;
        }

        /// <summary>
        /// Connects parameter-change events through the base EventConnectionManager. Measurement
        /// type, measurement method and view selection all lead to SwitchView. The offset frequency
        /// list refreshes its label.
        /// </summary>
        private void InitializeEvents()
        {
            EventConnectionManager.Add(m_measType, OnMeasTypeValueChanged);
            EventConnectionManager.Add(m_measMethod, OnMeasMethodValueChanged);
            EventConnectionManager.Add(m_multiOffsetFreqList, OnMultiOffsetFreqListValueChanged);

            // The actual BTS class and its auto-detect flag share one handler because the
            // displayed text combines both values. That text is refreshed only when one of them
            // changes; construction does not call SwitchMCBtsClassText.
            EventConnectionManager.Add(m_actualMCBtsClass, OnActualMCBtsClassValueChanged);
            EventConnectionManager.Add(m_mcBtsClassAutoDet, OnActualMCBtsClassValueChanged);

            EventConnectionManager.Add(m_viewSelection, OnViewSelectionValueChanged);
        }

        private void CreatMeasBar()
        {
            // Cell B3 is blanked. The bar is added to Controls, its value-changed events are
            // registered with the shared EventConnectionManager, and it is published as the base
            // MeasurementBar.
            m_measBar = new OrfsMeasBar(m_orfsMeas);
            m_measBar.CellB3 = "";
            Controls.Add(m_measBar);
            m_measBar.InitializeValueChangedEvents(EventConnectionManager); 
            MeasurementBar = m_measBar;
        }

        /// <summary>
        /// Builds the ten views and sets their initial metrics titles. Each gets a fixed ViewName
        /// before AddView registers it. SwitchView and SwitchMultiOffsetFreqLabel are then called
        /// once directly, because the change handlers that normally trigger them are not connected
        /// until InitializeEvents runs.
        /// </summary>
        private void AddDisplays()
        {
            m_multiOffsetModView = new MultiOffsetModView(m_data);
            // These titles are only initial values. SwitchView overwrites the titles of the shared
            // carrier-info views to match the current measurement type.
            m_multiOffsetModView.MetricsWindow.TitleLabelText = SoftpanelResources.Modulation;

            m_multiOffsetTransView = new MultiOffsetTransView(m_data);
            m_multiOffsetTransView.MetricsWindow.TitleLabelText = SoftpanelResources.Switching;

            m_multiOffsetModTransView = new MultiOffsetModTransView(m_data);

            m_singleOffsetView = new SingleOffsetView(m_data);

            // Unlike the other views, SpectrumView is built from the measurement object rather
            // than from the data dictionary.
            m_spectrumView = new SpectrumView(m_orfsMeas);

            m_carrierinfoMultiOffsetModView = new CarrierInfoMultiOffsetView(m_data);
            m_carrierinfoMultiOffsetModView.MetricsWindow.TitleLabelText = SoftpanelResources.Modulation;

            m_carrierinfoMultiOffsetModSwView = new CarrierInfoMultiOffsetModSwView(m_data);

            m_carrierInfoSingleOffsetView = new CarrierInfoSingleOffsetView(m_data);
            m_carrierInfoSingleOffsetView.MetricsWindow.TitleLabelText = SoftpanelResources.Modulation;

            m_carrierInfoSingleOffsetModSwView = new CarrierInfoSingleOffsetModSwView(m_data);

            m_carrierInfoSweptView = new CarrierInfoSweptView(m_data);
            m_carrierInfoSweptView.MetricsWindow.TitleLabelText = SoftpanelResources.Modulation;

            m_multiOffsetModView.ViewName = "MultiOffsetModView";
            m_multiOffsetTransView.ViewName = "MultiOffsetTransView";
            m_multiOffsetModTransView.ViewName = "MultiOffsetModTransView";
            m_singleOffsetView.ViewName = "SingleOffsetView";
            m_spectrumView.ViewName = "SpectrumView";
            m_carrierinfoMultiOffsetModView.ViewName = "CarrierinfoMultiOffsetModView";
            m_carrierinfoMultiOffsetModSwView.ViewName = "CarrierinfoMultiOffsetModSwView";
            m_carrierInfoSingleOffsetView.ViewName = "CarrierInfoSingleOffsetView";
            m_carrierInfoSingleOffsetModSwView.ViewName = "CarrierInfoSingleOffsetModSwView";
            m_carrierInfoSweptView.ViewName = "CarrierInfoSweptView";

			AddView(m_multiOffsetModView);
			AddView(m_multiOffsetTransView);
			AddView(m_multiOffsetModTransView);
			AddView(m_singleOffsetView);
			AddView(m_spectrumView);
            AddView(m_carrierinfoMultiOffsetModView);
            AddView(m_carrierinfoMultiOffsetModSwView);
            AddView(m_carrierInfoSingleOffsetView);
            AddView(m_carrierInfoSingleOffsetModSwView);
            AddView(m_carrierInfoSweptView);

            // Activates the view that matches the current parameter values and blanks cell AB of
            // the measurement bar.
            SwitchView();
            SwitchMultiOffsetFreqLabel();
        }

        /// <summary>
        /// On disposing, releases the designer components and then the owned measurement, before
        /// the base container cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                m_orfsMeas.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Measurement type, measurement method and view selection changes all end in the same
        /// SwitchView call. The call is queued through ControlsHelper.SafeBeginInvoke on this
        /// control rather than run inside the parameter callback.
        /// </summary>
        private void OnMeasTypeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    SwitchView();
                }
                );
        }

        private void OnMeasMethodValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    SwitchView();
                }
                );
        }

        /// <summary>
        /// Refreshes the offset list text through the same queued invoke path.
        /// SwitchMultiOffsetFreqLabel decides for itself whether the current method uses that text.
        /// </summary>
        private void OnMultiOffsetFreqListValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    SwitchMultiOffsetFreqLabel();
                }
                );
        }

        private void OnActualMCBtsClassValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    SwitchMCBtsClassText();
                }
                );
        }

        private void OnViewSelectionValueChanged(object sender, EventArgs e)
        {
            // The flag is set right away, before the queued SwitchView runs, so the next
            // DrawResults performs a full redraw even without new data.
            m_isViewSelectionChanged = true;

            ControlsHelper.SafeBeginInvoke(
                this,
                delegate
                {
                    SwitchView();
                }
                );
        }

        /// <summary>
        /// Chooses and activates one view. With ViewSelection set to MeasSetup, a carrier-info view
        /// is chosen by method and then by type, and shared views get their metrics title updated
        /// to Modulation, Switching or both. Otherwise SpecAnSwept maps to the spectrum view,
        /// SpecAnSingleOffset to the single-offset view, and BasebandDemod picks a multi-offset
        /// view by type. Example: MeasSetup with BasebandDemod and SwitchingOnly reuses the
        /// carrier-info multi-offset modulation view with a Switching title. Unknown methods fall
        /// to the BasebandDemod branch, and unknown types fall to the ModOnly branch.
        /// </summary>
        private void SwitchView()
        {
            OrfsMeasurement.ViewSelection viewSelection = (OrfsMeasurement.ViewSelection)m_viewSelection.Value;

            if (viewSelection == OrfsMeasurement.ViewSelection.MeasSetup)
            {
                switch (((MeasMethod)m_measMethod.Value))
                {
                    case MeasMethod.SpecAnSwept:
                        switch ((MeasType)m_measType.Value)
                        {
                            // ModOnly shares the default label, so any measurement type not listed
                            // is shown with the Modulation title.
                            case MeasType.ModOnly:
                            default:
                                m_carrierInfoSweptView.MetricsWindow.TitleLabelText = SoftpanelResources.Modulation;
                                ActiveView(m_carrierInfoSweptView);
                                break;
                            case MeasType.SwitchingOnly:
                                m_carrierInfoSweptView.MetricsWindow.TitleLabelText = SoftpanelResources.Switching;
                                ActiveView(m_carrierInfoSweptView);
                                break;
                            case MeasType.ModAndSw:
                                m_carrierInfoSweptView.MetricsWindow.TitleLabelText = SoftpanelResources.ModulationAndSwitching;
                                ActiveView(m_carrierInfoSweptView);
                                break;
                        }
                        break;

                    case MeasMethod.SpecAnSingleOffset:
                        switch ((MeasType)m_measType.Value)
                        {
                            case MeasType.ModOnly:
                            default:
                                m_carrierInfoSingleOffsetView.MetricsWindow.TitleLabelText = SoftpanelResources.Modulation;
                                ActiveView(m_carrierInfoSingleOffsetView);
                                break;
                            case MeasType.SwitchingOnly:
                                m_carrierInfoSingleOffsetView.MetricsWindow.TitleLabelText = SoftpanelResources.Switching;
                                ActiveView(m_carrierInfoSingleOffsetView);
                               break;
                            case MeasType.ModAndSw:
                                // Single-offset modulation-and-switching is the one case where the
                                // view activates itself, through SetActiveView with this
                                // container, instead of through ActiveView.
                                m_carrierInfoSingleOffsetModSwView.SetActiveView(this);                                
                                break;
                        }
                        break;

                    case MeasMethod.BasebandDemod:
                    default:
                        switch ((MeasType)m_measType.Value)
                        {
                            case MeasType.ModOnly:
                            default:
                                m_carrierinfoMultiOffsetModView.MetricsWindow.TitleLabelText = SoftpanelResources.Modulation;
                                ActiveView(m_carrierinfoMultiOffsetModView);
                                break;
                            case MeasType.SwitchingOnly:
                                m_carrierinfoMultiOffsetModView.MetricsWindow.TitleLabelText = SoftpanelResources.Switching;
                                ActiveView(m_carrierinfoMultiOffsetModView);
                                break;
                            case MeasType.ModAndSw:
                                ActiveView(m_carrierinfoMultiOffsetModSwView);
                                break;
                        }
                        break;
                }
            }
            else
            {
                // Outside MeasSetup the swept and single-offset methods each have one view
                // whatever the measurement type. Only BasebandDemod splits further by type.
                switch ((MeasMethod)m_measMethod.Value)
                {
                    case MeasMethod.SpecAnSwept:
                        ActiveView(m_spectrumView);
                        break;

                    case MeasMethod.SpecAnSingleOffset:
                        ActiveView(m_singleOffsetView);
                        break;

                    case MeasMethod.BasebandDemod:
                    default:
                        switch ((MeasType)m_measType.Value)
                        {
                            case MeasType.ModOnly:
                            default:
                                ActiveView(m_multiOffsetModView);
                                break;
                            case MeasType.SwitchingOnly:
                                ActiveView(m_multiOffsetTransView);
                                break;
                            case MeasType.ModAndSw:
                                ActiveView(m_multiOffsetModTransView);
                                break;
                        }
                        break;
                }
            }

            // Raised after every switch, even when the same view stays active.
            if (SelectedWindowChanged != null)
            {
                SelectedWindowChanged(this, new EventArgs());
            }

            // Cell AB is blanked on every view switch. DrawResults does the same when the
            // DirtyMarker flag is set.
            m_measBar.CellAB = " ";
        }

        /// <summary>
        /// Copies the offset frequency list value, as a string, into the metrics windows of the
        /// five multi-offset views. The SpecAnSingleOffset and SpecAnSwept methods leave every
        /// label untouched, so the text can be stale until BasebandDemod, or any unlisted method,
        /// is selected and the list or method changes again.
        /// </summary>
        private void SwitchMultiOffsetFreqLabel()
        {
            MeasMethod measMethod = (MeasMethod)m_measMethod.Value;

            switch (measMethod)
            {
                case MeasMethod.SpecAnSingleOffset:
                case MeasMethod.SpecAnSwept:
                    break;

                case MeasMethod.BasebandDemod:
                default:
                    m_multiOffsetModView.MetricsWindow.OffsetFreqListText = m_multiOffsetFreqList.Value.ToString();
                    m_multiOffsetTransView.MetricsWindow.OffsetFreqListText = m_multiOffsetFreqList.Value.ToString();
                    m_multiOffsetModTransView.MetricsWindow.OffsetFreqListText = m_multiOffsetFreqList.Value.ToString();
                    m_carrierinfoMultiOffsetModView.MetricsWindow.OffsetFreqListText = m_multiOffsetFreqList.Value.ToString();
                    m_carrierinfoMultiOffsetModSwView.MetricsWindow.OffsetFreqListText = m_multiOffsetFreqList.Value.ToString();
                    break;
            }
        }

        /// <summary>
        /// Builds the BTS class label as the class's GUI name, followed by the AutoDetect resource
        /// text in parentheses when auto-detection is on. Example: with auto-detect on, the text is
        /// the GUI name plus " (" plus the AutoDetect text plus ")". With auto-detect off, it is
        /// the name alone.
        /// </summary>
        private void SwitchMCBtsClassText()
        {
            // Reads both the auto-detect flag and the actual class, so a change to either one
            // rebuilds the whole text.
            string mcBtsClassAutoDetSuffix = m_mcBtsClassAutoDet.Value ? " (" + SoftpanelResources.AutoDetect + ")" : "";
            string mcBtsClassText = (((GsmMultiCarrierBtsClass)m_actualMCBtsClass.Value)).GetGuiName() + mcBtsClassAutoDetSuffix;

            m_multiOffsetModView.MetricsWindow.MCBtsClassText = mcBtsClassText;
            m_multiOffsetModTransView.MetricsWindow.MCBtsClassText = mcBtsClassText;
            // The switching-only multi-offset view always shows an empty BTS class text, whatever
            // the detected class.
            m_multiOffsetTransView.MetricsWindow.MCBtsClassText = "";

            m_singleOffsetView.MetricsWindow.MCBtsClassText = mcBtsClassText;

            m_spectrumView.MetricsWindow.MCBtsClassText = mcBtsClassText;

            m_carrierinfoMultiOffsetModView.MetricsWindow.MCBtsClassText = mcBtsClassText;
            m_carrierinfoMultiOffsetModSwView.MetricsWindow.MCBtsClassText = mcBtsClassText;

            m_carrierInfoSingleOffsetView.MetricsWindow.MCBtsClassText = mcBtsClassText;
            m_carrierInfoSingleOffsetModSwView.MetricsWindow.MCBtsClassText = mcBtsClassText;

            m_carrierInfoSweptView.MetricsWindow.MCBtsClassText = mcBtsClassText;
        }

        /// <summary>
        /// Each key override opens a soft panel by handing an activation descriptor to
        /// PanelBase.SetContext. Here the measurement setup panel receives the measurement mode.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PanelInfoMeasSetup), new object[] { m_orfsMeas.m_measMode }, 1));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(OrfsViewDisplayPanelInfo), this));
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(OrfsAmplitudeYScalePanelInfo), this));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(OrfsXScalePanelInfo), this));
        }

        /// <summary>
        /// Both branches open the same blank bandwidth panel. They differ only in the help topic
        /// passed, which depends on whether the mode is DigitalDetailed.
        /// </summary>
        protected override void ProcessBWKey()
        {
            if (m_orfsMeas.m_measMode == MeasMode.DigitalDetailed)
            {
                int helpTopic = 14018;
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.BandWidth, helpTopic));
            }
            else
            {
                int helpTopic = 11018;
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.BandWidth, helpTopic));
            }
        }

        protected override void ProcessTriggerKey()
        {
           // The trigger panel is built from the base class's _dataDictionary rather than from
           // m_data.
           PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), _dataDictionary, true, true, true));
        }

        /// <summary>
        /// DigitalDetailed mode gets a blank trace/detector panel with a help topic. Every other
        /// mode gets the real trace detector panel, built for the current mode.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            if (m_orfsMeas.m_measMode == MeasMode.DigitalDetailed)
            {
                int helpTopic = 14015;
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.TraceDetector, helpTopic));
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo), m_orfsMeas.m_measMode));
            }
        }

        /// <summary>
        /// Prepares the selected marker before the marker panel opens. Subtracting one turns the
        /// selected marker number into an array index, so marker 3 uses element 2. Only a marker
        /// that is currently Normal is changed: it is moved to a trace suited to the method and
        /// made a Delta marker. Markers of any other type, and every marker under BasebandDemod,
        /// are left as they are.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            // NullCheck results are cast with "as", so a parameter of the wrong type would leave a
            // null here and fail on first use below.
            IEnumParameterArray markerTrace = DDUtil.NullCheck(m_data, "MarkerTraceEnum") as IEnumParameterArray;
            IEnumParameterArray markerType = DDUtil.NullCheck(m_data, "MarkerTypeEnum") as IEnumParameterArray;
            ITimeFreqParameterArray markerX = DDUtil.NullCheck(m_data, "MarkerXTimeFreq") as ITimeFreqParameterArray;
            IIntParameter selectedMarker = DDUtil.NullCheck(m_data, "SelectedMarker") as IIntParameter;

            switch((MeasMethod)m_measMethod.Value)
            {
                case  MeasMethod.SpecAnSingleOffset:
                    if (this.MarkerDataHandler.GetMarkerType((selectedMarker.Value - 1)) == MarkerDepInfos.MarkerType.Normal)
                    {
                        // In single-offset mode, a Normal marker whose unit is not Time is moved
                        // to the modulation trace, or to the switching trace when only switching
                        // is measured. A marker already in Time units keeps its trace but still
                        // becomes Delta.
                        if (this.MarkerDataHandler.GetUnit((selectedMarker.Value - 1)) != Keysight.SA.Data.TimeFrequencyUnit.Time)
                        {
                            if ((MeasType)m_measType.Value != MeasType.SwitchingOnly)
                            {
                                markerTrace[(selectedMarker.Value - 1)].Value = OrfsMeasurement.MarkerTrace.Mod;
                            }
                            else
                            {
                                markerTrace[(selectedMarker.Value - 1)].Value = OrfsMeasurement.MarkerTrace.Sw;
                            }
                        }
                        markerType[(selectedMarker.Value - 1)].Value = MarkerDepInfos.MarkerType.Delta;
                    }       
                    break;

                case MeasMethod.SpecAnSwept:
                    if (this.MarkerDataHandler.GetMarkerType((selectedMarker.Value - 1)) == MarkerDepInfos.MarkerType.Normal)
                    {
                        // In swept mode, a Normal marker whose unit is not Frequency is moved to
                        // the amplitude spectrum trace before it is made Delta.
                        if (this.MarkerDataHandler.GetUnit((selectedMarker.Value - 1)) != Keysight.SA.Data.TimeFrequencyUnit.Frequency)
                        {
                            markerTrace[(selectedMarker.Value - 1)].Value = OrfsMeasurement.MarkerTrace.AmpSpec;
                        }
                        markerType[(selectedMarker.Value - 1)].Value = MarkerDepInfos.MarkerType.Delta;
                    }
                    break;

                case MeasMethod.BasebandDemod:
                default:
                    break;
            }

            // The marker panel opens in every method, whether or not the selected marker was
            // changed above.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo), this));
        }

        /// <summary>
        /// Marker function, next-marker and peak-search keys show blank panels whose help topic
        /// depends on whether the mode is DigitalDetailed.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            if (m_orfsMeas.m_measMode == MeasMode.DigitalDetailed)
            {
                int helpTopic = 14028;
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, helpTopic));
            }
            else
            {
                int helpTopic = 11028;
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, helpTopic));
            }
        }

        protected override void ProcessNextMarkerKey()
        {
            if (m_orfsMeas.m_measMode == MeasMode.DigitalDetailed)
            {
                int helpTopic = 14021;
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, helpTopic));
            }
            else
            {
                int helpTopic = 11021;
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, helpTopic));
            }
        }

        protected override void ProcessPeakSearchKey()
        {
            // Uses the dictionary indexer with "as" instead of NullCheck. When SelectedMarker is
            // missing or of another type, the search is skipped and only the panel is shown.
            IIntParameter selectedMarker = m_data["SelectedMarker"] as IIntParameter;

            if (selectedMarker != null)
            {
                // Runs the maximum-peak search on the selected marker's zero-based index before
                // the panel opens.
                m_orfsMeas.MarkerDataHandler.SearchMaxPeak(selectedMarker.Value - 1);
            }

            if (m_orfsMeas.m_measMode == MeasMode.DigitalDetailed)
            {
                int helpTopic = 14066;
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.PeakSearch, helpTopic));
            }
            else
            {
                int helpTopic = 11066;
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.PeakSearch, helpTopic));
            }
        }

        protected override void ProcessSweepKey()
        {
            // Sweep control panel, built from the base data dictionary with a fixed flag name and
            // two fixed numeric arguments.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), _dataDictionary, "m_isPausing", 3273, 3290));
       }

        /// <summary>
        /// Sends zoom to the view SwitchView would have activated for the current method, view
        /// selection and type. Under BasebandDemod, or any unlisted method, the key does nothing.
        /// </summary>
        protected override void ProcessZoomKey()
        {
            switch (((MeasMethod)m_measMethod.Value))
            {
                case MeasMethod.BasebandDemod:
                default:
                    break;
                case MeasMethod.SpecAnSingleOffset:
                    if ((OrfsMeasurement.ViewSelection)m_viewSelection.Value == OrfsMeasurement.ViewSelection.MeasSetup)
                    {
                        if ((MeasType)m_measType.Value == MeasType.ModAndSw)
                        {
                            m_carrierInfoSingleOffsetModSwView.ZoomWindow();
                        }
                        else
                        {
                            m_carrierInfoSingleOffsetView.ZoomWindow();
                        }
                    }
                    else
                    {
                        m_singleOffsetView.ZoomWindow();
                    }
                    break;
                case MeasMethod.SpecAnSwept:
                    if ((OrfsMeasurement.ViewSelection)m_viewSelection.Value == OrfsMeasurement.ViewSelection.MeasSetup)
                    {
                        m_carrierInfoSweptView.ZoomWindow();
                    }
                    else
                    {
                        m_spectrumView.ZoomWindow();
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves to the next window inside the active view, using the same routing as the zoom key.
        /// SelectedWindowChanged is raised afterwards in every case, even when nothing moved.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            switch (((MeasMethod)m_measMethod.Value))
            {
                case MeasMethod.SpecAnSingleOffset:
                    if ((OrfsMeasurement.ViewSelection)m_viewSelection.Value == OrfsMeasurement.ViewSelection.MeasSetup)
                    {
                        if ((MeasType)m_measType.Value == MeasType.ModAndSw)
                        {
                            m_carrierInfoSingleOffsetModSwView.NextWindow();
                        }
                        else
                        {
                            m_carrierInfoSingleOffsetView.NextWindow();
                        }
                    }
                    else
                    {
                        m_singleOffsetView.NextWindow();
                    }
                    break;

                case MeasMethod.SpecAnSwept:
                    if ((OrfsMeasurement.ViewSelection)m_viewSelection.Value == OrfsMeasurement.ViewSelection.MeasSetup)
                    {
                        m_carrierInfoSweptView.NextWindow();
                    }
                    else
                    {
                        m_spectrumView.NextWindow();
                    }
                    break;

                case MeasMethod.BasebandDemod:
                default:
                    break;
            }

            if (SelectedWindowChanged != null)
            {
                SelectedWindowChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Delegates to the base CurrentView, so its value follows whichever view SwitchView last
        /// activated.
        /// </summary>
        public IResultControl CurrentWindow => CurrentView.CurrentWindow;

        public SingleOffsetView SingleOffsetView => m_singleOffsetView;

        public SpectrumView SpectrumView => m_spectrumView;

        public CarrierInfoSweptView CarrierInfoSweptView => m_carrierInfoSweptView;

        public MeasMode MeasMode => m_orfsMeas.m_measMode;

        /// <summary>
        /// Exposes the measurement's own marker data handler. ProcessMarkerKey uses it to read
        /// marker types and units.
        /// </summary>
        public OrfsMarkerDataHandler MarkerDataHandler => m_orfsMeas.MarkerDataHandler;

        private enum TypeOfPeak
        {
            Min,
            Max,
            NextLow,
            NextHigh,
            NextLeft,
            NextRight
        }

        /// <summary>
        /// Two-phase redraw under the measurement's SyncRoot lock. First, when PartialUpdateNeeded
        /// is set, counts and live traces are refreshed and the flag is cleared. TraceRefreshed is
        /// then raised. Second, only when ResultDataReady is set or the view selection changed, the
        /// full results of the active view and the bar's pass/fail state are updated, and
        /// ResultDataReady is cleared. When neither holds, the method returns after the first
        /// phase.
        /// </summary>
        protected override void DrawResults()
        {
            // Returns without touching any flag when the measurement is not an OrfsMeasurement.
            // m_isViewSelectionChanged then stays set for a later pass.
            OrfsMeasurement orfsMeas = this.Measurement as OrfsMeasurement;

            if (orfsMeas == null)
            {
                return;
            }

            lock (m_orfsMeas.SyncRoot)
            {
                // The DirtyMarker flag only blanks cell AB here. The flag is read but not reset in
                // this method.
                if (m_dirtyMarkerFlag.Value)
                {
                    m_measBar.CellAB = " ";
                }
                
                if (m_partialUpdate.Value)
                {
                    m_measBar.DrawCounts();

                    // Partial updates refresh the single-offset and spectrum views according to
                    // the method, whatever the view selection. Under MeasSetup with SpecAnSwept,
                    // the carrier-info swept view is refreshed as well. Single-offset carrier-info
                    // views get no partial refresh.
                    if ((MeasMethod)m_measMethod.Value == MeasMethod.SpecAnSingleOffset)
                    {
                        m_singleOffsetView.UpdateRfEnvelopeWindow();
                        m_singleOffsetView.UpdateMetricsWindow();
                    }

                    if ((MeasMethod)m_measMethod.Value == MeasMethod.SpecAnSwept)
                    {
                        m_spectrumView.UpdateSpectrumWindow();
                        m_spectrumView.UpdateMetricsResults();
                        m_spectrumView.UpdatePassFail();
                    }

                    OrfsMeasurement.ViewSelection viewSelection = (OrfsMeasurement.ViewSelection)m_viewSelection.Value;

                    if (viewSelection == OrfsMeasurement.ViewSelection.MeasSetup)
                    {
                        switch ((MeasMethod)m_measMethod.Value)
                        {
                            case MeasMethod.SpecAnSwept:
                                m_carrierInfoSweptView.UpdateSpectrumWindow();
                                m_carrierInfoSweptView.UpdateMetricsResults();
                                break;

                            case MeasMethod.BasebandDemod:
                            default:
                                break;
                        }
                    }

                    // Cleared inside the lock, so a partial update requested while this pass runs
                    // is not lost. It is either seen by this pass or set again afterwards.
                    m_partialUpdate.Value = false;
                }

                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }

                // Without new data and without a view-selection change, the full update is
                // skipped. Returning here leaves ResultDataReady untouched, and
                // m_isViewSelectionChanged is already false.
                if (!m_isDataReady.Value && !m_isViewSelectionChanged)
                {
                    return;
                }

                OrfsMeasurement.ViewSelection updateViewSelection = (OrfsMeasurement.ViewSelection)m_viewSelection.Value;

                // The full update follows the same method and type table as SwitchView, so only
                // the view that is currently shown is updated.
                if (updateViewSelection == OrfsMeasurement.ViewSelection.MeasSetup)
                {
                    switch ((MeasMethod)m_measMethod.Value)
                    {
                        case MeasMethod.BasebandDemod:
                        default:
                            switch ((MeasType)m_measType.Value)
                            {
                                // Both ModOnly and SwitchingOnly update the carrier-info
                                // multi-offset modulation view, because SwitchView shows that one
                                // view for both types under MeasSetup.
                                case MeasType.ModOnly:
                                case MeasType.SwitchingOnly:
                                default:
                                    m_carrierinfoMultiOffsetModView.UpdateResultsMetrics();
                                    break;

                                case MeasType.ModAndSw:
                                    m_carrierinfoMultiOffsetModSwView.UpdateResultsMetrics();
                                    break;
                            }
                            break;

                        case MeasMethod.SpecAnSingleOffset:
                            switch ((MeasType)m_measType.Value)
                            {
                                case MeasType.ModOnly:
                                case MeasType.SwitchingOnly:
                                default:
                                    m_carrierInfoSingleOffsetView.UpdateRfEnvelopeWindow();
                                    m_carrierInfoSingleOffsetView.UpdateMetricsWindow();
                                    break;

                                case MeasType.ModAndSw:
                                    m_carrierInfoSingleOffsetModSwView.UpdateRfEnvelopeWindow();
                                    m_carrierInfoSingleOffsetModSwView.UpdateMetricsWindow();
                                    break;
                            }
                            break;

                        case MeasMethod.SpecAnSwept:
                            m_carrierInfoSweptView.UpdateSpectrumWindow();
                            m_carrierInfoSweptView.UpdateMetricsResults();
                            break;
                    }
                }
                else
                {
                    switch ((MeasMethod)m_measMethod.Value)
                    {
                        case MeasMethod.BasebandDemod:
                        default:
                            switch ((MeasType)m_measType.Value)
                            {
                                case MeasType.ModOnly:
                                default:
                                    m_multiOffsetModView.UpdateResultsMetrics();
                                    break;

                                case MeasType.SwitchingOnly:
                                    m_multiOffsetTransView.UpdateResultsMetrics();
                                    break;

                                case MeasType.ModAndSw:
                                    m_multiOffsetModTransView.UpdateResultsMetrics();
                                    // With a linear offset list, more than eight switching
                                    // offsets, and no object selected in ActiveFunction, Select is
                                    // called on the switching results table. Example: 9 offsets
                                    // trigger it, 8 do not. A null NumTransOffsets lookup skips
                                    // it.
                                    if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Linear)
                                    {
                                        IIntParameter numTransOffsets = DDUtil.NullCheck(m_data, "NumTransOffsets") as IIntParameter;
                                        if ((numTransOffsets != null) && (numTransOffsets.Value > 8) && (ActiveFunction.SelectedObject == null))
                                        {
                                            m_multiOffsetModTransView.MetricsWindow.SwitchingResultsTable.Select();
                                        }
                                    }
                                    break;
                            }
                            break;

                        // Outside MeasSetup, the single-offset and spectrum views also update
                        // their pass/fail display on a full update.
                        case MeasMethod.SpecAnSingleOffset:
                            m_singleOffsetView.UpdateRfEnvelopeWindow();
                            m_singleOffsetView.UpdateMetricsWindow();
                            m_singleOffsetView.UpdatePassFail();
                            break;

                        case MeasMethod.SpecAnSwept:
                            m_spectrumView.UpdateSpectrumWindow();
                            m_spectrumView.UpdateMetricsResults();
                            m_spectrumView.UpdatePassFail();
                            break;
                    }
                }

                // The bar's pass/fail is updated after the view's results. ResultDataReady is
                // cleared last, so the next pass does a full update only on new data.
                m_measBar.UpdatePassFail();
                m_isDataReady.Value = false;
            }
            // Cleared outside the lock on every path that reaches the lock. The early return at
            // the data-ready check happens only when the flag is already false.
            m_isViewSelectionChanged = false;
        }
        #endregion

        /// <summary>
        /// Designer-style setup that only assigns the control name. The constructor calls it before
        /// building the bar and the views.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // OrfsViewContainer
            // 
            this.Name = "OrfsViewContainer";
        }
    }
}
