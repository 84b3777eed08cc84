/*
 * Builds and drives the on-screen view of the occupied bandwidth measurement. The constructor
 * picks a measurement bar for the current measurement mode and creates the gate, spectrum graph
 * and result controls. It then reads the measurement's parameters from its data dictionary and
 * subscribes change handlers through EventConnectionManager. Those handlers pass their work to
 * ControlsHelper.SafeBeginInvoke, which updates graph annotations, axis ranges and layout on the
 * control's thread. When DrawResults finds the ready flag set, it writes the pass/fail cell and
 * calls UpdateResults, which refreshes the gate trace, the spectrum trace with its bandwidth bars,
 * and either the metrics table or the boundaries table. Front-panel key overrides open soft panels
 * carrying this measurement and its help context IDs.
 */
namespace Agilent.SA.Measurements.OccupiedBW
{
    using Agilent.SA.Application.Controls;
    using Keysight.SA.Data;
    using Agilent.SA.FrameworkCore;
    using Agilent.SA.FrameworkPresentation;
    using Agilent.SA.Graph.ChannelPower;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.ChannelPower;
    using Agilent.SA.MeasPresentation.Obw;
    using Agilent.SA.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Application;
    using Application = Agilent.SA.Application;
    using Types;
    using InstrumentAcquisition;
    using Xsa.Presentation.DrawEngineBase;

    /// <summary>
    /// An OBW specific view container.
    /// </summary>
    [DesignerCategory("")]
    public class ObwViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// The SAObwMeasurement object (Model).
        /// </summary>
        protected ChpMeasurementBase m_theMeasurement;

        /// <summary>
        /// The collection of Obw measurement data objects.
        /// </summary>
        protected IDataDictionary m_data;

        /// <summary>
        /// The termination resolution provider.
        /// </summary>
        protected SOAppsTerminationProvider m_yUnitTermProvider;
        #region Data Objects

        // Listeners
        protected IEnumParameter<MeasMode> m_measMode;
        /// <summary>
        /// Read in InitializeDataObject only when the dictionary holds "Resolution Bandwidth
        /// Shape", so it can stay null for measurements without that parameter.
        /// </summary>
        protected IEnumParameter m_filterType;
        /// <summary>
        /// The two IF gain fields are filled the same guarded way as m_filterType and stay null
        /// when their keys are absent.
        /// </summary>
        protected IBooleanParameter m_ifGainAutoState;
        protected IBooleanParameter m_ifGainOnOff;
        /// <summary>
        /// Gate trace display created in AddDisplays. AddControls places it only in the three-pane
        /// gate layouts. UpdateSweepGateView feeds it only while the GateView parameter is on.
        /// Dispose releases it and sets it to null.
        /// </summary>
        protected CommonGateResultControl m_gateControl;
        /// <summary>
        /// Cached copy of the "GateView" parameter. AddControls uses it to choose the three-pane
        /// gate layout or the two-pane layout, and SetSize uses it to choose the matching height
        /// split. OnSweepGateViewChanged refreshes it before the layout is rebuilt.
        /// </summary>
        protected bool _showGateLayout;
        protected IBooleanParameter m_sweepGateView;
        /// <summary>
        /// Created in the constructor once GraphControl exists, and subscribed to TraceRefreshed so
        /// it runs after each DrawResults. Dispose disconnects its events and clears it.
        /// </summary>
        protected ObwMarkerUIHandler _obwMarkerUiHandler;
        /// <summary>
        /// Concrete bar type depends on the measurement mode (see CreateMeasBar). DrawResults
        /// writes the PASS or FAIL text into its CellAB cell.
        /// </summary>
        protected CommonMeasBar m_measBar;

        // Publisher
        private IBooleanParameter m_activatePassFail;
        /// <summary>
        /// "Limit State" parameter. When it is off, DrawResults writes a single space into CellAB
        /// instead of a pass/fail verdict.
        /// </summary>
        private IBooleanParameter m_passFailStatus;
        /// <summary>
        /// "ResultDataReady" flag. DrawResults consumes it by setting it false before drawing, so
        /// each ready result set is drawn once. The Y axis unit handler sets it true to force a
        /// redraw.
        /// </summary>
        private IBooleanParameter m_isDataReady;
        /// <summary>
        /// Raised at the end of every DrawResults call while the measurement's SyncRoot is held,
        /// whether or not new results were drawn. The marker UI handler is subscribed in the
        /// constructor.
        /// </summary>
        public EventHandler TraceRefreshed;

        #endregion

        /// <summary>
        /// Main-view metrics table. AddDisplays does not create it in the Vxt or MSR modes, so code
        /// that touches it outside the main-view paths checks it for null first.
        /// </summary>
        protected ObwResultControl ObwMetricResultControl
        { get; private set; }

        /// <summary>
        /// Boundaries table. AddDisplays always creates it, and SetActiveView shows it when the
        /// view selection is Boundaries.
        /// </summary>
        private ObwBoundariesResultControl _obwBoundariesResultControl;
        /// <summary>
        /// The result control that SetActiveView last placed in the layout. SetSize gives it the
        /// height left over below the graph.
        /// </summary>
        private ResultControl _currentResultControl;
        private IFrequencyParameter m_obwResult;
        private IAmplitudeParameter m_totalPowerResult;
        private IFrequencyParameter m_freqErrorResult;
        private IFrequencyParameter m_xDBBandwidthResult;
        /// <summary>
        /// Frequency where the OBW bar is centred on the graph. UpdateGraphView and
        /// OnCenterFrequencyValueChanged copy it into the first ResultsPerCarrier entry.
        /// </summary>
        private IDoubleParameter m_centerOfOBWRange;
        /// <summary>
        /// Frequency where the x dB bar is centred. It is copied into XdBBoundaryResults.X the same
        /// way as the OBW centre.
        /// </summary>
        private IDoubleParameter m_centerofXdBRange;
        private IAmplitudeParameter m_maxPower;
        private IDoubleParameter m_obwPercentPwr;
        private IDoubleParameter m_xDB;
        private IBooleanParameter m_maxHoldOn;
        private IBooleanParameter m_averageState;   
        /// <summary>
        /// "DirtyMarker" parameter. Its changes toggle the dirty marker on the graph and on
        /// whichever result tables exist.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;
        /// <summary>
        /// "OBW View" parameter. Its value, cast to ObwView, decides both the layout
        /// (SetActiveView) and which table UpdateResults refreshes.
        /// </summary>
        private IEnumParameter m_viewSelection;
        /// <summary>
        /// "Boundary Frequency" parameter. It is read only when the boundaries table is drawn, so a
        /// change shows up on the next UpdateBoundariesResults rather than through an event.
        /// </summary>
        private IEnumParameter m_boundaryFrequencyType;

        /// <summary>
        /// Initial help context IDs for the Marker To and Marker Function keys. The constructor
        /// replaces both through AssignHelpMapIds before any key can be pressed.
        /// </summary>
        protected int MarkerToHelpContext = 6060;
        protected int MarkerFunctionHelpContext = 6032;
        /// <summary>
        /// Backing field for MultiCarrierEnabled. Being volatile, each read sees the latest write
        /// made from any thread.
        /// </summary>
        private volatile bool _MultiCarrierEnabled;

        /// <summary>
        /// Designer container. Dispose disposes it only when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Unused default constructor.
        /// </summary>
        private ObwViewContainer()
        {
        }

        /// <summary>
        /// Construct a new instance of the MeasurementViewContainer.
        /// </summary>
        /// <param name="theMeas">The associated IMeasurement (Model).</param>
        /// <param name="parentView">The parent view associated to this view.</param>
        public ObwViewContainer(IMeasurement theMeas, IApplicationView parentView) : base (theMeas, parentView)
        {
            // The cast requires the measurement to be a ChpMeasurementBase and throws
            // InvalidCastException otherwise. The ObwMeasurement property later casts the same
            // object further.
            m_theMeasurement = (ChpMeasurementBase)theMeas;
            // Read straight from the measurement's dictionary because m_data is not assigned yet
            // at this point.
            IEnumParameter measMode = m_theMeasurement.DataDictionary.SafeGet<IEnumParameter>("MeasMode");

            // The bar has to exist before it is added to Controls and before MeasurementBar is
            // set. The later event wiring also relies on it.
            CreateMeasBar(measMode);
            Controls.Add(m_measBar);
            MeasurementBar = m_measBar;

            Name = "ViewContainer";
            Size = new Size(872, 544);

            // Perform commont view setup.  This operation sizes and positions
            // our controls with respect to the menu system and title bar.
            UpdateAssociations();

            // Convenience for data access methods.
            var obwMeas = (IDataContainer)m_theMeasurement;
            // m_data must be set before AddDisplays and InitializeDataObject, because both read
            // their parameters from it.
            m_data = obwMeas.DataDictionary;

            // Setup splitter layout for Phone View.
            UseSplitterLayout();

            // Add displays
            AddDisplays();

            // Runs after AddDisplays because the handlers it subscribes write to GraphControl and
            // to the result controls.
            InitializeDataObject();

            // Needs the parameters that InitializeDataObject fetched (center frequency, span, RBW,
            // VBW, Y reference, sweep time). Calling it earlier would dereference null properties.
            InitializeGraph();

            CreateSoftPanels();

            MeasurementBar = m_measBar;
            // The bar's value-changed and gate-state events go through the same
            // EventConnectionManager as the view's own handlers. Enabling UseCellAB lets
            // DrawResults show its PASS/FAIL text.
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            m_measBar.AddGateState(EventConnectionManager);
            m_measBar.UseCellAB = true;
            
            // Create Marker Handler
            _obwMarkerUiHandler = new ObwMarkerUIHandler(this, parentView.PanelBase, m_theMeasurement, GraphControl);
            // Lets the marker handler react after each DrawResults pass. Dispose removes this
            // subscription first.
            TraceRefreshed += _obwMarkerUiHandler.SpectrumGraphView_TraceRefreshed;

            // Setup Termination Provider
            m_yUnitTermProvider = new SOAppsTerminationProvider(m_data);
            // The termination provider is built on the same data dictionary the view reads from.
            TerminationProvider = m_yUnitTermProvider;

            // Overwrites the field initializer values of the two marker help context IDs.
            // Subclasses may override it.
            AssignHelpMapIds();

            // Set the default panel.  It can be any registered SoftPanel.  When the Panel Button or Exit
            // Key is pressed it will restore the default panel.  If not set it will restore the null panel.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, measMode.Value.Equals(MeasMode.WimaxBurstPower) == false,                 
                measMode.Value.Equals(MeasMode.NormalSweeping));

            // UpdateLayout comes last, after ViewSelection and _showGateLayout have been read, to
            // build and size the first layout.
            IsDynamic = true; // Set to true, as some display data is derived from the instrument.
            UpdateLayout();
        }

        /// <summary>
        /// Creates the measurement bar for the mode value. The boolean arguments are passed on to
        /// the bar constructors, which define their meaning. Modes with no case of their own get
        /// the default CommonMeasBar. That default differs from the NormalSweeping bar only in its
        /// last argument, false instead of true.
        /// </summary>
        protected virtual void CreateMeasBar(IEnumParameter measMode)
        {
            switch (((MeasMode)measMode.Value))
            {
                case MeasMode.NormalSweeping:
                    {
                        m_measBar = new CommonMeasBar(m_theMeasurement, true, false, false, true, true);
                        break;
                    }

                case MeasMode.ZeroSpan:
                    {
                        m_measBar = new CommonMeasBar(m_theMeasurement, false, true, true);
                        break;
                    }
                    
                    case MeasMode.Msr:
                    {
                        // The Msr bar is given the base Measurement property rather than the cast
                        // m_theMeasurement field.
                        m_measBar = new MsrMeasBar(Measurement);
                        break;
                    }

                    case MeasMode.WimaxBurstPower:
                    {
                        m_measBar = new WimaxMeasBar(m_theMeasurement, false, true, true);
                        break;
                    }

                    case MeasMode.Cdma2k:
                    {
                        m_measBar = new Cdma2kMeasBar(m_theMeasurement, true, true, true);
                        break;
                    }

                    case MeasMode.CdmaOneX:
                    {
                        m_measBar = new Cdma1xEVDOMeasBar(m_theMeasurement, true, true, true);
                        break;
                    }
                    case MeasMode.DvbCable:
                    {
                        // The two digital video modes share one bar class and differ in the label
                        // string, the flag pattern and the cable loss and tilt options.
                        m_measBar = new DigitalVideoCommonMeasBar(m_theMeasurement, "ISDB-T", true, false, true, false);
                        break;
                    }
                    case MeasMode.Cmmb:
                    {
                        m_measBar = new DigitalVideoCommonMeasBar(m_theMeasurement, "CMMB", false, false, true, false, 
                                                                            cableLossUnit: true, tiltBandwidth: true);
                        break;
                    }
                case MeasMode.BluetoothBurstPower:
                    {
                        m_measBar = new BluetoothMeasBar(m_theMeasurement);
                        break;
                    }
                   case MeasMode.WlanBurstPower:
                    {
                        m_measBar = new WlanMeasBar(m_theMeasurement);
                        break;
                    }
                default:
                    {
                        m_measBar = new CommonMeasBar(m_theMeasurement, true, false, false, true, false);
                        break;
                    }
            }     
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">If true, will dispose of managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only when disposing is true. base.Dispose runs in
            // either case.
            if (disposing)
            {
                // Unsubscribed first so no further TraceRefreshed call reaches the marker handler
                // while the rest of the view is torn down.
                TraceRefreshed -= _obwMarkerUiHandler.SpectrumGraphView_TraceRefreshed;

                if (components != null)
                {
                    components.Dispose();
                }

                if (m_measBar != null)
                {
                    // Assigned to null to remove event handlers.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    // The bar is disposed only after its active function selection has been
                    // cleared, which detaches the handlers tied to it.
                    m_measBar.Dispose();
                }

                if (_obwMarkerUiHandler != null)
                {
                    // Disconnecting the marker handler's events before dropping the reference
                    // stops the handler from responding after the view is gone.
                    _obwMarkerUiHandler.DisconnectEvents();
                    _obwMarkerUiHandler = null;
                }
                
                if (m_gateControl != null)
                {
                    m_gateControl.Dispose();
                    m_gateControl = null;
                }

                // Each control is disposed and then nulled through its property. Later null checks
                // in SetSize and OnVisibleChanged then skip it.
                if (GraphControl != null)
                {
                    GraphControl.Dispose();
                    GraphControl = null;
                }
                
                if (ObwMetricResultControl != null)
                {
                    ObwMetricResultControl.Dispose();
                    ObwMetricResultControl = null;
                }

                if (ObwBoundariesResultControl != null)
                {
                    ObwBoundariesResultControl.Dispose();
                    ObwBoundariesResultControl = null;
                }
            }

            // Called after the managed cleanup so the base container tears down last.
            base.Dispose(disposing);

        }

        #region Setup Methods

        /// <summary>
        /// Fetches every parameter the view reads from m_data and subscribes the ones whose changes
        /// must update the display. The first four lookups are guarded and may leave their fields
        /// null. Most later lookups, such as Span, Rbw, the Y settings, sweep time, GateView and
        /// DirtyMarker, are used without a null check.
        /// </summary>
        protected virtual void InitializeDataObject()
        {
            // Presence is checked through the non-generic IEnumParameter, then the typed
            // IEnumParameter<MeasMode> view of the same key is stored.
            if (m_data.SafeGet<IEnumParameter>("MeasMode") != null)
            {
                m_measMode = m_data.SafeGet<IEnumParameter<MeasMode>>("MeasMode");
            }
            
            if (m_data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape") != null)
            {
                m_filterType = m_data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            }

            if (m_data.SafeGet<IBooleanParameter>("IFGainAuto") != null)
            {
                m_ifGainAutoState = m_data.SafeGet<IBooleanParameter>("IFGainAuto");
            }

            if (m_data.SafeGet<IBooleanParameter>("IFGain") != null)
            {
                m_ifGainOnOff = m_data.SafeGet<IBooleanParameter>("IFGain");
            }

            CenterFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");

            var measMode = m_data.SafeGet("MeasMode") as IEnumParameter;

            // In NormalSweeping the graph follows "Center Frequency UI" and "Frequency Offset". In
            // every other mode, or when MeasMode is missing, it follows "Center Frequency" itself.
            // This matches the choice made in CalculateSpectrumXRange.
            if (measMode != null && measMode.Value.Equals(MeasMode.NormalSweeping))
            {
                var centerFrequencyUi = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");

                if (centerFrequencyUi != null)
                {
                    EventConnectionManager.Add(centerFrequencyUi, OnCenterFrequencyValueChanged);
                }

                var freqOffset = m_data.SafeGet<IFrequencyParameter>("Frequency Offset");

                if (freqOffset != null)
                {
                    EventConnectionManager.Add(freqOffset, OnFrequencyOffsetValueChanged);
                }
            }
            else
            {
                EventConnectionManager.Add(CenterFrequency, OnCenterFrequencyValueChanged);
            }

            Span = m_data.SafeGet<IFrequencyParameter>("Span");
            // Each setting that feeds the graph's axes or annotations is stored in a property and
            // subscribed to a handler that refreshes that part of the graph.
            EventConnectionManager.Add(Span, OnSpanValueChanged);

            Rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            EventConnectionManager.Add(Rbw, OnResBWValueChanged);

            ResBwAuto = m_data.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            EventConnectionManager.Add(ResBwAuto, OnResBWAutoManValueChanged);

            VideoBw = m_data.SafeGet<IFrequencyParameter>("Video Bandwidth");
            EventConnectionManager.Add(VideoBw, OnVideoBWValueChanged);

            VideoBwAutoMan = m_data.SafeGet<IBooleanParameter>("Video Bandwidth Auto");
            EventConnectionManager.Add(VideoBwAutoMan, OnVideoBWAutoManValueChanged);

            YRefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            EventConnectionManager.Add(YRefValue, OnYRefValueValueChanged);

            YScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            EventConnectionManager.Add(YScalePerDiv, OnYScalePerDivValueChanged);

            YRefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition");
            EventConnectionManager.Add(YRefPosition, OnYRefPositionValueChanged);

            // The reference level offset is optional. RefLevelOffset stays null without it, and
            // OnYRefOffsetChanged checks for that.
            if (m_data.Contains("ReferenceLevelOffset"))
            {
                RefLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
                EventConnectionManager.Add(RefLevelOffset, OnYRefOffsetChanged);
            }

            SweepTime = m_data.SafeGet<ITimeParameter>("Sweep Time");
            EventConnectionManager.Add(SweepTime, OnSweepTimeValueChanged);

            SweepTimeAutoMan = m_data.SafeGet<IBooleanParameter>("Sweep Time Auto");
            EventConnectionManager.Add(SweepTimeAutoMan, OnSweepTimeAutoManValueChanged);

            SweepTypeUi = m_data.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            EventConnectionManager.Add(SweepTypeUi, OnSweepTypeValueChanged);

            m_sweepGateView = m_data.SafeGet<IBooleanParameter>("GateView");
            // Seeds the gate layout choice before the constructor's first UpdateLayout. Later
            // changes arrive through OnSweepGateViewChanged.
            _showGateLayout = m_sweepGateView.Value;
            EventConnectionManager.Add(m_sweepGateView, OnSweepGateViewChanged);

            // The limit state, pass/fail status and ready flag are read only by DrawResults, so
            // they get no change handlers.
            m_activatePassFail = m_data.SafeGet<IBooleanParameter>("Limit State");
            m_passFailStatus = m_data.SafeGet<IBooleanParameter>("PassFailStatus");
            m_isDataReady = m_data.SafeGet<IBooleanParameter>("ResultDataReady");
            // When the Y axis unit changes, the ready flag is set and DrawResults is called on the
            // control's thread. The displayed results are then redrawn right away instead of
            // waiting for a new acquisition.
            if (m_data.Contains("Y Axis Unit"))
            {
                var yUnit = m_data.SafeGet<IEnumParameter>("Y Axis Unit");

                EventConnectionManager.Add(yUnit, (sender, args) =>
                {
                    ControlsHelper.SafeBeginInvoke(this, () =>
                    {
                        m_isDataReady.Value = true;
                        DrawResults();
                    }
                    );
                });
            }

            // The result parameters are not subscribed. UpdateGraphView, UpdateMetrics and
            // UpdateBoundariesResults read their values each time results are drawn.
            AverageState = m_data.SafeGet<IBooleanParameter>("Average State");
            ObwResult = m_data.SafeGet<IFrequencyParameter>("OccupiedBWResult");
            TotalPowerResult = m_data.SafeGet<IAmplitudeParameter>("TotalPowerResult");
            FreqErrorResult = m_data.SafeGet<IFrequencyParameter>("TransmitFrequencyErrorResult");
            XdbBandwidthResult = m_data.SafeGet<IFrequencyParameter>("XdbBandwidthResult");
            CenterOfObwRange = m_data.SafeGet<IDoubleParameter>("CenterOfOBWRange");
            CenterOfXdBRange = m_data.SafeGet<IDoubleParameter>("CenterOfXdBRange");
            MaxPower = m_data.SafeGet<IAmplitudeParameter>("MaxPower");
            XdBReferencePowerAbsFrequency = m_data.SafeGet<IFrequencyParameter>("XdBReferencePowerAbsFrequency");
            XdBReferencePowerOffsetFrequency = m_data.SafeGet<IFrequencyParameter>("XdBReferencePowerOffsetFrequency");

            ObwPercentPwr = m_data.SafeGet<IDoubleParameter>("OBW Percent Pwr");
            XDb = m_data.SafeGet<IDoubleParameter>("x DB");
            MaxHoldOn = m_data.SafeGet<IBooleanParameter>("Max Hold");
            // MeasModeInObw's setter casts to IEnumParameter<MeasMode> and stores into m_measMode,
            // so this reassigns m_measMode from the same key.
            MeasModeInObw = m_data.SafeGet<IEnumParameter>("MeasMode");

            // The OBW and x dB boundary points each come in offset and absolute frequency forms.
            // UpdateBoundariesResults picks one form according to m_boundaryFrequencyType.
            LowerObwOffsetFrequency = m_data.SafeGet<IFrequencyParameter>("LowerObwOffsetFrequency");
            LowerObwAbsFrequency = m_data.SafeGet<IFrequencyParameter>("LowerObwAbsFrequency");
            LowerObwAbsPower = m_data.SafeGet<IAmplitudeParameter>("LowerObwAbsPower");
            LowerObwRelPower = m_data.SafeGet<IDoubleParameter>("LowerObwRelPower");
            UpperObwOffsetFrequency = m_data.SafeGet<IFrequencyParameter>("UpperObwOffsetFrequency");
            UpperObwAbsFrequency = m_data.SafeGet<IFrequencyParameter>("UpperObwAbsFrequency");
            UpperObwAbsPower = m_data.SafeGet<IAmplitudeParameter>("UpperObwAbsPower");
            UpperObwRelPower = m_data.SafeGet<IDoubleParameter>("UpperObwRelPower");

            LowerXdBOffsetFrequency = m_data.SafeGet<IFrequencyParameter>("LowerXdBOffsetFrequency");
            LowerXdBAbsFrequency = m_data.SafeGet<IFrequencyParameter>("LowerXdBAbsFrequency");
            LowerXdBAbsPower = m_data.SafeGet<IAmplitudeParameter>("LowerXdBAbsPower");
            UpperXdBOffsetFrequency = m_data.SafeGet<IFrequencyParameter>("UpperXdBOffsetFrequency");
            UpperXdBAbsFrequency = m_data.SafeGet<IFrequencyParameter>("UpperXdBAbsFrequency");
            UpperXdBAbsPower = m_data.SafeGet<IAmplitudeParameter>("UpperXdBAbsPower");

            DirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Dirty marker changes refresh the marker indicator on the graph and on both tables
            // through OnDirtyMarkerFlag_ValueChanged.
            EventConnectionManager.Add(DirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            ViewSelection = m_data.SafeGet<IEnumParameter>("OBW View");
            // A view change rebuilds the layout through OnViewSelection_ValueChanged.
            EventConnectionManager.Add(ViewSelection, OnViewSelection_ValueChanged);

            // Read but not subscribed. Its value is applied only when the boundaries table is next
            // drawn.
            m_boundaryFrequencyType = m_data.SafeGet<IEnumParameter>("Boundary Frequency");
        }

        /// <summary>
        /// Only swaps the layout and current result control. The newly shown table is filled on the
        /// next UpdateResults.
        /// </summary>
        private void OnViewSelection_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, SetActiveView);
        }

        /// <summary>
        /// Create SoftPanels.
        /// </summary>
        protected void CreateSoftPanels()
        {
            // The only soft panel setup performed here is this call on the base container.
            SetSoftPanelAutoControl(true);
        }

        /// <summary>
        /// Passed as a callback in ProcessTraceKey. When the sender is a TraceDetectorPanelInfo it
        /// assigns help context IDs to the panel and its keys. Any other sender is ignored.
        /// </summary>
        protected void OnTraceDetectorPanelActive(object sender, EventArgs ea)
        {
            var activationInfo = sender as TraceDetectorPanelInfo;

            if (activationInfo != null)
            {
                activationInfo.HelpContext = 6549;

                activationInfo.ClearWriteInfo.HelpContext = 6527;
                activationInfo.AverageInfo.HelpContext = 6527;
                activationInfo.MaxHoldInfo.HelpContext = 6527;
                activationInfo.MinHoldInfo.HelpContext = 6527;
                activationInfo.BindHelpContext(6528, 6507, 6508, -1, -1, -1);
            }
        }

        /// <summary>
        /// Callback passed in ProcessSweepKey. It assigns help context IDs to the sweep control
        /// panel and its keys when the sender has the expected type.
        /// </summary>
        protected void OnSweepControlPanelActive(object sender, EventArgs e)
        {
            var activationInfo = sender as ChpSweepControlPanelInfo;

            if (activationInfo != null)
            {
                activationInfo.HelpContext = 6554;

                activationInfo.SweepTime.HelpContext = 6522;
                activationInfo.SweepSetup.HelpContext = 6555;
                activationInfo.Pause.HelpContext = 6556;
                activationInfo.Gate.HelpContext = 3292;
                activationInfo.Points.HelpContext = 6532;
            }
        }

        /// <summary>
        /// Second callback from ProcessSweepKey. It assigns help context IDs to the sweep setup
        /// panel and its sweep time rules key.
        /// </summary>
        protected void OnSweepSetupPanelActive(object sender, EventArgs e)
        {
            var activationInfo = sender as ChpSweepSetupPanelInfo;

            if (activationInfo != null)
            {
                activationInfo.HelpContext = 6555;
                activationInfo.SweepTimeRules.HelpContext = 6523;
            }
        }



        /// <summary>
        /// Callback passed in ProcessAmplitudeKey. It is virtual, so subclasses can assign their
        /// own help context IDs to the Y scale panel keys.
        /// </summary>
        protected virtual void OnAmpYScalePanel_Activated(object sender, EventArgs ea)
        {
            var activationInfo = sender as ChpAmpYScalePanelInfo;

            if (activationInfo != null)
            {
                activationInfo.HelpContext = 6546;
                activationInfo.RefValue.HelpContext = 6503;
                activationInfo.ScalePerDiv.HelpContext = 6504;
                activationInfo.RefPosition.HelpContext = 6505;
                activationInfo.AutoScaling.HelpContext = 6506;
            }
        }

        /// <summary>
        /// Creates the display controls and gives each a Name equal to its ResultName. AddControls
        /// places them in layouts later. m_measMode is fetched here because AddDisplays runs before
        /// InitializeDataObject.
        /// </summary>
        protected virtual void AddDisplays()
        {
            m_gateControl = new CommonGateResultControl(m_data);
            m_gateControl.Name = m_gateControl.ResultName = "GateCotrol";

            GraphControl = new ChpGraphControl(m_data);
            GraphControl.Name = GraphControl.ResultName = "GraphControl";
            
            m_measMode = m_data.SafeGet<IEnumParameter<MeasMode>>("MeasMode");
            // In the Vxt and MSR modes no metrics table is built, so ObwMetricResultControl stays
            // null.
            if (m_measMode.Value != MeasMode.Vxt && m_measMode.Value != MeasMode.MSR)
            {
                ObwMetricResultControl = new ObwResultControl();
                ObwMetricResultControl.Name = ObwMetricResultControl.ResultName = "ObwResultControl";
            }

            ObwBoundariesResultControl = new ObwBoundariesResultControl();
            ObwBoundariesResultControl.Name = ObwBoundariesResultControl.ResultName = "ObwBoundariesResultControl";
        }

        /// <summary>
        /// Virtual hook for layout rebuilds. It is used by the constructor and by
        /// OnSweepGateViewChanged.
        /// </summary>
        protected virtual void UpdateLayout()
        {
            SetActiveView();
        }

        /// <summary>
        /// Places the result control that matches the view selection and records it as
        /// CurrentResultControl. A value other than MainView or Boundaries leaves both unchanged,
        /// but SetSize still runs.
        /// </summary>
        protected virtual void SetActiveView()
        {
            switch ((ObwView) ViewSelection.Value)
            {
                case ObwView.MainView:
                    AddControls(ObwMetricResultControl, "ObwGateLayout", "ObwNoGateLayout");
                    CurrentResultControl = ObwMetricResultControl;
                    break;
                case ObwView.Boundaries:
                    // The boundaries view uses its own pair of layout names, so it never reuses
                    // the main view's cached layouts.
                    AddControls(ObwBoundariesResultControl, "ObwBoundariesGateLayout", "ObwBoundariesNoGateLayout");
                    CurrentResultControl = ObwBoundariesResultControl;
                    break;
            }

            SetSize();
        }

        /// <summary>
        /// Each layout is built once per name and cached. Later calls find it and only make it
        /// active, so the control list is assembled only on the first call. With two views and two
        /// gate states, up to four layouts are created.
        /// </summary>
        protected void AddControls(ResultControl resultControl, string gateLayoutName, string noGateLayoutName)
        {
            var layoutList = new List<Control>();

            if (_showGateLayout)
            {
                if (!FindLayout(gateLayoutName))
                {
                    layoutList.Add(m_gateControl);
                    layoutList.Add(GraphControl);
                    layoutList.Add(resultControl);
                    // Vertical3 stacks gate trace, spectrum graph and result table from top to
                    // bottom in list order.
                    AddLayout(gateLayoutName, LayoutType.Vertical3, layoutList);
                }

                // The gate layout is activated with an extra argument of 2, which the no-gate call
                // does not pass.
                ActiveLayout(gateLayoutName, 2);
            }
            else
            {
                if (!FindLayout(noGateLayoutName))
                {
                    layoutList.Add(GraphControl);
                    layoutList.Add(resultControl);
                    // Vertical2 stacks just the graph and the result table.
                    AddLayout(noGateLayoutName, LayoutType.Vertical2, layoutList);
                }
                ActiveLayout(noGateLayoutName);
            }
        }

        /// <summary>
        /// Splits the client height among the stacked controls. The result control gets whatever is
        /// left, so the heights add up exactly despite the int truncation. For example, height 500
        /// with gate gives gate 150, graph (350*.62)=217 and result 133. Without gate it gives
        /// graph 310 and result 190.
        /// </summary>
        protected override void SetSize()
        {
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;

            if (_showGateLayout)
            {
                var gateControlHeight = (int) (height*.30);
                int graphControlHeight = (int) ((height - gateControlHeight)*.62);

                if (m_gateControl != null)
                {
                    m_gateControl.DesiredSize = new Size(width, gateControlHeight);
                }

                if (GraphControl != null)
                {
                    GraphControl.DesiredSize = new Size(width, graphControlHeight);
                }

                if (CurrentResultControl != null)
                {
                    // Null checks let this run before the result controls exist or after Dispose
                    // has cleared them.
                    CurrentResultControl.DesiredSize = new Size(width, height - gateControlHeight - graphControlHeight);
                }
            }
            else
            {
                int graphControlHeight = (int) (height*.62);

                if (GraphControl != null)
                {
                    GraphControl.DesiredSize = new Size(width, graphControlHeight);
                }

                if (CurrentResultControl != null)
                {
                    CurrentResultControl.DesiredSize = new Size(width, height - graphControlHeight);
                }
            }

            // SizeLayout applies the desired sizes once all of them are set.
            SizeLayout();
        }

        /// <summary>
        /// Gives the graph its starting state. For example, center 1 GHz and span 10 MHz give start
        /// 995 MHz and stop 1005 MHz. These first values come from the raw "Center Frequency". In
        /// NormalSweeping, CalculateSpectrumXRange below then reapplies them from "Center Frequency
        /// UI".
        /// </summary>
        protected void InitializeGraph()
        {
            GraphControl.ChpSpectrumGraph.StartFreq = CenterFrequency.Value - Span.Value/2.0;
            GraphControl.ChpSpectrumGraph.StopFreq = CenterFrequency.Value + Span.Value/2.0;
            
            // The frequency offset is optional. The offset annotation is set only when the
            // parameter exists.
            IFrequencyParameter frequencyOffset = m_data.SafeGetIfExists<IFrequencyParameter>("Frequency Offset");
            if (frequencyOffset != null)
            {
                SetFrequencyOffsetAnnotation(frequencyOffset);
            }

            // With external format on, the Y reference shows the parameter's own formatted string,
            // which the Y reference handlers keep refreshed.
            GraphControl.ChpSpectrumGraph.YRef.UseExternalFormat = true;
            GraphControl.ChpSpectrumGraph.YRef.FormatedString = YRefValue.FormattedValue;
            GraphControl.ChpSpectrumGraph.Rbw = Rbw.Value;
            UpdateResBWAutoMan();

            GraphControl.ChpSpectrumGraph.Vbw = VideoBw.Value;
            UpdateVideoBWAutoMan();

            GraphControl.ChpSpectrumGraph.SweepTime = SweepTime.Value;
            UpdateSweepTimeAutoMan();
            // Leaves exactly one ResultsPerCarrier entry. UpdateGraphView and
            // OnCenterFrequencyValueChanged index entry 0, so it has to exist before those run.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new ResultsPerCarrier());
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults = new XdBBoundaryResults();
            // Reuses the sweep type handler to set the initial sweep time annotation.
            OnSweepTypeValueChanged(this, null);
            CalculateSpectrumXRange();
            CalculateSpectrumYRange();
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = CenterFrequency.Value;
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.X = CenterFrequency.Value;
            // The OBW marker is drawn with arrows only. Its filled bar is switched off.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.Visible = true;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ArrowVisible = true;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.BarVisible = false;

            // Flags Bluetooth mode on the metrics table. Bluetooth mode is also the mode in which
            // UpdateGraphView sizes the OBW bar by the x dB bandwidth.
            if (m_measMode.Value == MeasMode.BluetoothBurstPower)
            {
                ObwMetricResultControl.ResultMetrics.FlagBluetoothMode = true;
            }
        }

        /// <summary>
        /// When the view is hidden, the spectrum trace releases its resources. Nothing is
        /// reallocated here when the view becomes visible again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible == false)
            {
                if (GraphControl != null)
                    GraphControl.ChpSpectrumGraph.Traces.ReleaseResources();
            }
        }
        #endregion

        #region Soft Panel Activations

        /// <summary>
        /// Uses the same flags as the constructor's DefaultPanel. The first is true unless the mode
        /// is WimaxBurstPower, and the second is true only in NormalSweeping.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            var parameters = new object[] {Measurement, m_measMode.Value.Equals(MeasMode.WimaxBurstPower) == false,                 
                m_measMode.Value.Equals(MeasMode.NormalSweeping)};

            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), parameters));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ObwSpanPanelInfo), this));
        }

        /// <summary>
        /// Opens the marker panel with its help context ID arrays, then tells the marker handler
        /// that the key was pressed.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
                new[] { 6558, 6533, 6533, 6533, -1, 6538 },
                new[] { 6563 },
                new[] { 6524, 6525, 6525, 6525, 6525, 6525, 6525, 6525, 6525, 6525, 6525, 6525, 6525 },
                new[] { 6537, 6537, 6537, 6537, 6537, 6537, 6537, 6537, 6537, 6537, 6537, 6537, 6537 },
                null, false));

            _obwMarkerUiHandler.MarkerHKeyPressed();
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSeupPanelInfo), m_theMeasurement));
        }

        /// <summary>
        /// Shows a blank panel titled for peak search and runs a peak search on the measurement's
        /// marker handler straight away.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), Application.ResourceCatalog.SoftpanelResources.PeakSearch, 6543));
            m_theMeasurement.MarkerHandler.PeakSearch();
        }

        protected override void ProcessViewDisplayKey()
        {
            // The view display panel gets the data dictionary, this view and two help context IDs.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ObwViewDisplayPanelInfo), m_data, new object[] {this, new[] {6547, 6548}}));
        }
        
        /// <summary>
        /// The base handling runs first. The OBW bandwidth panel context is set afterwards.
        /// </summary>
        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ObwBandwidthPanelInfo)));
        }

        protected override void ProcessAmplitudeKey()
        {
            // Passes OnAmpYScalePanel_Activated so the panel's help context IDs are assigned when
            // it activates.
            object[] parameters = new object[] { new EventHandler(OnAmpYScalePanel_Activated) };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ChpAmpYScalePanelInfo), parameters));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true));
        }

        protected override void ProcessSweepKey()
        {
            // The sweep panel gets the current mode plus the two callbacks that assign help IDs to
            // the sweep control and sweep setup panels.
            object[] parameters = new object[] { m_measMode.Value, new EventHandler(OnSweepControlPanelActive), new EventHandler(OnSweepSetupPanelActive) };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ChpSweepControlPanelInfo), parameters));
        }

        protected override void ProcessTraceKey()
        {
            object[] parameters = new object[] { new EventHandler(OnTraceDetectorPanelActive) };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo), parameters));
        }

        protected override void ProcessNextMarkerKey()
        {
            // Uses the help context field that AssignHelpMapIds set, so subclasses can change it
            // without overriding this key.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), Application.ResourceCatalog.SoftpanelResources.MarkerTo, MarkerToHelpContext));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), Application.ResourceCatalog.SoftpanelResources.MarkerFunction, MarkerFunctionHelpContext));
        }
        /// <summary>
        /// Both branches open the same IO panel. They differ only in the fifth and sixth arguments,
        /// which are Active and Hidden in NormalSweeping and null and Active otherwise.
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            if (m_measMode.Value == MeasMode.NormalSweeping)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo),
                                                                 this,
                                                                 AmplitudeCorrectionKeyState,
                                                                 null,
                                                                 KeyState.Active,
                                                                 KeyState.Hidden,
                                                                 KeyState.Active,
                                                                 KeyState.Inactive));
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo),
                                                                 this,
                                                                 AmplitudeCorrectionKeyState,
                                                                 null,
                                                                 null,
                                                                 KeyState.Active,
                                                                 KeyState.Active,
                                                                 KeyState.Inactive));
            }
        }


        /// <summary>
        /// In NormalSweeping the source panel opens only when one of the three source licenses is
        /// present. Otherwise an advisory message is posted. Other modes use the base behaviour.
        /// </summary>
        protected override void ProcessSourceKey()
        {
            if (m_measMode.Value == MeasMode.NormalSweeping)
            {
                if (EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed || EscUtils.EscLicensed)
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EscSourcePanelInfo), this, KeyState.Inactive));
                }
                else
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostAdvisoryMsg(Application.ResourceCatalog.files.Common.CommonResources.ID_NeedSweptFramesLicense);
                }
            }
            else
            {
                base.ProcessSourceKey();
            }
            
        }
        #endregion

        #region Data Acquisition Update Methods

        /// <summary>
        /// Draws new results only when the ready flag is set. It then clears the flag, so a
        /// repeated call without fresh data changes nothing but still raises TraceRefreshed. All of
        /// this runs under the measurement's SyncRoot, so subscribers to TraceRefreshed are called
        /// while that lock is held.
        /// </summary>
        protected override void DrawResults()
        {
            lock(m_theMeasurement.SyncRoot)
            {
                if (m_isDataReady.Value)
                {
                    m_isDataReady.Value = false;
                    // The verdict is shown only while the limit state is on. Otherwise the cell is
                    // blanked with a single space.
                    if (m_activatePassFail.Value)
                    {
                        if (m_passFailStatus.Value)
                        {
                            m_measBar.CellAB = "PASS";
                        }
                        else
                        {
                            m_measBar.CellAB = "FAIL";
                        }
                    }
                    else
                        m_measBar.CellAB = " ";

                    UpdateResults();
                }
        
                // MRU - 14096: Raise TraceRefreshed event after screen is updated with Max Hold trace
                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Called from the constructor. An override therefore runs before any subclass constructor
        /// body and cannot rely on fields that body sets.
        /// </summary>
        protected virtual void AssignHelpMapIds()
        {
            MarkerToHelpContext = 6541;
            MarkerFunctionHelpContext = 6542;
        }

        /// <summary>
        /// Refreshes the gate trace first, then the spectrum graph, then the table that matches the
        /// current view. A view value outside MainView and Boundaries updates no table.
        /// </summary>
        public virtual void UpdateResults()
        {
            UpdateSweepGateView();
            UpdateGraphView();
            switch ((ObwView)ViewSelection.Value)
            {
                case ObwView.MainView:
                    UpdateMetrics();
                    break;
                case ObwView.Boundaries:
                    UpdateBoundariesResults();
                    break;
            }
        }

        /// <summary>
        /// Does nothing while gate view is off. If the gate trace list is empty, the data update is
        /// skipped but the gate graph is still refreshed.
        /// </summary>
        private void UpdateSweepGateView()
        {
            if (!m_sweepGateView.Value)
            {
                return;
            }

            if (m_gateControl != null)
            {
                if (DataDictionary.SafeGet<SAListParameter<float>>("GateViewTrace").Value.Length != 0)
                {
                    m_gateControl.m_gateGraph.SweepTime = ObwMeasurement.ZeroSpanTraceHolder.SweepTime;
                    // Time per point is sweep time divided by (points - 1). For example, 10 ms
                    // over 1001 points gives 10 µs per point.
                    m_gateControl.m_gateGraph.SelectedTraceData.Update(DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value,
                                                                        ObwMeasurement.ZeroSpanTraceHolder.SweepTime/(ObwMeasurement.ZeroSpanTraceHolder.DataAmount - 1),
                                                                        DataDictionary.SafeGet<SAListParameter<float>>("GateViewTrace").Value,
                                                                        ObwMeasurement.ZeroSpanTraceHolder.DataAmount,
                                                                        ObwMeasurement.ZeroSpanTraceHolder.NumberOfValidPoints);

                    // The second gate graph trace shows "GateSyncTrace" only when the zero-span
                    // holder enables it. That trace passes DataAmount for both point counts.
                    if (ObwMeasurement.ZeroSpanTraceHolder.EnableUnseenTrace)
                    {
                        m_gateControl.m_gateGraph.Traces[1].On = true;
                        m_gateControl.m_gateGraph.Traces[1].Update(DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value,
                                                                           ObwMeasurement.ZeroSpanTraceHolder.SweepTime/(ObwMeasurement.ZeroSpanTraceHolder.DataAmount - 1),
                                                                           DataDictionary.SafeGet<SAListParameter<float>>("GateSyncTrace").Value,
                                                                           ObwMeasurement.ZeroSpanTraceHolder.DataAmount,
                                                                           ObwMeasurement.ZeroSpanTraceHolder.DataAmount);
                    }
                    else
                    {
                        m_gateControl.m_gateGraph.Traces[1].On = false;
                    }
                }
                m_gateControl.m_gateGraph.Refresh(RefreshType.Immediate);
                m_gateControl.m_gateGraph.Invalidate(false);
            }
        }

        /// <summary>
        /// Loads the first result trace into the spectrum graph and moves the OBW and x dB bars to
        /// the latest results. The step is span divided by (points - 1); for example, 10 MHz over
        /// 1001 points gives 10 kHz.
        /// </summary>
        protected virtual void UpdateGraphView()
        {
            var y = DataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");

            double startFreq = ObwMeasurement.ResultTraceHolder.StartFrequency;
            double stepFreq = ObwMeasurement.ResultTraceHolder.Span/(ObwMeasurement.ResultTraceHolder.NumberOfPoints - 1);

            GraphControl.ChpSpectrumGraph.Traces[0].Update(startFreq, stepFreq, y[0].Value, ObwMeasurement.ResultTraceHolder.NumberOfPoints, ObwMeasurement.ResultTraceHolder.ValidNumberOfPoints);

            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = CenterOfObwRange.Value;
            // In Bluetooth mode the OBW bar width uses the x dB bandwidth result. In every other
            // mode it uses the OBW result.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = (MeasModeInObw.Value.Equals(MeasMode.BluetoothBurstPower)) 
                ? XdbBandwidthResult.Value : ObwResult.Value;
           
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.X = CenterOfXdBRange.Value; 
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.ReferenceBw = XdbBandwidthResult.Value;
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.Value = MaxPower.Value;
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.XdB = XDb.Value;
            // The x dB bar is shown only while the "x dB Boundaries" parameter is on.
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.Visible = m_data.SafeGet<IBooleanParameter>("x dB Boundaries").Value;
            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.Normal);
        }

        /// <summary>
        /// Copies the formatted result strings into the metrics table. A PowerRef value other than
        /// Ndbc or Noc leaves the previous power reference text in place.
        /// </summary>
        protected virtual void UpdateMetrics()
        {
            ObwMetricResultControl.ResultMetrics.OccupiedBWText = ObwResult.FormattedValue;
            ObwMetricResultControl.ResultMetrics.TotalPowerText = TotalPowerResult.FormattedValue;
            ObwMetricResultControl.ResultMetrics.TransmitFreqErrorText = FreqErrorResult.FormattedValue;
            ObwMetricResultControl.ResultMetrics.XdBBandWidthText = XdbBandwidthResult.FormattedValue;
            ObwMetricResultControl.ResultMetrics.OBWPctPwrText = ObwPercentPwr.FormattedValue;
            ObwMetricResultControl.ResultMetrics.XdBText = XDb.FormattedValue;
            ObwMetricResultControl.ResultMetrics.MaxHoldOn = MaxHoldOn.Value;
            ObwMetricResultControl.ResultMetrics.AverageStateOn = AverageState.Value;           

            object powerRef = DataDictionary.SafeGet<IEnumParameter>("Power Ref Type").Value;
            switch ((PowerRef)powerRef)
            {
                case PowerRef.Ndbc:
                    ObwMetricResultControl.ResultMetrics.PowerRefText = Application.ResourceCatalog.SoftpanelResources.TotalPower;
                    break;
                case PowerRef.Noc:
                    ObwMetricResultControl.ResultMetrics.PowerRefText = Application.ResourceCatalog.SoftpanelResources.OBWPower;
                    break;
            }

            ObwMetricResultControl.ResultMetrics.Refresh();
        }

        /// <summary>
        /// Fills the boundaries table. The frequency columns show either offset or absolute values,
        /// chosen by the boundary frequency type. The relative power strings get " dBc" appended. A
        /// power reference type outside the two handled cases keeps its earlier text.
        /// </summary>
        private void UpdateBoundariesResults()
        {
            //Update Boundaries Tab Text
            ObwBoundariesResultControl.BoundariesResultMetrics.OccupiedBWText = ObwResult.FormattedValue;
            ObwBoundariesResultControl.BoundariesResultMetrics.TotalPowerText = TotalPowerResult.FormattedValue;
            ObwBoundariesResultControl.BoundariesResultMetrics.XdBText = XDb.FormattedValue;
            ObwBoundariesResultControl.BoundariesResultMetrics.XdBReferencePowerText = MaxPower.FormattedValue;
            object powerRef = DataDictionary.SafeGet<IEnumParameter>("Power Ref Type").Value;
            switch ((PowerRef)powerRef)
            {
                case PowerRef.Ndbc:
                    ObwBoundariesResultControl.BoundariesResultMetrics.PowerRefText = Application.ResourceCatalog.SoftpanelResources.TotalPower;
                    break;
                case PowerRef.Noc:
                    ObwBoundariesResultControl.BoundariesResultMetrics.PowerRefText = Application.ResourceCatalog.SoftpanelResources.OBWPower;
                    break;
            }

            string lowerObwFrequency, upperObwFrequency, lowerXdBFrequency, upperXdBFrequency, frequencyType;

            // Offset mode adds the delta symbol after the "At" label. Absolute mode shows "At"
            // alone.
            if ((BoundaryFrequencyType)m_boundaryFrequencyType.Value == BoundaryFrequencyType.FrequencyOffset)
            {
                ObwBoundariesResultControl.BoundariesResultMetrics.XdBAtFrequencyText = XdBReferencePowerOffsetFrequency.FormattedValue;
                ObwBoundariesResultControl.BoundariesResultMetrics.FrequencyAtText = Application.ResourceCatalog.SoftpanelResources.At + " " + Application.ResourceCatalog.SoftpanelResources.DeltaSymbol;
                lowerObwFrequency = LowerObwOffsetFrequency.FormattedValue;
                upperObwFrequency = UpperObwOffsetFrequency.FormattedValue;
                lowerXdBFrequency = LowerXdBOffsetFrequency.FormattedValue;
                upperXdBFrequency = UpperXdBOffsetFrequency.FormattedValue;
                frequencyType = Application.ResourceCatalog.SoftpanelResources.OffsetFreq;
            }
            else
            {
                ObwBoundariesResultControl.BoundariesResultMetrics.XdBAtFrequencyText = XdBReferencePowerAbsFrequency.FormattedValue;
                ObwBoundariesResultControl.BoundariesResultMetrics.FrequencyAtText = Application.ResourceCatalog.SoftpanelResources.At;
                lowerObwFrequency = LowerObwAbsFrequency.FormattedValue;
                upperObwFrequency = UpperObwAbsFrequency.FormattedValue;
                lowerXdBFrequency = LowerXdBAbsFrequency.FormattedValue;
                upperXdBFrequency = UpperXdBAbsFrequency.FormattedValue;
                frequencyType = Application.ResourceCatalog.SoftpanelResources.Frequency;
            }

            ObwBoundariesResultControl.BoundariesResultMetrics.AddResults(lowerObwFrequency,
                                                                          LowerObwAbsPower.FormattedValue,
                                                                          LowerObwRelPower.FormattedValue + " dBc",
                                                                          lowerXdBFrequency,
                                                                          LowerXdBAbsPower.FormattedValue,
                                                                          upperObwFrequency,
                                                                          UpperObwAbsPower.FormattedValue,
                                                                          UpperObwRelPower.FormattedValue + " dBc",
                                                                          upperXdBFrequency,
                                                                          UpperXdBAbsPower.FormattedValue, frequencyType);

            ObwBoundariesResultControl.BoundariesResultMetrics.Invalidate(true);
        }

        /// <summary>
        /// All three dirty marker updates run together on the control's thread. The graph is always
        /// updated. Each table is updated only if it exists.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
                                                 {
                                                     ControlGraphDirtyMarker();
                                                     ContrlMetricsDirtyMarker();
                                                     ContrlBoundariesResultDirtyMarker();
                                                 });
        }

        protected virtual void ControlGraphDirtyMarker()
        {
            GraphControl.ChpSpectrumGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
            GraphControl.ChpSpectrumGraph.Invalidate(false);
        }

        protected virtual void ContrlMetricsDirtyMarker()
        {
            if (ObwMetricResultControl != null)
            {
                ObwMetricResultControl.ResultMetrics.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                ObwMetricResultControl.ResultMetrics.Invalidate(false);
            }
        }

        protected virtual void ContrlBoundariesResultDirtyMarker()
        {
            if (ObwBoundariesResultControl != null)
            {
                ObwBoundariesResultControl.BoundariesResultMetrics.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                ObwBoundariesResultControl.BoundariesResultMetrics.Invalidate(false);
            }
        }
        #endregion
        #region Data Update Methods

        /// <summary>
        /// These parameter properties are filled by InitializeDataObject and read by the graph
        /// update handlers.
        /// </summary>
        public IFrequencyParameter CenterFrequency { get; set; }
        public IFrequencyParameter Span { get; set; }
        public IFrequencyParameter Rbw { get; set; }
        public IBooleanParameter ResBwAuto { get; set; }
        public IFrequencyParameter VideoBw { get; set; }
        public IBooleanParameter VideoBwAutoMan { get; set; }
        public IAmplitudeParameter YRefValue { get; set; }
        public IRelativeAmplitudeParameter YScalePerDiv { get; set; }
        public IEnumParameter YRefPosition { get; set; }
        public IRelativeAmplitudeParameter RefLevelOffset { get; set; }
        public IDoubleParameter SweepTime { get; set; }
        public IBooleanParameter SweepTimeAutoMan { get; set; }
        public IEnumParameter SweepTypeUi { get; set; }



        /// <summary>
        /// Picks the same center frequency source as InitializeDataObject subscribed to, then sets
        /// start and stop on the graph. Nothing happens when the dictionary has no MeasMode.
        /// </summary>
        protected void CalculateSpectrumXRange()
        {
            var measMode = m_data.SafeGet("MeasMode") as IEnumParameter;

            if (measMode != null)
            {
                IFrequencyParameter centerFrequency;

                if (measMode.Value.Equals(MeasMode.NormalSweeping))
                {
                    centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
                }
                else
                {
                    centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
                }

                SetGraphAnnotation(centerFrequency);

            }
        }

        /// <summary>
        /// The Y range always spans ten divisions. The reference value sits referenceDivision
        /// divisions below the top; a position outside Center and Bottom leaves it at 0. For example,
        /// ref −10 dBm, 10 dB/div, Center: high 40, low −60.
        /// </summary>
        protected virtual void CalculateSpectrumYRange()
        {
            int referenceDivision = 0;
            // Any position other than Center or Bottom, such as Top, keeps the reference on the
            // top line. For example, ref 0 dBm, 10 dB/div and Bottom give high 100 and low 0.
            switch ((Agilent.SA.Types.YRefPosition) YRefPosition.Value)
            {
                case Agilent.SA.Types.YRefPosition.Center:
                    referenceDivision = 5;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    referenceDivision = 10;
                    break;
            }

            double high = YRefValue.Value + YScalePerDiv.Value * referenceDivision;
            double low = high - YScalePerDiv.Value * 10;
            GraphControl.ChpSpectrumGraph.SetUpYRange(low, high);
        }

        /// <summary>
        /// This method updates the graph annotation for frequency values (start, stop, center).
        /// </summary>
        protected virtual void SetGraphAnnotation(IFrequencyParameter centerFrequency)
        {
            // Start and stop are center minus and plus half the span. For example, center 2 GHz
            // and span 20 MHz give 1.99 GHz to 2.01 GHz. A null center leaves the axis unchanged.
            if (centerFrequency != null)
            {
                var startStopFrequenyArray = new double[2];
                startStopFrequenyArray[0] = centerFrequency.Value - Span.Value/2.0;
                startStopFrequenyArray[1] = centerFrequency.Value + Span.Value/2.0;
                GraphControl.ChpSpectrumGraph.SetStartStopFreq(startStopFrequenyArray);
            }
        }

        /// <summary>
        /// Sweep time changes reach the graph only through this handler, on the control's thread.
        /// </summary>
        protected void OnSweepTimeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateSweepTime(SweepTime.Value);
            });
        }

        private void UpdateSweepTime(double swpTime)
        {
            // In FFT mode the graph's sweep time is not updated. There the annotation shows the
            // FFT label instead (see OnSweepTypeValueChanged).
            if ((AcquisitionTech)SweepTypeUi.Value != AcquisitionTech.Fft)
            {
                GraphControl.ChpSpectrumGraph.SweepTime = swpTime;
            }
        }

        /// <summary>
        /// The cached flag is updated at once on the calling thread. The layout rebuild is queued
        /// on the control's thread, and it picks the gate or no-gate layout for the current view.
        /// </summary>
        protected void OnSweepGateViewChanged(object sender, EventArgs e)
        {
            _showGateLayout = m_sweepGateView.Value;
            ControlsHelper.SafeBeginInvoke(this, UpdateLayout);
        }

        /// <summary>
        /// Copies the reference level offset to the graph, shows it only when it is non-zero, and
        /// redraws immediately. Nothing happens when the dictionary has no offset parameter.
        /// </summary>
        protected void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker uiUpdater = new MethodInvoker(
                                                          () =>
                                                              {
                                                                  if (RefLevelOffset != null)
                                                                  {
                                                                      double refOffset = RefLevelOffset.Value;
                                                                      GraphControl.ChpSpectrumGraph.RefOffset.Value = refOffset;
                                                                      if (refOffset != 0)
                                                                      {
                                                                          GraphControl.ChpSpectrumGraph.RefOffset.Visible = true;
                                                                      }
                                                                      else
                                                                      {
                                                                          GraphControl.ChpSpectrumGraph.RefOffset.Visible = false;
                                                                      }
                                                                      GraphControl.ChpSpectrumGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Immediate);
                                                                  }
                                                              });
            ControlsHelper.SafeBeginInvoke(this, uiUpdater);
        }

        /// <summary>
        /// Recomputes the frequency axis and re-centres both bars. The bar positions come from the
        /// last center-of-range results, which are not recomputed here.
        /// </summary>
        protected virtual void OnCenterFrequencyValueChanged(object sender, EventArgs e)
        {
            MethodInvoker uiUpdater = new MethodInvoker(
                                                          () =>
                                                              {
                                                                CalculateSpectrumXRange();
                                                                GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = CenterOfObwRange.Value;
                                                                GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.X = CenterOfXdBRange.Value;
                                                              });
            ControlsHelper.SafeBeginInvoke(this, uiUpdater);
        }

        /// <summary>
        /// Rereads the offset from the dictionary on the control's thread. If it is missing, the
        /// annotation and display are left unchanged.
        /// </summary>
        protected void OnFrequencyOffsetValueChanged(object sender, EventArgs e)
        {
            MethodInvoker uiUpdater = new MethodInvoker(
                                                          () =>
                                                          {
                                                              var frequencyParameter = m_data.SafeGet("Frequency Offset") as IFrequencyParameter;

                                                              if (frequencyParameter == null)
                                                                  return;

                                                              SetFrequencyOffsetAnnotation(frequencyParameter);

                                                              GraphControl.ChpSpectrumGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Immediate);

                                                          });
            ControlsHelper.SafeBeginInvoke(this, uiUpdater);
        }

        /// <summary>
        /// Writes the offset, reconfigures the graph, then decides visibility from the value read
        /// back from the annotation. A zero offset hides the annotation.
        /// </summary>
        private void SetFrequencyOffsetAnnotation(IFrequencyParameter frequencyOffset)
        {
            GraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Value = frequencyOffset.Value;

            GraphControl.ChpSpectrumGraph.UpdateConfig();

            if (GraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Value == 0.0)
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = false;
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = true;
            }
        }

        protected void OnSpanValueChanged(object sender, EventArgs e)
        {
            // A span change only recomputes start and stop around the current center.
            ControlsHelper.SafeBeginInvoke(this, CalculateSpectrumXRange);
        }

        /// <summary>
        /// Must update from Corrected RBW since XDB/OBW RBW is different.
        /// </summary>
        protected void OnResBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateResBW);
        }

        /// <summary>
        /// Copies the RBW value to the graph. The annotation label is handled separately by
        /// UpdateResBWAutoMan.
        /// </summary>
        private void UpdateResBW()
        {
            GraphControl.ChpSpectrumGraph.Rbw = Rbw.Value;
        }

        protected void OnResBWAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateResBWAutoMan);
        }

        /// <summary>
        /// The RBW label is prefixed with "#" when the auto flag is off and shown plain when it is
        /// on. The graph then refreshes immediately.
        /// </summary>
        protected void UpdateResBWAutoMan()
        {
            if (ResBwAuto.Value)
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.Rbw.Name = Application.ResourceCatalog.SoftpanelResources.ResBw;
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.Rbw.Name = "#" + Application.ResourceCatalog.SoftpanelResources.ResBw;
            }
            
            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.Immediate);
        }

        /// <summary>
        /// Must update from Corrected VBW since XDB/OBW VBW is different.
        /// </summary>
        protected void OnVideoBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateVideoBW);
        }

        private void UpdateVideoBW()
        {
            // Copies the VBW value to the graph. The label is set separately.
            GraphControl.ChpSpectrumGraph.Vbw = VideoBw.Value;
        }

        protected void OnVideoBWAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateVideoBWAutoMan);
        }

        /// <summary>
        /// Same "#" prefix rule as the RBW label, using the fixed text "VBW".
        /// </summary>
        protected void UpdateVideoBWAutoMan()
        {
            if (VideoBwAutoMan.Value)
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "VBW";
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "#VBW";
            }
            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.Immediate);
        }

        protected void OnYRefValueValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateYRefValue);
        }

        /// <summary>
        /// Refreshes the Y reference text and recomputes the Y range from the current reference,
        /// scale and position.
        /// </summary>
        protected void UpdateYRefValue()
        {
            GraphControl.ChpSpectrumGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange();
        }

        protected void OnYScalePerDivValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateYScalePerDiv);
        }

        /// <summary>
        /// A scale change also rewrites the reference text, because the range recomputation uses
        /// the same reference value.
        /// </summary>
        protected void UpdateYScalePerDiv()
        {
            GraphControl.ChpSpectrumGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange();
        }

        protected void OnYRefPositionValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateYRefPosition);
        }

        private void UpdateYRefPosition()
        {
            CalculateSpectrumYRange();
        }

        protected void OnSweepTimeAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateSweepTimeAutoMan);
        }

        /// <summary>
        /// Chooses among four sweep labels: FFT or swept, each with "#" when the sweep time auto
        /// flag is off. The sweep type is read fresh from the dictionary.
        /// </summary>
        protected void UpdateSweepTimeAutoMan()
        {
            IEnumParameter sweepTypeUi = DataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            if ((AcquisitionTech)sweepTypeUi.Value == AcquisitionTech.Fft)
            {
                if (SweepTimeAutoMan.Value)
                {
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "Sweep FFT";
                }
                else
                {
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "#Sweep FFT";
                }
            }
            else
            {
                if (SweepTimeAutoMan.Value)
                {
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "Sweep";
                }
                else
                {
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "#Sweep";
                }
            }
            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.Immediate);
        }

        /// <summary>
        /// In FFT mode the annotation uses an external-format string and its numeric value is not
        /// written. Otherwise it shows the sweep time value, with "#" in the name when sweep time
        /// is manual.
        /// </summary>
        protected void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                if ((AcquisitionTech)SweepTypeUi.Value == AcquisitionTech.Fft)
                {
                    UpdateSweepTimeAnnotation(true, "Sweep FFT", double.NaN, "");
                }
                else if (!SweepTimeAutoMan.Value)
                {
                    UpdateSweepTimeAnnotation(false, "#Sweep", SweepTime.Value, "");
                }
                else
                {
                    UpdateSweepTimeAnnotation(false, "Sweep", SweepTime.Value, "");
                }

                GraphControl.ChpSpectrumGraph.Refresh(RefreshType.Immediate);
            });
        }

        /// <summary>
        /// Only one of sweepTime or sweepTimeString is applied, chosen by useExtFormat. The other
        /// argument is ignored.
        /// </summary>
        protected void UpdateSweepTimeAnnotation(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = name;
            if (useExtFormat == true)
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
            }
        }
        #endregion

        public bool MultiCarrierEnabled 
        {
            get { return _MultiCarrierEnabled; }
            set { _MultiCarrierEnabled = value; }
        }

        /// <summary>
        /// The getter casts the stored measurement to ObwMeasurement and throws if it is another
        /// ChpMeasurementBase. UpdateSweepGateView and UpdateGraphView read the trace holders
        /// through it.
        /// </summary>
        public ObwMeasurement ObwMeasurement
        {
            get { return (ObwMeasurement)m_theMeasurement; }
            set { m_theMeasurement = value; }
        }

        public IFrequencyParameter ObwResult
        {
            get { return m_obwResult; }
            set { m_obwResult = value; }
        }

        public IAmplitudeParameter TotalPowerResult
        {
            get { return m_totalPowerResult; }
            set { m_totalPowerResult = value; }
        }

        public IFrequencyParameter FreqErrorResult
        {
            get { return m_freqErrorResult; }
            set { m_freqErrorResult = value; }
        }

        public IFrequencyParameter XdbBandwidthResult
        {
            get { return m_xDBBandwidthResult; }
            set { m_xDBBandwidthResult = value; }
        }
       
        public IDoubleParameter CenterOfObwRange
        {
            get { return m_centerOfOBWRange; }
            set { m_centerOfOBWRange = value; }
        }

        public IDoubleParameter CenterOfXdBRange
        {
            get { return m_centerofXdBRange; }
            set { m_centerofXdBRange = value; }
        }

        public IAmplitudeParameter MaxPower
        {
            get { return m_maxPower; }
            set { m_maxPower = value; }
        }

        public IDoubleParameter ObwPercentPwr
        {
            get { return m_obwPercentPwr; }
            set { m_obwPercentPwr = value; }
        }

        public IDoubleParameter XDb
        {
            get { return m_xDB; }
            set { m_xDB = value; }
        }

        public IBooleanParameter MaxHoldOn
        {
            get { return m_maxHoldOn; }
            set { m_maxHoldOn = value; }
        }

        public IBooleanParameter AverageState
        {
            get { return m_averageState; }
            set { m_averageState = value; }
        }

        public IFrequencyParameter XdBReferencePowerOffsetFrequency { get; set; }
        public IFrequencyParameter XdBReferencePowerAbsFrequency { get; set; }
        /// <summary>
        /// Shares the m_measMode field. The setter casts to IEnumParameter&lt;MeasMode&gt; and
        /// throws InvalidCastException for any other IEnumParameter.
        /// </summary>
        public IEnumParameter MeasModeInObw
        {
            get { return m_measMode; }
            set { m_measMode = (IEnumParameter<MeasMode>)value; }
        }
        public IFrequencyParameter LowerObwOffsetFrequency { get; set; }
        public IFrequencyParameter LowerObwAbsFrequency { get; set; }
        public IAmplitudeParameter LowerObwAbsPower { get; set; }
        public IDoubleParameter LowerObwRelPower { get; set; }
        public IFrequencyParameter UpperObwOffsetFrequency { get; set; }
        public IFrequencyParameter UpperObwAbsFrequency { get; set; }
        public IAmplitudeParameter UpperObwAbsPower { get; set; }
        public IDoubleParameter UpperObwRelPower { get; set; }

        public IFrequencyParameter LowerXdBOffsetFrequency { get; set; }
        public IFrequencyParameter LowerXdBAbsFrequency { get; set; }
        public IAmplitudeParameter LowerXdBAbsPower { get; set; }
        public IFrequencyParameter UpperXdBOffsetFrequency { get; set; }
        public IFrequencyParameter UpperXdBAbsFrequency { get; set; }
        public IAmplitudeParameter UpperXdBAbsPower { get; set; }

        public IBooleanParameter DirtyMarkerFlag
        {
            get { return m_dirtyMarkerFlag; }
            set { m_dirtyMarkerFlag = value; }
        }

        public IEnumParameter ViewSelection
        {
            get => m_viewSelection;
            set => m_viewSelection = value;
        }

        /// <summary>
        /// Dispose sets it to null through this setter.
        /// </summary>
        protected ObwBoundariesResultControl ObwBoundariesResultControl
        {
            get { return _obwBoundariesResultControl; }
            set { _obwBoundariesResultControl = value; }
        }

        /// <summary>
        /// Set by SetActiveView and read by SetSize.
        /// </summary>
        protected ResultControl CurrentResultControl
        {
            get { return _currentResultControl; }
            set { _currentResultControl = value; }
        }

        /// <summary>
        /// Created in AddDisplays and used throughout for the spectrum graph. Dispose sets it to
        /// null, after which OnVisibleChanged and SetSize skip it.
        /// </summary>
        public ChpGraphControl GraphControl { get; set; }

        private delegate void DisplayDataUpdateDelegate();
    }
}
