/*
 * Drives the on-screen side of the DTMB EVM measurement. The constructor pulls parameters from the
 * measurement's data dictionary, builds the measurement bar and seven views, and registers change
 * handlers. The enum parameter cached in m_ViewType is the switch that the view-dependent paths
 * consult: SwitchView picks the active view from it, DrawResults redraws that view under the
 * measurement's SyncRoot and then clears IsResultsUpdated, and the hard-key overrides choose soft
 * panels by it. Amplitude and span panels are bound to per-window scale parameters through
 * OnAmplitudePressed and OnSpanPressed, and ProcessNextWindowKey rebinds them when the focused
 * window changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.PlatformDatabase;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Graph.OfdmaUtilities;
using Agilent.SA.Graph;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements;
using Register = Agilent.SA.Types.PreampBand;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Summary description for DTMBEvmViewContainer.
    /// </summary>
    [DesignerCategory("")]
    public class DTMBEvmViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Designer container created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Owning measurement, cast from the IMeasurement given to the constructor; its
        /// DataDictionary becomes m_data and its SyncRoot guards DrawResults.
        /// </summary>
        private DTMBEvmMeasurement m_ParentMeas;
        public DTMBEvmMeasurement ParentMeas
        {
            get { return m_ParentMeas; }
        }
        
        /// <summary>
        /// Flattened list of graphs gathered by CreateGraphTables from the views passed to it; the
        /// constructor passes only the polar view.
        /// </summary>
        private DisplayBase[] m_Graphs;

        /// <summary>
        /// Measurement data dictionary. Most named parameters in this class are looked up here by
        /// string key, so a changed key changes which parameter a control binds to; PeakTableOn and
        /// the sweep panel go through the base _dataDictionary instead.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        /// <summary>
        /// Hashtable stored under the PlatformDatabase key, read once in the constructor.
        /// </summary>
        private System.Collections.Hashtable m_Platform;

        /// <summary>
        /// Measurement bar docked at the top; CellA3 carries the EQ indicator and CellAB the
        /// PASS/FAIL text written by DrawResults.
        /// </summary>
        private DigitalVideoCommonMeasBar m_MeasurementBar;
        /// <summary>
        /// Built from m_data and also assigned to the base TerminationProvider, so both refer to
        /// the same instance.
        /// </summary>
        protected Agilent.SA.Measurements.DVBTerminationProvider m_soAppsTerminationProvider;

        /// <summary>
        /// Cached from the m_isPausing key, the same key ProcessSweepKey hands to the sweep panel.
        /// </summary>
        private IBooleanParameter m_isPausing;
        /// <summary>
        /// Selects the active view; its Value is cast to ViewType wherever a view-dependent choice
        /// is made, and changes to it reach ViewSwitch_ValueChanged.
        /// </summary>
        private IEnumParameter m_ViewType;
        /// <summary>
        /// Measurement graticule flag that UpdateGraticuleState keeps equal to m_SystemGraticuleOn.
        /// </summary>
        protected IBooleanParameter m_GraticuleOn;
        protected IBooleanParameter m_SystemGraticuleOn;
        private IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// EQ state; it may be null, and each reader in this class checks for null before touching
        /// Value.
        /// </summary>
        private IBooleanParameter m_EQState;
        IBooleanParameter m_EnforceAtten;

        /// <summary>
        /// Created last in the constructor because it takes this container; ProcessMarkerKey and
        /// ProcessPeakSearchKey forward to it, so they rely on the full constructor having run.
        /// </summary>
        private MarkerUIHandler m_markerUIHandler;

        /// <summary>
        /// One field per view; CreateViews fills them, and SwitchView, DrawResults and the scale
        /// handlers choose among them by view type.
        /// </summary>
        IqPolarView m_PolarView;
        IQErrorQuadView m_IQErrorQuadView;
        ChannelFreqResponseView m_FreqResponseView;
        ChannelImpulseRespView m_ImpulseRespView;
        SpectralFlatnessView m_SpecFlatView;
        PeakTableView m_PeakTableView;
        DTMBNumericResultView m_DTMBNumericResultView;
        /// <summary>
        /// Names given to the first three views in CreateViews; the remaining views get literal
        /// names there.
        /// </summary>
        private const string PolarViewName = "Polar View";
        private const string IQErrorQuadViewName = "IQ Error";
        private const string FreqResponseViewName = "Freq Response";

        /// <summary>
        /// Raised at the end of DrawResults, inside the measurement lock, after the active view has
        /// drawn and IsResultsUpdated has been cleared.
        /// </summary>
        public event EventHandler TraceRefreshed;
        /// <summary>
        /// Parameterless constructor: only builds the designer container, leaving the measurement,
        /// parameter and view fields null; the two-argument constructor is the one that makes the
        /// container usable.
        /// </summary>
        public DTMBEvmViewContainer()
        {
            InitializeComponent();
        }

        public DTMBEvmViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {

            // The cast throws InvalidCastException for any measurement that is not a
            // DTMBEvmMeasurement, so this container only pairs with that type.
            m_ParentMeas = (DTMBEvmMeasurement)theMeas;
            m_data = ((MeasurementBase)m_ParentMeas).DataDictionary;

            m_Platform = m_data.SafeGet<Hashtable>("PlatformDatabase");

            // The provider reads the same data dictionary that the rest of the container uses.
            m_soAppsTerminationProvider = new DVBTerminationProvider(m_data);
            this.TerminationProvider = (Agilent.SA.Application.TerminationsProvider)m_soAppsTerminationProvider;

            OfdmaColorUtilities graphColor = new OfdmaColorUtilities();

            InitializeComponent();

            // InitializeDataObjects must run before InitializeMBandAF, which reads m_EQState both
            // to fill the EQ cell and to register its change handler.
            InitializeDataObjects();

            InitializeMBandAF();

            CreateSoftPanels();

            SetupSoftPanelHelpContext();

            // CreateViews must precede CreateGraphTables, which reads m_PolarView, and must finish
            // before a view-type change can reach SwitchView or DrawResults.
            CreateViews();

            CreateGraphTables(new IGraphContainer[] { m_PolarView });

            m_markerUIHandler = new MarkerUIHandler(m_data, this, m_ParentMeas.MarkerDataHandler);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed cleanup happens here; the measurement bar sits in Controls, which the
            // WinForms base disposal releases along with the container.
            if (disposing)
            {
                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared by both constructors; creates the components container that Dispose releases and
        /// names the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DTMBEvmViewContainer";
        }

        /// <summary>
        /// Initialize all parameters used to hold duplicated timing meas settings
        /// </summary>
        private void InitializeDataObjects()
        {
            // Each key is looked up once and cached in a field, so later reads and handler
            // registrations go through these references rather than new lookups.
            m_ViewType = m_data.SafeGet<IEnumParameter>("DispViewType");
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_SystemGraticuleOn = m_data.SafeGet<IBooleanParameter>("GraticuleState");
            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");
            m_EnforceAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_EQState = m_data.SafeGet<IBooleanParameter>("EqualizationFlag");

            // View-type changes route to ViewSwitch_ValueChanged; the graticule handler is
            // registered only when the system graticule parameter exists, so UpdateGraticuleState
            // is reached only with a non-null m_SystemGraticuleOn.
            this.EventConnectionManager.Add(m_ViewType, ViewSwitch_ValueChanged);
            if (m_SystemGraticuleOn != null)
                this.EventConnectionManager.Add(m_SystemGraticuleOn, new EventHandler(UpdateGraticuleState));
        }

        /// <summary>
        /// Updates the MeasurementBar to hilite the "EQ" line
        /// when EQATU's are being used, and clears the
        /// line when they are not.
        /// </summary>
        public void OnEQState_ValueChanged(object sender, EventArgs e)
        {
            // The bar update is deferred through SafeBeginInvoke; a true EQ flag writes EQ into
            // CellA3, while a false flag or a missing parameter leaves the cell empty.
            this.SafeBeginInvoke(delegate
            {
                if (m_EQState != null)
                {
                    if (m_EQState.Value) // EQ'ing
                        this.m_MeasurementBar.CellA3 = "EQ";
                    else
                        this.m_MeasurementBar.CellA3 = "";
                }
                else
                    this.m_MeasurementBar.CellA3 = string.Empty;
            });
        }

        /// <summary>
        /// Builds the measurement bar and makes it this container's bar. The EQ cell is set
        /// directly first, then the handler is registered and also called once so the bar matches
        /// the current EQ state before any change event arrives.
        /// </summary>
        private void InitializeMBandAF()
        {
            m_MeasurementBar = new DigitalVideoCommonMeasBar(m_ParentMeas, "DTMB", false, false, true, false, false, true);
            m_MeasurementBar.BackColor = System.Drawing.SystemColors.Control;
            m_MeasurementBar.Dock = DockStyle.Top;
            m_MeasurementBar.Location = new System.Drawing.Point(0, 0);
            m_MeasurementBar.Name = "DTMBMeasBar";

            if (m_EQState != null)
            {
                if (m_EQState.Value) // EQ'ing
                    this.m_MeasurementBar.CellA3 = "EQ";
                else
                    this.m_MeasurementBar.CellA3 = "";
            }
            else
                this.m_MeasurementBar.CellA3 = string.Empty;

            if (m_EQState != null)
            {
                this.EventConnectionManager.Add(m_EQState, OnEQState_ValueChanged);
                OnEQState_ValueChanged(m_EQState, EventArgs.Empty);
            }

            // The bar joins Controls before its value-changed events are wired and before it is
            // published as MeasurementBar and UpdateAssociations runs.
            this.Controls.Add(m_MeasurementBar);
            m_MeasurementBar.InitializeValueChangedEvents(EventConnectionManager);

            this.MeasurementBar = m_MeasurementBar;
            UpdateAssociations();
            // Center Frequency becomes the initially selected active function.
            this.ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        protected override void Activate()
        {
            base.Activate();
            // Re-syncs the EQ cell each time the container is activated; a null m_EQState is
            // handled inside the handler.
            OnEQState_ValueChanged(m_EQState, EventArgs.Empty);
        }

        private void CreateSoftPanels()
        {
            // The frequency panel is the default, the same type ProcessFrequencyKey opens.
            this.DefaultPanel = typeof(Agilent.SA.Measurements.DVBFreqPanelInfo);
        }

        private void SetupSoftPanelHelpContext()
        {
        }

        /// <summary>
        /// Views are added in a fixed order and all but the peak table fill the container; the peak
        /// table keeps its default Dock. The polar view ends up both active and default, matching
        /// the default branch of SwitchView.
        /// </summary>
        private void CreateViews()
        {
            m_PolarView = new IqPolarView(m_ParentMeas, this);
            m_PolarView.ViewName = PolarViewName;
            m_PolarView.Dock = DockStyle.Fill;
            this.AddView(m_PolarView);

            m_IQErrorQuadView = new IQErrorQuadView(m_ParentMeas, this);
            m_IQErrorQuadView.ViewName = IQErrorQuadViewName;
            m_IQErrorQuadView.Dock = DockStyle.Fill;
            this.AddView(m_IQErrorQuadView);

            m_FreqResponseView = new ChannelFreqResponseView(m_ParentMeas, this);
            m_FreqResponseView.ViewName = FreqResponseViewName;
            m_FreqResponseView.Dock = DockStyle.Fill;
            this.AddView(m_FreqResponseView);

            m_ImpulseRespView = new ChannelImpulseRespView(m_ParentMeas, this);
            m_ImpulseRespView.ViewName = "Impulse Response";
            m_ImpulseRespView.Dock = DockStyle.Fill;
            this.AddView(m_ImpulseRespView);

            m_SpecFlatView = new SpectralFlatnessView(m_ParentMeas, this);
            m_SpecFlatView.ViewName = "Spectral Flatness";
            m_SpecFlatView.Dock = DockStyle.Fill;
            this.AddView(m_SpecFlatView);

            m_DTMBNumericResultView = new DTMBNumericResultView(m_ParentMeas, this);
            m_DTMBNumericResultView.ViewName = "Numeric Results Summary";
            m_DTMBNumericResultView.Dock = DockStyle.Fill;
            this.AddView(m_DTMBNumericResultView);

            m_PeakTableView = new PeakTableView(m_ParentMeas, this);
            m_PeakTableView.ViewName = "Peak Table";
            this.AddView(m_PeakTableView);
            // PeakTableOn is read from the base _dataDictionary; its changes go to
            // PeakTableOnOffChanged, which acts only while the Grid view type is selected.
            IBooleanParameter isPeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            this.EventConnectionManager.Add(isPeakTableOn, PeakTableOnOffChanged);

            this.ActiveView(m_PolarView);
            this.DefaultView = m_PolarView;
        }

        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            // The switch is deferred through SafeBeginInvoke rather than done inside the change
            // notification.
            this.SafeBeginInvoke(delegate
            {
                SwitchView();
            });
        }

        private void SwitchView()
        {
            // Setting IsResultsUpdated before switching makes the next DrawResults repaint the
            // newly active view; the polar view in particular redraws only when this flag is set.
            IBooleanParameter isResultsUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");
            isResultsUpdated.Value = true;

            // Each ViewType maps to one view. For example, Grid with PeakTableOn false activates
            // the impulse response view, and a value not listed falls back to the polar view.
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Waveform:
                    this.ActiveView(m_PolarView);
                    break;
                case ViewType.Dump:
                    this.ActiveView(m_IQErrorQuadView);
                    break;
                case ViewType.Constellation:
                    this.ActiveView(m_FreqResponseView);
                    break;
                case ViewType.Grid:
                    {
                        // Grid reads PeakTableOn on every switch; when it is on, the peak table's
                        // data display setup is queued through SwitchToViewHandler and the table
                        // is made active.
                        IBooleanParameter isPeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
                        if (isPeakTableOn.Value)
                        {
                            SwitchToViewHandler(m_PeakTableView);
                            this.ActiveView(m_PeakTableView);
                        }
                        else
                        {
                            this.ActiveView(m_ImpulseRespView);
                        }
                        break;
                    }
                case ViewType.MagFreqResponse:
                    this.ActiveView(m_SpecFlatView);
                    break;
                case ViewType.ResultSummary:
                    this.ActiveView(m_DTMBNumericResultView);
                    break;
                default:
                    this.ActiveView(m_PolarView);
                    break;
            }
        }


        /// <summary>
        /// Handler that ProcessAmplitudeKey passes with the Y scale panel; it binds the panel's
        /// four buttons to the scale parameters of the focused window and gives each button its
        /// help context. A sender that is not a YScalePanelInfo, a view type not listed, or a focus
        /// not listed leaves the panel's bindings untouched.
        /// </summary>
        private void OnAmplitudePressed(object sender, EventArgs e)
        {
            YScalePanelInfo panel = sender as YScalePanelInfo;

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Dump:
                    if (panel != null)
                    {
                        if (m_IQErrorQuadView.WindowFocus == IqErrorQuadWindowTypeEnum.NW)
                        {
                            // A Log scale type binds reference value and division to the LogMER
                            // parameters, and any other scale type binds them to the LinEVM ones;
                            // reference position and auto-scaling use the LogMER parameters in
                            // both cases.
                            if (((ScaleType)(m_data.SafeGet<IEnumParameter>("YScaleType").Value)).Equals(ScaleType.Log))
                            {
                                panel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                                panel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                            }
                            else
                            {
                                panel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                                panel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                            }
                            panel.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                            panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogMERVsSubcarr");

                            panel.YScaleRefValueButton.HelpContext = 30904;
                            panel.YScaleDivButton.HelpContext = 30912;
                            panel.YScaleRefPosButton.HelpContext = 30922;
                            panel.AutoScalingButton.HelpContext = 30929;
                        }
                        else if (m_IQErrorQuadView.WindowFocus == IqErrorQuadWindowTypeEnum.NE)
                        {
                            panel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogSpectrum");
                            panel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogSpectrum");
                            panel.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogSpectrum");
                            panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogSpectrum");

                            panel.YScaleRefValueButton.HelpContext = 30905;
                            panel.YScaleDivButton.HelpContext = 30913;
                            panel.YScaleRefPosButton.HelpContext = 30923;
                            panel.AutoScalingButton.HelpContext = 30930;
                        }
                    }
                    break;
                // Each of the three channel-response windows gets its own parameter set and help
                // contexts.
                case ViewType.Constellation:
                    if (panel != null)
                    {
                        switch (m_FreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmpVsSubcarr:
                                panel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                                panel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                                panel.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                                panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                                panel.YScaleRefValueButton.HelpContext = 30906;
                                panel.YScaleDivButton.HelpContext = 30914;
                                panel.YScaleRefPosButton.HelpContext = 30924;
                                panel.AutoScalingButton.HelpContext = 30931;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarr:
                                panel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                                panel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                                panel.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                                panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");

                                panel.YScaleRefValueButton.HelpContext = 30907;
                                panel.YScaleDivButton.HelpContext = 30915;
                                panel.YScaleRefPosButton.HelpContext = 30925;
                                panel.AutoScalingButton.HelpContext = 30932;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.GrpDelayVsSubcarr:
                                panel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                                panel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                                panel.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                                panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinGDVsSubcarr");

                                panel.YScaleRefValueButton.HelpContext = 30908;
                                panel.YScaleDivButton.HelpContext = 30916;
                                panel.YScaleRefPosButton.HelpContext = 30926;
                                panel.AutoScalingButton.HelpContext = 30933;
                                break;

                            default:
                                break;
                        }
                    }
                    break;
                // Grid binds one fixed parameter set whether the peak table or the impulse
                // response is showing.
                case ViewType.Grid:
                    if (panel != null)
                    {
                        panel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                        panel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                        panel.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                        panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsTime");

                        panel.YScaleRefValueButton.HelpContext = 30909;
                        panel.YScaleDivButton.HelpContext = 30917;
                        panel.YScaleRefPosButton.HelpContext = 30927;
                        panel.AutoScalingButton.HelpContext = 30934;
                    }
                    break;
                // AmpVsSubcarr here binds the same parameters and help contexts as AmpVsSubcarr
                // under Constellation, so the two views share those Y scale settings; other
                // focused windows leave the panel unbound.
                case ViewType.MagFreqResponse:
                    if (panel != null)
                    {
                        switch (m_SpecFlatView.WindowFocus)
                        {
                            case SpectralFlatnessWindowTypeEnum.AmpVsSubcarr:
                                panel.YScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                                panel.YScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                                panel.YScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                                panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogAMPVsSubcarr");

                                panel.YScaleRefValueButton.HelpContext = 30906;
                                panel.YScaleDivButton.HelpContext = 30914;
                                panel.YScaleRefPosButton.HelpContext = 30924;
                                panel.AutoScalingButton.HelpContext = 30931;
                                break;

                            default:
                                break;
                        }
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// X-axis counterpart of OnAmplitudePressed, passed by ProcessSpanKey; it binds the X scale
        /// panel's buttons by view type and focused window and skips a sender that is not an
        /// XScalePanelInfo.
        /// </summary>
        private void OnSpanPressed(object sender, EventArgs e)
        {
            XScalePanelInfo panel = sender as XScalePanelInfo;

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Dump:
                    if (panel != null)
                    {
                        if (m_IQErrorQuadView.WindowFocus == IqErrorQuadWindowTypeEnum.NW)
                        {
                            // SCtr binds reference value and division to the subcarrier double
                            // parameters; any other X scale type uses the MER-versus-frequency
                            // frequency parameters. Reference position and auto-scaling stay on
                            // the MERVsSubcarr parameters either way.
                            if (((XScaleType)(m_data.SafeGet<IEnumParameter>("XScaleType").Value)).Equals(XScaleType.SCtr))
                            {
                                panel.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                                panel.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                            }
                            else
                            {
                                panel.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                                panel.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                            }
                            panel.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                            panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
                            
                            panel.XScaleRefValueButton.HelpContext = 30970;
                            panel.XScaleDivButton.HelpContext = 30977;
                            panel.XScaleRefPosButton.HelpContext = 30984;
                            panel.AutoScalingButton.HelpContext = 30991;
                        }
                        else if (m_IQErrorQuadView.WindowFocus == IqErrorQuadWindowTypeEnum.NE)
                        {
                            panel.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XRefValueSpectrum");
                            panel.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XScaleDivSpectrum");
                            panel.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionSpectrum");
                            panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingSpectrum");

                            panel.XScaleRefValueButton.HelpContext = 30971;
                            panel.XScaleDivButton.HelpContext = 30978;
                            panel.XScaleRefPosButton.HelpContext = 30985;
                            panel.AutoScalingButton.HelpContext = 30992;
                        }
                    }
                    break;
                // Each channel-response window binds its own X parameter set, keyed by the focused
                // window as in OnAmplitudePressed.
                case ViewType.Constellation:
                    if (panel != null)
                    {
                        switch (m_FreqResponseView.WindowFocus)
                        {
                            case ChannelFreqResponseWindowTypeEnum.AmpVsSubcarr:
                                panel.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                                panel.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                                panel.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                                panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                                panel.XScaleRefValueButton.HelpContext = 30972;
                                panel.XScaleDivButton.HelpContext = 30979;
                                panel.XScaleRefPosButton.HelpContext = 30986;
                                panel.AutoScalingButton.HelpContext = 30993;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarr:
                                panel.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                                panel.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                                panel.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                                panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

                                panel.XScaleRefValueButton.HelpContext = 30973;
                                panel.XScaleDivButton.HelpContext = 30980;
                                panel.XScaleRefPosButton.HelpContext = 30987;
                                panel.AutoScalingButton.HelpContext = 30994;
                                break;

                            case ChannelFreqResponseWindowTypeEnum.GrpDelayVsSubcarr:
                                panel.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                                panel.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                                panel.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                                panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");

                                panel.XScaleRefValueButton.HelpContext = 30974;
                                panel.XScaleDivButton.HelpContext = 30981;
                                panel.XScaleRefPosButton.HelpContext = 30988;
                                panel.AutoScalingButton.HelpContext = 30995;
                                break;

                            default: break;
                        }
                    }
                    break;
                case ViewType.Grid:
                    if (panel != null)
                    {
                        // Grid binds time parameters for the error-versus-time axis.
                        panel.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<ITimeParameter>("XRefValueErrVsTime");
                        panel.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<ITimeParameter>("XScaleDivErrVsTime");
                        panel.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
                        panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");

                        panel.XScaleRefValueButton.HelpContext = 30975;
                        panel.XScaleDivButton.HelpContext = 30982;
                        panel.XScaleRefPosButton.HelpContext = 30989;
                        panel.AutoScalingButton.HelpContext = 30996;
                    }
                    break;
                // Shares the Constellation AmpVsSubcarr X parameters and help contexts, so span
                // changes in one view carry to the other.
                case ViewType.MagFreqResponse:
                    if (panel != null)
                    {
                        switch (m_SpecFlatView.WindowFocus)
                        {
                            case SpectralFlatnessWindowTypeEnum.AmpVsSubcarr:
                                panel.XScaleRefValueButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                                panel.XScaleDivButton.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                                panel.XScaleRefPosButton.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                                panel.AutoScalingButton.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                                panel.XScaleRefValueButton.HelpContext = 30972;
                                panel.XScaleDivButton.HelpContext = 30979;
                                panel.XScaleRefPosButton.HelpContext = 30986;
                                panel.AutoScalingButton.HelpContext = 30993;
                                break;

                            default: break;
                        }
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Handles the PeakTableDataViewOnOff change event
        /// </summary>
        /// <param name="sender">of the event</param>
        /// <param name="e">EventArgs of the event</param>
        private void PeakTableOnOffChanged(object sender, EventArgs e)
        {
            // Outside the Grid view type the toggle is ignored; the choice between peak table and
            // impulse response is made again when SwitchView next selects Grid.
            if ((ViewType)m_ViewType.Value != ViewType.Grid)
                return;
            IBooleanParameter isPeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
            if (isPeakTableOn.Value)
            {
                // The data display setup is queued through SwitchToViewHandler, while ActiveView
                // is called directly on the next line.
                SwitchToViewHandler(m_PeakTableView);
                this.ActiveView(m_PeakTableView);
            }
            else
            {
                this.ActiveView(m_ImpulseRespView);
            }
        }

        /// <summary>
        /// Delagate to switch into the peak table view.
        /// </summary>
        /// <param name="candidateView">View being switched to</param>
        protected void SwitchToViewHandler(PeakTableView candidateView)
        {
            // Queues SwitchToView through SafeBeginInvoke instead of calling it inline.
            this.SafeBeginInvoke(delegate
            {
                SwitchToView(candidateView);
            });
        }

        /// <summary>
        /// Delagate to switch out of the peak table view.
        /// </summary>
        /// <param name="candidateView">View being switched from</param>
        protected void SwitchFromViewOffHandler(PeakTableView candidateView)
        {
            // Queues SwitchFromViewOff through SafeBeginInvoke, mirroring SwitchToViewHandler.
            this.SafeBeginInvoke(delegate
            {
                SwitchFromViewOff(candidateView);
            });
        }

        protected virtual void SwitchToView(PeakTableView candidateView)
        {
            // The peak table gets its data display before it is made the active view of this
            // container; overrides can replace this pair.
            candidateView.AddDataDisplay();
            candidateView.SetActiveView(this);
        }

        protected virtual void SwitchFromViewOff(PeakTableView candidateView)
        {
        }

        /// <summary>
        /// Event handler for all the Preamp Switch controls.
        /// </summary>
        /// <param name="sender">Associated Softkey</param>
        /// <param name="e">EventArgs</param>
        private void PreampSwitchButton_Click(object sender, EventArgs e)
        {
            // The sender must be a SoftKey whose ButtonData unboxes to int, or the casts throw.
            // Position 1 turns the internal preamp off, 2 turns it on in the low band and 3 on in
            // the high band; any other position changes nothing, and the panel still steps back
            // with Previous.
            SoftKey sk = (SoftKey)sender;
            int pos = (int)sk.ButtonData;

            IBooleanParameter new_in = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter new_rg = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
            switch (pos)
            {
                case 1:
                    new_in.Value = false;
                    break;
                case 2:
                    new_in.Value = true;
                    new_rg.Value = Register.PreampBandLow;
                    break;
                case 3:
                    new_in.Value = true;
                    new_rg.Value = Register.PreampBandHigh;
                    break;
            }
            base.PanelBase.Previous();
        }

        private void UpdateGraticuleState(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Copies the system graticule state into the measurement's own flag, deferred
                // through SafeBeginInvoke.
                m_GraticuleOn.Value = m_SystemGraticuleOn.Value;
            });
        }

        /// <summary>
        /// Implements the abstract base class routine.
        /// </summary>
        protected override void DrawResults()
        {
            // Refreshes the EQ cell on each draw with the same rule as OnEQState_ValueChanged, but
            // synchronously.
            if (m_EQState != null)
            {
                if (m_EQState.Value) // EQ'ing
                    this.m_MeasurementBar.CellA3 = "EQ";
                else
                    this.m_MeasurementBar.CellA3 = "";
            }
            else
                this.m_MeasurementBar.CellA3 = string.Empty;

           DTMBEvmMeasurement meas = m_ParentMeas;
            if (meas != null)
            {
                // Drawing and the flag update below run inside the measurement's SyncRoot lock, so
                // they cannot interleave with other code that locks the same object.
                lock (meas.SyncRoot) //reference proper meas SyncRoot
                {
                    IBooleanParameter isResultsUpdated = m_data.SafeGet<IBooleanParameter>("IsResultsUpdated");
                    IBooleanParameter isLimitTestPassed = m_data.SafeGet<IBooleanParameter>("LimitTest");
                    switch ((ViewType)m_ViewType.Value)
                    {
                        // Waveform and any unlisted view type redraw the polar view only when
                        // IsResultsUpdated is true; Dump passes the flag to the quad view to
                        // decide; the other views redraw on every call.
                        case ViewType.Waveform:
                        default:
                            if (isResultsUpdated.Value)
                            {
                                m_PolarView.DrawResults();
                            }
                            this.m_MeasurementBar.CellAB = "";
                            this.m_MeasurementBar.UseCellAB = false;
                            break;
                        case ViewType.Dump:
                            m_IQErrorQuadView.DrawResults(isResultsUpdated.Value);
                            this.m_MeasurementBar.CellAB = "";
                            this.m_MeasurementBar.UseCellAB = false;
                            break;
                        case ViewType.Constellation:
                            m_FreqResponseView.DrawResults();
                            this.m_MeasurementBar.CellAB = "";
                            this.m_MeasurementBar.UseCellAB = false;
                            break;
                        case ViewType.Grid:
                            this.m_MeasurementBar.CellAB = "";
                            this.m_MeasurementBar.UseCellAB = false;
                            // Grid draws whichever of the peak table or impulse response
                            // PeakTableOn selects; the peak table also gets an explicit repaint
                            // through RefreshPaintHandler.
                            IBooleanParameter isPeakTableOn = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableOn");
                            if (isPeakTableOn.Value)
                            {
                                m_PeakTableView.DrawResults();
                                m_PeakTableView.RefreshPaintHandler(this, null);
                            }
                            else
                            {
                                m_ImpulseRespView.DrawResults();
                            }
                            break;
                        case ViewType.MagFreqResponse:
                            m_SpecFlatView.DrawResults();
                            // Only this view type shows CellAB. In C3780 mode it reads PASS or
                            // FAIL from the LimitTest parameter, for example FAIL when LimitTest
                            // is false; in any other mode the cell holds a single space.
                            this.m_MeasurementBar.UseCellAB = true;

                            if ((DvbtMode)(m_data.SafeGet<IEnumParameter>("Mode").Value) == DvbtMode.C3780)
                            {
                                if (isLimitTestPassed.Value)
                                    this.m_MeasurementBar.CellAB = "PASS";
                                else
                                    this.m_MeasurementBar.CellAB = "FAIL";
                            }
                            else
                            {
                                this.m_MeasurementBar.CellAB = " ";
                            }

                            break;
                        case ViewType.ResultSummary:
                            m_DTMBNumericResultView.DrawResults();
                            this.m_MeasurementBar.CellAB = "";
                            this.m_MeasurementBar.UseCellAB = false;
                            break;
                    }

                    // Cleared after drawing so the next call skips the polar redraw unless
                    // something sets the flag again, as SwitchView does.
                    isResultsUpdated.Value = false;

                    // Listeners are notified after each draw while the measurement lock is still
                    // held.
                    if (TraceRefreshed != null)
                        TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Concatenates each view's Graphs in array order into m_Graphs; ToArray throws
        /// InvalidCastException if any element is not a DisplayBase, and an empty views array
        /// yields an empty m_Graphs.
        /// </summary>
        private void CreateGraphTables(IGraphContainer[] views)
        {
            ArrayList allGraphList = new ArrayList();

            for (int i = 0; i < views.Length; i++)
            {
                allGraphList.AddRange(views[i].Graphs);
            }

            m_Graphs = (DisplayBase[])allGraphList.ToArray(typeof(DisplayBase));
        }

        /// <summary>
        /// Overrides the Frequenct hard key provider. This is 
        /// done to hook into the right soft panel ... 
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Opens the same frequency panel type set as DefaultPanel.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        /// <summary>
        /// Overrides the base span handler, which will show publically
        /// viewable span panel (independent of the views)
        /// </summary>
        protected override void ProcessSpanKey()
        {
            // Opens the live X scale panel, with OnSpanPressed as its handler, only where a window
            // has span parameters; elsewhere the empty X panel opens with the same help id. For
            // example, MagFreqResponse with Spectrum focus gets the empty panel and with
            // AmpVsSubcarr the live one. A Dump or MagFreqResponse focus not listed sets no panel.
            int id = 30968;

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Dump:           
                    switch (this.m_IQErrorQuadView.WindowFocus)
                    {
                        case IqErrorQuadWindowTypeEnum.SW:
                        case IqErrorQuadWindowTypeEnum.SE:
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), id));
                            break;
                        case IqErrorQuadWindowTypeEnum.NW:
                        case IqErrorQuadWindowTypeEnum.NE:
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new EventHandler(OnSpanPressed),id));
                            break;
                    }
                    break;
                case ViewType.Constellation:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new EventHandler(OnSpanPressed), id));
                    break;
                case ViewType.Grid:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new EventHandler(OnSpanPressed), id));
                    break;
                case ViewType.MagFreqResponse:
                    switch (this.m_SpecFlatView.WindowFocus)
                    {
                        case SpectralFlatnessWindowTypeEnum.AmpVsSubcarr:
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo), new EventHandler(OnSpanPressed), id));
                            break;
                        case SpectralFlatnessWindowTypeEnum.Spectrum:
                            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), id));
                            break;
                    }
                    break;
                default:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo_empty), id));
                    break;
            }
        }

        /// <summary>
        /// Overrides the base amplitude handler, which will show publically
        /// viewable span panel (independent of the views)
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // The sub-id is chosen by view type and focused window, for example Constellation with
            // PhaseVsSubcarr focus gives 4 and Dump with NW gives 1; Waveform, Grid,
            // ResultSummary, the Dump SW and SE windows and unlisted focuses stay at 0.
            int id = 30902;
            int subID = 0;

            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Dump:
                    switch (this.m_IQErrorQuadView.WindowFocus)
                    {
                        case IqErrorQuadWindowTypeEnum.SW:
                        case IqErrorQuadWindowTypeEnum.SE:
                            break;
                        case IqErrorQuadWindowTypeEnum.NW:
                            subID = 1;
                            break;
                        case IqErrorQuadWindowTypeEnum.NE:
                            subID = 2;
                            break;
                    }
                    break;
                case ViewType.Constellation:
                    switch (this.m_FreqResponseView.WindowFocus)
                    {
                        case ChannelFreqResponseWindowTypeEnum.AmpVsSubcarr:
                            subID = 3;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarr:
                            subID = 4;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GrpDelayVsSubcarr:
                            subID = 5;
                            break;
                        default:
                            break;
                    }
                    break;
                case ViewType.MagFreqResponse:
                    switch (this.m_SpecFlatView.WindowFocus)
                    {
                        case SpectralFlatnessWindowTypeEnum.AmpVsSubcarr:
                            subID = 6;
                            break;
                    }
                    break;
                case ViewType.ResultSummary:
                    break;
            }

            // Handler, help id and sub-id travel together to YScalePanelInfo, so the panel can
            // call OnAmplitudePressed with itself as sender.
            object[] amPanelIdentifier = { new EventHandler(OnAmplitudePressed), id, subID};
            // All six listed view types open the live YScalePanelInfo; only a value outside them
            // opens the empty panel.
            switch ((ViewType)m_ViewType.Value)
            {
                case ViewType.Waveform:
                case ViewType.Dump:
                case ViewType.Constellation:
                case ViewType.Grid:
                case ViewType.MagFreqResponse:
                case ViewType.ResultSummary:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), amPanelIdentifier));
                    break;
                default:
                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo_empty), id));
                    break;
            }

            // When the peak table is the current view, the live Y panel is set again with the same
            // identifier, overriding the choice above.
            if (this.CurrentView == this.m_PeakTableView)
            {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo), amPanelIdentifier));
            }
        }

        /// <summary>
        /// Overrides the base bandwidth handler
        /// </summary>
        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            // After the base handling, a blank panel titled from the BandWidth resource is set as
            // the context.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.BandWidth, 30936));
        }

        /// <summary>
        /// Overrides the display soft panel.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            // Hands this container itself to the display panel.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EVMViewDisplayPanelInfo), this));
        }

        /// <summary>
        /// Overrides the base detection key provider
        /// </summary>
        protected override void ProcessTraceKey()
        {
            base.ProcessTraceKey();
            // After the base handling, a blank panel titled from the TraceDetector resource is set
            // as the context.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.TraceDetector, 30997));
        }

        /// <summary>
        /// Overrides the displayed marker soft panel.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            // Marker key handling is delegated entirely to the marker UI handler built in the
            // constructor.
            m_markerUIHandler.MarkerHKeyPressed();
        }
        
        /// <summary>
        /// Overrides the marker peak search soft panel.
        /// This PS key is not under marker key on OVP UI, but because they share the 
        /// same marker UI handler we are putting it here.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            base.ProcessPeakSearchKey();
            // Base handling runs first, then the shared marker UI handler handles the peak search.
            m_markerUIHandler.PeakSearchHKeyPressed();
        }

        /// <summary>
        /// Overrides the displayed next marker soft panel.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, 30948));
        }

        /// <summary>
        /// Overrides the displayed marker function soft panel.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, 30947));
        }

        /// <summary>
        /// Overrides the base triggering key
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // The trigger panel receives m_data and a true flag as given.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.TriggerPanelInfoEx), m_data, true));
        }

        /// <summary>
        /// Overridden to activate a specific Sweep bandwidth panel
        /// </summary>
        protected override void ProcessSweepKey()
        {
            // The sweep panel receives the base _dataDictionary and the m_isPausing key, the same
            // key InitializeDataObjects caches; the two numbers are passed through as given.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), _dataDictionary, "m_isPausing", 3273, 3290));
        }

        /// <summary>
        /// Overrides next window key
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            // Base handling runs first, so the views' WindowFocus values read below are the ones
            // it leaves in place.
            base.ProcessNextWindowKey();

            switch ((ViewType)m_ViewType.Value)
            {
                // Copies the active view's focused window into its focus parameter; Waveform, Grid
                // and ResultSummary have no such parameter and copy nothing.
                case ViewType.Dump:
                    ((IEnumParameter)(m_data.SafeGet<IEnumParameter>("WindowFocus_IQ"))).Value = m_IQErrorQuadView.WindowFocus;
                    break;
                case ViewType.Constellation:
                    ((IEnumParameter)(m_data.SafeGet<IEnumParameter>("WindowFocus_FR"))).Value = m_FreqResponseView.WindowFocus;
                    break;
                case ViewType.MagFreqResponse:
                    ((IEnumParameter)(m_data.SafeGet<IEnumParameter>("WindowFocus_SF"))).Value = m_SpecFlatView.WindowFocus;
                    break;
            }

            // An open Y or X scale panel would still be bound to the previous window's parameters,
            // so the matching key handler is re-run to rebind it; other panels are left as they
            // are.
            CommonSoftPanel panel = PanelBase.CurrentContext as Agilent.SA.AppCommon.CommonSoftPanel;

            if (panel != null && panel.CurrentSoftPanelInfo != null)
            {
                if (panel.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo)) || panel.CurrentSoftPanelInfo.GetType().Equals(typeof(YScalePanelInfo_empty)))
                {
                    ProcessAmplitudeKey();
                }
            }

            if (panel != null && panel.CurrentSoftPanelInfo != null)
            {
                if (panel.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo)) || panel.CurrentSoftPanelInfo.GetType().Equals(typeof(XScalePanelInfo_empty)))
                {
                    ProcessSpanKey();
                }
            }
        }

        /// <summary>
        /// Overrides meas setup key
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            // Opens the EVM measurement setup panel.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EVMMeasSetupPanelInfo)));
        }

        #region Properties

        /// <summary>
        /// Returns the same enum parameter that SwitchView, DrawResults and the key handlers switch
        /// on, and whose changes are registered for ViewSwitch_ValueChanged.
        /// </summary>
        public IEnumParameter ViewTypeValue
        {
            get
            {
                return m_ViewType;
            }
        }

        public IqPolarView IqPolarView
        {
            get
            {
                return m_PolarView;
            }
        }

        public IQErrorQuadView IQErrorQuadView
        {
            get
            {
                return m_IQErrorQuadView;
            }
        }

        public ChannelFreqResponseView ChannelFreqResponseView
        {
            get
            {
                return m_FreqResponseView;
            }
        }

        public ChannelImpulseRespView ChannelImpulseRespView
        {
            get
            {
                return m_ImpulseRespView;
            }
        }

        public SpectralFlatnessView SpecFlatView
        {
            get
            {
                return m_SpecFlatView;
            }
        }

        public DTMBNumericResultView DTMBNumericResultView
        {
            get
            {
                return m_DTMBNumericResultView;
            }
        }

        public PeakTableView PeakTableView
        {
            get
            {
                return m_PeakTableView;
            }
        }

        #endregion

        #region Member variables

        /// <summary>
        /// Delagate used to call from a different thread into the GUI thread.
        /// </summary>
        protected delegate void SwitchViewDelegate(PeakTableView candidateView);

        #endregion
    }
}
