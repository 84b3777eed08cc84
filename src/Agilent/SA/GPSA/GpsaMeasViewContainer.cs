/*
 * Hosts a swept-spectrum measurement's meas bar and result controls, and switches among named
 * split-screen layouts whenever the "ViewType" enum parameter changes. The protected constructor
 * fixes the call order: the meas bar is chosen before InitializeComponent adds it, state
 * parameters are looked up before the result controls are built, and the controls exist before the
 * table-editor handlers and BindData use them. ChangeView picks a layout and sizes it through
 * SetSize, then SynchronizeEvents moves event connections to that layout's controls; DrawResults
 * then redraws only those controls. Zone span and trace zoom views attach extra window and
 * parameter handlers on entry and detach them on exit. Front-panel key overrides open soft panels
 * built from the shared data dictionary and parameter groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.EscOsCalibration.Deps;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.Application.ResourceCatalog.files.EscOsCalPanels;
using Agilent.SA.Application.ResourceCatalog.files.Upgradeable;
using Agilent.SA.Application.SourceControlWindows;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.GPSA;
using Agilent.SA.GPSA.Deps;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Physics;
using Agilent.SA.Shared;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using ApplicationProductinfoResources = Agilent.SA.Application.ResourceCatalog.files.ProductInfoResources;

namespace Agilent.SA.GPSA {
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    /// <summary>
    /// The empty designer category keeps Visual Studio from opening this class in the forms
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    public class GpsaMeasViewContainer : MeasurementViewContainer {
        /// <summary>
        /// Returns either the meas bar passed to the protected constructor or the one it created,
        /// so after construction this is never null.
        /// </summary>
        public GpsaMeasBar GpsaMeasurementBar {
            get { return m_gpsaMeasBar; }
        }

        /// <summary>
        /// Passes a null meas bar, so the protected constructor creates a GpsaMeasBar, and leaves
        /// the x scale type enabled.
        /// </summary>
        public GpsaMeasViewContainer(IMeasurement theMeas, IApplicationView parentView)
            :
                this(theMeas, parentView, (GpsaMeasBar)null) {
        }

        /// <summary>
        /// The scaleTypeEnabled flag is stored and later passed to every SaFreqPanelInfo this
        /// container opens.
        /// </summary>
        public GpsaMeasViewContainer(IMeasurement theMeas, IApplicationView parentView, bool scaleTypeEnabled)
            :
                this(theMeas, parentView, (GpsaMeasBar)null, scaleTypeEnabled) {
        }

        /// <summary>
        /// A null measBar here behaves the same as the two-argument constructor.
        /// </summary>
        public GpsaMeasViewContainer(IMeasurement theMeas, IApplicationView parentView, GpsaMeasBar measBar)
            :
                this(theMeas, parentView, measBar, true) {
        }

        /// <summary>
        /// Result controls whose events are currently connected; SynchronizeEvents disconnects
        /// these and replaces the list on each layout change.
        /// </summary>
        protected List<Control> m_controls = new List<Control>();
        /// <summary>
        /// Filled at the end of construction with the eleven layout names that ChangeView can
        /// activate.
        /// </summary>
        protected List<string> m_layoutNames = new List<string>();

        /// <summary>
        /// Forwarded to SaFreqPanelInfo by both DefaultPanel and ProcessFrequencyKey.
        /// </summary>
        private bool _xScaleTypeEnabled = true;

        /// <summary>
        /// All other constructors end here, and each step depends on the one before it, so reorder
        /// with care.
        /// </summary>
        protected GpsaMeasViewContainer(IMeasurement theMeas, IApplicationView parentView,
            GpsaMeasBar measBar, bool xScaleTypeEnabled)
            : base(theMeas, parentView) {
            // A derived class may provide its own meas bar; otherwise one is created here.
            // UI that references the meas bar (to set its measurement context and to query
            // controls that reference the meas bar) as well as UI that references
            // UpdateAssociations (to update its active function pointer) will then reference
            // the correct meas bar.
            m_gpsaMeasBar = measBar;
            // With no caller-supplied bar, a new one is built for this measurement.
            if (measBar == null)
                m_gpsaMeasBar = new GpsaMeasBar(theMeas);
            // InitializeComponent adds m_gpsaMeasBar to Controls, so the field must already be
            // assigned.
            InitializeComponent();

            // render the base class's measurement bar unneeded
            // and bind this derived class's MeasBar
            MeasurementBar = m_gpsaMeasBar;

            // Since this class is generic, need to update the associations to the appropriate model
            UpdateAssociations();
            Interval = 25;
            _xScaleTypeEnabled = xScaleTypeEnabled;
            // The cast throws InvalidCastException unless the measurement is a GPSAMeasurement;
            // every later step relies on m_gpsaMeas.
            m_gpsaMeas = (GPSAMeasurement)theMeas;
            m_state = m_gpsaMeas.DataDictionary;
            m_theParamGroup = m_gpsaMeas.ParamGroups;
            // Must run before AddResultControls, which binds the table editors to these parameters
            // and ends with ChangeView reading m_viewType and m_zeroSpan.
            InitializeVariables();
            AddResultControls();
            // The handlers called here use the table editor controls, so AddResultControls must
            // have run first.
            InitializeEventConnections();

            // BindData takes the swept control's Display, which exists only after
            // AddResultControls.
            m_gpsaMeasBar.BindData(m_gpsaMeas, m_sweptMeasResultControl.Display);
            m_gpsaMeasBar.InitializeValueChangedEvents(EventConnectionManager);

            // Same key InitializeVariables already read, so m_viewType refers to the same
            // "ViewType" parameter.
            m_viewType = m_state.SafeGet<IEnumParameter>("ViewType");
            m_yUnitTermProvider = new GpsaTerminationProvider(m_state);
            TerminationProvider = m_yUnitTermProvider;
            // The `as` cast yields null when "FreqGroup" is missing or of another type, and that
            // null goes into the panel info unchanged.
            DefaultPanel = new SoftPanelActivationInfo(typeof(SaFreqPanelInfo),
                m_theParamGroup["FreqGroup"] as FrequencyGroup, true, this, _xScaleTypeEnabled);

            // These names are identical to the layoutName arguments ChangeView passes to
            // CreateViewLayout.
            m_layoutNames.Add("SweptMeasViewLayout");
            m_layoutNames.Add("SpectrogramViewLayout");
            m_layoutNames.Add("AmpcorTableEditorViewLayout");
            m_layoutNames.Add("MPAAmpcorTableEditorViewLayout");
            m_layoutNames.Add("LimitTableEditorViewLayout");
            m_layoutNames.Add("EscOSCalcViewLayout");
            m_layoutNames.Add("EscSelectSourceViewLayout");
            m_layoutNames.Add("MarkerTableViewLayout");
            m_layoutNames.Add("PeakTableViewLayout");
            m_layoutNames.Add("ZoneSpanResultViewLayout");
            m_layoutNames.Add("TraceZoomResultViewLayout");
        }

        /// <summary>
        /// Builds every result control once, giving each the same Name and ResultName so layouts
        /// can find it. The three table editors are also stored in m_state, and the select-source
        /// control in _dataDictionary, under fixed keys where other code can fetch them. The swept
        /// control must come first, because the spectrogram and marker table are built from its
        /// SynchSADisplayRef and Display. Ends with ChangeView to build the layout for the current
        /// view type.
        /// </summary>
        protected virtual void AddResultControls() {
            UseSplitterLayout();

            m_sweptMeasResultControl = new SweptMeasResultControl(m_gpsaMeas);
            m_sweptMeasResultControl.Name = "SweptMeasResultControl";
            m_sweptMeasResultControl.ResultName = "SweptMeasResultControl";
            m_spectrogramResultControl = new SpectrogramResultControl(m_gpsaMeas, m_sweptMeasResultControl.SynchSADisplayRef);
            m_spectrogramResultControl.ResultName = "SpectrogramResultControl";
            m_spectrogramResultControl.Name = "SpectrogramResultControl";
            m_peakTableResultControl = new PeakTableResult(m_gpsaMeas);
            m_peakTableResultControl.Name = "PeakTableControl";
            m_peakTableResultControl.ResultName = "PeakTableControl";
            m_markerTableResultControl = new MarkerTableControl(m_gpsaMeas, m_sweptMeasResultControl.Display);
            //Marker table init needs enums set up
            m_markerTableResultControl.InitTable();
            m_markerTableResultControl.Name = "MarkerTableControl";
            m_markerTableResultControl.ResultName = "MarkerTableControl";
            m_limitsTableEditorControl = new TableEditorControl(m_gpsaMeas);
            // Ties this editor to the "LimitsTableEditorState" parameter read in
            // InitializeVariables.
            m_limitsTableEditorControl.BindStateSource(m_limtsTableEditorState);
            m_state["LimitTableEditorControl"] = m_limitsTableEditorControl;
            m_limitsTableEditorControl.Name = "LimitTableEditorControl";
            m_limitsTableEditorControl.ResultName = "LimitTableEditorControl";
            m_ampcorTableEditorControl = new TableEditorControl(m_gpsaMeas);
            m_ampcorTableEditorControl.BindStateSource(m_ampcorTableEditorState);
            m_state["AmpcorTableEditorControl"] = m_ampcorTableEditorControl;
            m_ampcorTableEditorControl.Name = "AmpcorTableEditorControl";
            m_ampcorTableEditorControl.ResultName = "AmpcorTableEditorControl";
            m_mPAdapterAmpcorTableEditorControl = new TableEditorControl(m_gpsaMeas);
            m_state["MPAAmpcorTableEditorControl"] = m_mPAdapterAmpcorTableEditorControl;
            m_mPAdapterAmpcorTableEditorControl.Name = "MPAAmpcorTableEditorControl";
            m_mPAdapterAmpcorTableEditorControl.ResultName = "MPAAmpcorTableEditorControl";
            // The ESC controls are built from DataDictionary rather than from the measurement
            // object.
            m_escOSCalcControl = new EscOSCalcControl(DataDictionary);
            m_escOSCalcControl.SetupResult();
            m_escOSCalcControl.Name = "EscOSCalcControl";
            m_escOSCalcControl.ResultName = "EscOSCalcControl";
            m_escSelectSourceControl = new EscSelectSourcesControl(DataDictionary);
            _dataDictionary["SelectSourceControl"] = m_escSelectSourceControl;
            m_escSelectSourceControl.Name = "EscSelectSourceControl";
            m_escSelectSourceControl.ResultName = "EscSelectSourceControl";
            // Zone span and trace zoom reuse SweptMeasResultControl, told apart only by the
            // GpsaViewType passed in.
            m_zoneSpanResultControl = new SweptMeasResultControl(m_gpsaMeas, GpsaViewType.ZoneSpan);
            m_zoneSpanResultControl.Name = "ZoneSpanResultControl";
            m_zoneSpanResultControl.ResultName = "ZoneSpanResultControl";
            m_traceZoomResultControl = new SweptMeasResultControl(m_gpsaMeas, GpsaViewType.TraceZoom);
            m_traceZoomResultControl.Name = "TraceZoomResultControl";
            m_traceZoomResultControl.ResultName = "TraceZoomResultControl";
            // Builds the initial layout now that every control that ChangeView may place exists.
            ChangeView();
        }

        /// <summary>
        /// Looks up each parameter by key, once, and keeps it in a field; later code uses these
        /// references instead of repeating the lookup.
        /// </summary>
        private void InitializeVariables() {
            m_limtsTableEditorState = m_state.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            m_ampcorTableEditorState = m_state.SafeGet<IBooleanParameter>("AmpcorTableEditorState");
            m_mPAdapterAmpcorTableEditorState = m_state.SafeGet<IBooleanParameter>("MPAdapterAmpcorTableEditorState");
            m_zoneSpanZoomWindowOn = m_state.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");
            m_RecallState = m_state.SafeGet<IBooleanParameter>("Recall");
            m_ConfigureEventConnection = m_state.SafeGet<IBooleanParameter>("ZoneSpanDisplayUpdate");
            m_zoneSpanDisconnectEvents = m_state.SafeGet<IBooleanParameter>("ZoneSpanDisconnectEvents");
            m_viewType = m_state.SafeGet<IEnumParameter>("ViewType");
            m_zoneSpanForceUpdate = m_state.SafeGet<IBooleanParameter>("ZoneSpanForceUpdate");
            m_traceZoomWindowActive = m_state.SafeGet<IBooleanParameter>("TraceZoomWindowActive");
            m_traceZoomViewOn = m_state.SafeGet<IBooleanParameter>("TraceZoom");
            m_sourceOrder = m_state.SafeGet<IIntParameter>("SourceOrder");
            m_sourceOrderSlct = m_state.SafeGet<IIntParameter>("SourceOrderSelected");
            m_zeroSpan = m_state.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
        }

        /// <summary>
        /// Each handler is registered and then called once directly, with null event args, so each
        /// editor is loaded with the currently selected table before any change occurs; the
        /// handlers ignore sender and args.
        /// </summary>
        private void InitializeEventConnections() {
            EventConnectionManager.Add(m_limtsTableEditorState, LimitsTableEditorStateChanged);
            LimitsTableEditorStateChanged(this, null);
            EventConnectionManager.Add(m_ampcorTableEditorState, AmpcorTableEditorStateChanged);
            AmpcorTableEditorStateChanged(this, null);
            EventConnectionManager.Add(m_mPAdapterAmpcorTableEditorState, MPAdapterAmpcorTableEditorStateChanged);
            MPAdapterAmpcorTableEditorStateChanged(this, null);
        }

        /// <summary>
        /// When the application view becomes active, any full-screen editor or setup view falls
        /// back to Default, while graph views such as Spectrogram or PeakTable are kept. Writing
        /// m_viewType raises AfterValueChanged, which, if ConnectEvents has run, queues ChangeView
        /// through ViewDisplayTypeChanged.
        /// </summary>
        protected override void ProcessApplicationViewActive() {
            base.ProcessApplicationViewActive();
            GpsaViewType oldViewType = (GpsaViewType)m_viewType.Value;
            //Adding MPAdapterView as a fullscreen type view
            // need to change to default/swept view
            if (oldViewType == GpsaViewType.LimitTableEdit ||
                oldViewType == GpsaViewType.AmpcorTableEdit ||
                oldViewType == GpsaViewType.MPAdapterAmpcorTableEdit||
                oldViewType == GpsaViewType.EscSelectSource ||
                oldViewType == GpsaViewType.EscOSCalc ||
                oldViewType == GpsaViewType.ExtMixSetup) {
                m_viewType.Value = GpsaViewType.Default;
            }
        }

        /// <summary>
        /// The external-mixer limit min and max changes and the "Input Port" value change all go to
        /// a single handler, OnExtMixFreqLimits_MinMaxValueChanged. DisconnectEvents must mirror
        /// every subscription made here.
        /// </summary>
        protected override void ConnectEvents() {
            base.ConnectEvents();
            PanelBase.PanelInfoCreated += OnPanelInfoCreated;
            PanelBase.ContextAdded += OnPanelContextAdded;
            this.m_viewType.AfterValueChanged += ViewDisplayTypeChanged;
            IFrequencyParameter freqLimits = m_state.SafeGet<IFrequencyParameter>("ExtMixFreqLimits");
            // One delegate is reused for all three subscriptions; DisconnectEvents builds an equal
            // delegate from the same method and target, which is enough for -= to remove them.
            EventHandler extMixFreqLimitChanged = OnExtMixFreqLimits_MinMaxValueChanged;
            freqLimits.MinValueChanged += extMixFreqLimitChanged;
            freqLimits.MaxValueChanged += extMixFreqLimitChanged;

            IEnumParameter inputPortParam = m_state.SafeGet<IEnumParameter>("Input Port");
            inputPortParam.AfterValueChanged += extMixFreqLimitChanged;

            _extMixViewState.AfterValueChanged += OnExtMixViewState_AfterValueChanged;
            // ChangeView is queued instead of called directly, so the layout is rebuilt for
            // whatever view type is current once the connect pass has finished.
            ControlsHelper.SafeBeginInvoke(this, ChangeView);
        }

        /// <summary>
        /// Removes exactly what ConnectEvents added, in the same order, using delegates that
        /// compare equal to the ones added.
        /// </summary>
        protected override void DisconnectEvents() {
            base.DisconnectEvents();
            PanelBase.PanelInfoCreated -= OnPanelInfoCreated;
            PanelBase.ContextAdded -= OnPanelContextAdded;
            this.m_viewType.AfterValueChanged -= ViewDisplayTypeChanged;
            IFrequencyParameter freqLimits = m_state.SafeGet<IFrequencyParameter>("ExtMixFreqLimits");
            EventHandler extMixFreqLimitChanged = OnExtMixFreqLimits_MinMaxValueChanged;
            freqLimits.MinValueChanged -= extMixFreqLimitChanged;
            freqLimits.MaxValueChanged -= extMixFreqLimitChanged;

            IEnumParameter inputPortParam = m_state.SafeGet<IEnumParameter>("Input Port");
            inputPortParam.AfterValueChanged -= extMixFreqLimitChanged;

            _extMixViewState.AfterValueChanged -= OnExtMixViewState_AfterValueChanged;
        }

        // handle the DoModePresetEvent
        public override void DoModePreset() {
            //Make the default panel independent from when selected for each apply of measurement
            PanelBase.SetContext(DefaultPanel);
            // The default panel context is set before the base preset runs.
            base.DoModePreset();
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            // Only the swept and spectrogram controls release resources on hide; nothing in this
            // method reacquires them when the container is shown again.
            if (!Visible) {
                // release graph resources while hidden
                m_sweptMeasResultControl.ReleaseResources();
                m_spectrogramResultControl.ReleaseResources();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer, and only if it was created.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps the engine's CLimit(true) result to the meas bar cell: 0 clears it, 1 shows PASS,
        /// and any other value shows FAIL. The text is rewritten only when the result differs from
        /// the cached one, which starts at 0, so a first result of 0 leaves the cell untouched.
        /// Example: results 1, 1, 2 set PASS once and then FAIL. The bar is repainted on every call
        /// regardless.
        /// </summary>
        protected void DrawMeasBarLimitCell() {
            int pf = m_gpsaMeas.Engine.LimitHandler.CLimit(true);
            if (pf != m_oldLimitResult) {
                m_oldLimitResult = pf;
                if (pf == 0) {
                    m_gpsaMeasBar.CellAB = "";
                } else if (pf == 1) {
                    m_gpsaMeasBar.CellAB = "PASS";
                } else {
                    m_gpsaMeasBar.CellAB = "FAIL";
                }
            }
            m_gpsaMeasBar.RefreshPaint();
        }

        /// <summary>
        /// Runs under DataObject.SyncRoot, the same lock ChangeView takes, so a layout switch and a
        /// redraw never overlap. The limit cell is drawn first, then only the controls visible in
        /// the current view.
        /// </summary>
        protected override void DrawResults() {
            lock (DataObject.SyncRoot) {
                DrawMeasBarLimitCell();

                switch ((GpsaViewType)m_viewType.Value) {
                    case GpsaViewType.Spectrogram:
                        m_sweptMeasResultControl.DrawResults();
                        m_spectrogramResultControl.DrawResults();
                        break;
                    case GpsaViewType.PeakTable:
                        m_sweptMeasResultControl.DrawResults();
                        m_peakTableResultControl.DrawResults();
                        break;
                    case GpsaViewType.MarkerTable:
                        m_sweptMeasResultControl.DrawResults();
                        m_markerTableResultControl.DrawResults();
                        break;
                    case GpsaViewType.ZoneSpan:
                        // While a zone span window change is in progress, m_HaltDisplay stays set
                        // until OnConfigureEventConnection finishes rewiring, and neither graph is
                        // drawn meanwhile.
                        if (m_HaltDisplay == true)
                            break;
                        m_zoneSpanResultControl.DrawResults();
                        m_sweptMeasResultControl.DrawResults();
                        break;
                    case GpsaViewType.TraceZoom:
                        m_sweptMeasResultControl.DrawResults();
                        m_traceZoomResultControl.DrawResults();
                        break;
                    case GpsaViewType.Default:
                    // Editor, ESC and any other full-screen view types also land here, so only the
                    // swept graph is redrawn while they are shown.
                    case GpsaViewType.MPAdapterAmpcorTableEdit:
                    default:
                        m_sweptMeasResultControl.DrawResults();
                        break;
                }
            }
        }

        /// <summary>
        /// Switches to the break panel, blocks on AmpcorGroupUtil's prompt, then returns to the
        /// previous panel and passes the prompt's answer to the caller.
        /// </summary>
        protected override bool PromptAmpcorGroupBreakMsg() {
            base.ParentView.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(AmpCorGroupBreakPanelInfo),
                    SoftpanelResources.ResumeSweep,
                    SoftpanelResources.TurnOffBreak
                    )
                );
            bool ret = AmpcorGroupUtil.PromptBreakMessage(_dataDictionary,
                SoftpanelResources.ResumeSweep,
                SoftpanelResources.TurnOffBreak);
            base.ParentView.PanelBase.Previous();

            return ret;
        }

        // written by the forms designer
        private void InitializeComponent() {
            SuspendLayout();
            this.Controls.Add(m_gpsaMeasBar);

            Name = "GpsaMeasViewContainer";
            Size = new System.Drawing.Size(856, 528);
            ResumeLayout(false);
        }

        protected override void ProcessAmplitudeKey() {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudePanelInfo)));
        }

        protected override void ProcessBWKey() {
            // The bandwidth panel gets both the data dictionary and the parameter groups, while
            // the amplitude panel above gets no context.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BWPanelInfo), _dataDictionary, m_theParamGroup));
        }

        protected override void ProcessFrequencyKey() {
            // Builds the same panel info as DefaultPanel, with a new instance on each key press.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(SaFreqPanelInfo),
                    m_theParamGroup["FreqGroup"] as FrequencyGroup,
                    true,
                    this,
                    _xScaleTypeEnabled
                    )
                );
        }

        /// <summary>
        /// Sets the selected marker to normal before the panel opens; the last argument comes from
        /// MAMarker.CheckMaMAvailable(false).
        /// </summary>
        protected override void ProcessMarkerFunctionKey() {
            MarkerGroup mGroup = (MarkerGroup)m_theParamGroup["MarkerGroup"];
            mGroup.SelectedMarkerToNormal.Value = true;
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerFuncPanelInfo), _dataDictionary, m_theParamGroup, MAMarker.CheckMaMAvailable(false)));
        }

        protected override void ProcessMarkerKey() {
            MarkerGroup mGroup = (MarkerGroup)m_theParamGroup["MarkerGroup"];
            mGroup.SelectedMarkerToNormal.Value = true;
            PanelBase.SetContext(new SoftPanelActivationInfo(GetMarkerPanelInfo(), _dataDictionary, m_theParamGroup));
        }

        /// <summary>
        /// Derived containers can override this, or the other two Get...PanelInfo methods, to swap
        /// in their own panel type without rewriting the key handler.
        /// </summary>
        protected virtual Type GetMarkerPanelInfo() {
            return typeof(MarkerPanelInfo);
        }

        protected override void ProcessNextMarkerKey() {
            PanelBase.SetContext(new SoftPanelActivationInfo(GetMarkerToPanelInfo(), PanelBase, m_theParamGroup));
        }

        protected virtual Type GetMarkerToPanelInfo() {
            return typeof(MarkerToPanelInfo);
        }

        /// <summary>
        /// The panel is shown first, then the peak search group is notified of the key press.
        /// </summary>
        protected override void ProcessPeakSearchKey() {
            PanelBase.SetContext(new SoftPanelActivationInfo(GetPeakSearchPanelInfo(), PanelBase, m_theParamGroup));
            PeakSearchGroup peakSearchGroup = m_theParamGroup["PeakSearchGroup"] as PeakSearchGroup;
            peakSearchGroup.PeakSearchKeypress();
        }

        protected virtual Type GetPeakSearchPanelInfo() {
            return typeof(PeakSearchPanelInfo);
        }

        protected override void ProcessMeasSetupKey() {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), _dataDictionary, m_gpsaMeas, this));
        }

        protected override void ProcessSourceKey() {
            // Any one of the three source licenses unlocks the source panel; without any, an empty
            // panel is shown and an advisory message is posted instead.
            if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed) {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EscSourcePanelInfo), this, KeyState.PRESSED_1, m_escSelectSourceControl));
            } else {
                this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EscEmptyPanelInfo)));
                IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
                service.PostAdvisoryMsg(CommonResources.PanelLocked);
            }
        }

        protected override void ProcessSpanKey() {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SaSpanPanelInfo), m_theParamGroup["SpanGroup"] as SpanGroup));
        }

        protected override void ProcessSweepKey() {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SweepPanelInfo), _dataDictionary, m_theParamGroup, this));
        }

        protected override void ProcessTraceKey() {
            // The unboxing cast requires "PlatformDatabase" to hold a bool under
            // "EMCSupportAvail"; a missing or non-bool entry makes the cast throw.
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool emc = (bool)platformDatabase["EMCSupportAvail"];
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetRootPanelInfo), _dataDictionary, m_theParamGroup, m_gpsaMeas, emc, true));
        }

        protected override void ProcessTriggerKey() {
            Hashtable platformDatabase = m_state.SafeGet<Hashtable>("PlatformDatabase");
            // As in ProcessTraceKey, the entry must be a boxed bool for the cast to succeed.
            bool rfBurstTrigger = (bool)platformDatabase["RFBurst Trigger Rel Available"];
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), _dataDictionary, rfBurstTrigger));
        }

        protected override void ProcessViewDisplayKey() {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(GpsaViewDisplayPanelInfo), this, m_theParamGroup));
        }

        /// <summary>
        /// With the advanced display licensed, the key toggles "ViewMenu" into and out of Full. If
        /// it is not Full, it becomes Full. If it is Full, it returns to the previous value, or to
        /// MeasPlusDisplay when the previous value was also Full. Example: MeasPlusDisplay, press,
        /// Full, press, MeasPlusDisplay. Without the license, the base handler runs.
        /// </summary>
        protected override void ProcessSplitScreenKey() {
            bool isDisplayAvailable = ViewDisplayCommon.IsAdvancedDisplayLicensed(m_state);
            if (isDisplayAvailable) {
                IEnumParameter vm = _dataDictionary.SafeGet<IEnumParameter>("ViewMenu");
                if (vm.Value.Equals(GpsaViewMenu.Full)) {
                    if ((GpsaViewMenu)vm.PreviousValue == GpsaViewMenu.Full) {
                        vm.Value = GpsaViewMenu.MeasPlusDisplay;
                    } else {
                        vm.Value = vm.PreviousValue;
                    }
                } else if (isDisplayAvailable) {
                    vm.Value = GpsaViewMenu.Full;
                }
            } else {
                base.ProcessSplitScreenKey();
            }
        }

        protected override void ProcessInputOutputKey() {
            // The last key state is PRESSED_3 when stepped buckets are available and PRESSED_1
            // otherwise.
            KeyState steppedBucketsAvailable = IoUtils.IsSteppedBucketsAvailable ? KeyState.PRESSED_3 : KeyState.PRESSED_1;
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.PRESSED_1, null, KeyState.PRESSED_1, null, null, steppedBucketsAvailable));
        }

        /// <summary>
        /// Checked in priority order: an entry in progress on the active function takes the Enter
        /// key; otherwise a limit table edit panel moves to the next cell; otherwise, only if both
        /// the select-source panel and the EscSelectSource view are current, the highlighted source
        /// is selected and focus returns to the list.
        /// </summary>
        protected override void ProcessEnterKey() {
            if ((ActiveFunction != null) && ActiveFunction.InputInProgress()) {
                ActiveFunction.InputText(Keys.Enter);
            } else {
                var editPanel = (PanelBase.CurrentContextInfo as LimitTableEditPanel);
                if (editPanel != null) {
                    editPanel.NextCell();
                } else if (PanelBase.CurrentContextInfo is EscSelectSourcePanelInfo
                && ((GpsaViewType)m_viewType.Value).Equals(GpsaViewType.EscSelectSource)) {
                    EscUtils.SelectSource();
                    m_escSelectSourceControl.SetFocustoListView();
                }
            }

        }

        /// <summary>
        /// ChangeView is queued through ControlsHelper.SafeBeginInvoke, so it does not run inside
        /// the parameter's change notification.
        /// </summary>
        private void ViewDisplayTypeChanged(object sender, EventArgs e) {
            ControlsHelper.SafeBeginInvoke(this, ChangeView);
        }

        /// <summary>
        /// Rebuilds the layout for the current view type under DataObject.SyncRoot. Zone span or
        /// trace zoom handlers are detached first when PreviousValue names that view, then each
        /// branch lists its controls and calls CreateViewLayout. Two identical lists are built per
        /// branch because CreateViewLayout uses them for different purposes: one creates a layout
        /// the first time, the other rewires events on every switch. Default, ExtMixSetup and any
        /// other value fall to the single swept layout.
        /// </summary>
        protected virtual void ChangeView() {
            lock (DataObject.SyncRoot) {
                GpsaViewType viewType = (GpsaViewType)m_viewType.Value;
                GpsaViewType previousViewType = (GpsaViewType)m_viewType.PreviousValue;
                // Handlers are detached before the new layout is built, so the old view's
                // window-change events cannot fire during the switch.
                if (previousViewType == GpsaViewType.ZoneSpan) {
                    DisconnectZoneSpanEventHandlers();
                }
                if (previousViewType == GpsaViewType.TraceZoom) {
                    DisconnectTraceZoomEventHandlers();
                }
                List<Control> results;
                List<Control> newResults;

                if (viewType.Equals(GpsaViewType.Spectrogram)) {
                    results = new List<Control>();
                    results.Add(m_sweptMeasResultControl);
                    results.Add(m_spectrogramResultControl);
                    newResults = new List<Control>();
                    newResults.Add(m_sweptMeasResultControl);
                    newResults.Add(m_spectrogramResultControl);
                    CreateViewLayout("SpectrogramViewLayout", LayoutType.Horizontal2, results, newResults);
                } else if (viewType.Equals(GpsaViewType.LimitTableEdit)) {
                    results = new List<Control>();
                    results.Add(m_limitsTableEditorControl);
                    results.Add(m_sweptMeasResultControl);
                    newResults = new List<Control>();
                    newResults.Add(m_limitsTableEditorControl);
                    newResults.Add(m_sweptMeasResultControl);
                    CreateViewLayout("LimitTableEditorViewLayout", LayoutType.HorizontalMinMax, results, newResults);
                } else if (viewType.Equals(GpsaViewType.MarkerTable)) {
                    results = new List<Control>();
                    results.Add(m_sweptMeasResultControl);
                    results.Add(m_markerTableResultControl);
                    newResults = new List<Control>();
                    newResults.Add(m_sweptMeasResultControl);
                    newResults.Add(m_markerTableResultControl);
                    CreateViewLayout("MarkerTableViewLayout", LayoutType.Horizontal2, results, newResults);
                } else if (viewType.Equals(GpsaViewType.PeakTable)) {
                    results = new List<Control>();
                    results.Add(m_peakTableResultControl);
                    results.Add(m_sweptMeasResultControl);
                    newResults = new List<Control>();
                    newResults.Add(m_peakTableResultControl);
                    newResults.Add(m_sweptMeasResultControl);
                    CreateViewLayout("PeakTableViewLayout", LayoutType.HorizontalMinMax, results, newResults);
                } else if (viewType.Equals(GpsaViewType.AmpcorTableEdit)) {
                    results = new List<Control>();
                    results.Add(m_ampcorTableEditorControl);
                    results.Add(m_sweptMeasResultControl);
                    newResults = new List<Control>();
                    newResults.Add(m_ampcorTableEditorControl);
                    newResults.Add(m_sweptMeasResultControl);
                    CreateViewLayout("AmpcorTableEditorViewLayout", LayoutType.HorizontalMinMax, results, newResults);
                } else if (viewType.Equals(GpsaViewType.MPAdapterAmpcorTableEdit)) {
                    results = new List<Control>();
                    results.Add(m_mPAdapterAmpcorTableEditorControl);
                    results.Add(m_sweptMeasResultControl);
                    newResults = new List<Control>();
                    newResults.Add(m_mPAdapterAmpcorTableEditorControl);
                    newResults.Add(m_sweptMeasResultControl);
                    CreateViewLayout("MPAAmpcorTableEditorViewLayout", LayoutType.HorizontalMinMax, results, newResults);
                } else if (viewType.Equals(GpsaViewType.EscOSCalc)) {
                    results = new List<Control>();
                    results.Add(m_escOSCalcControl);
                    newResults = new List<Control>();
                    newResults.Add(m_escOSCalcControl);
                    CreateViewLayout("EscOSCalcViewLayout", LayoutType.Single, results, newResults);
                } else if (viewType.Equals(GpsaViewType.EscSelectSource)) {
                    SetupEscSelectSourceView();
                    results = new List<Control>();
                    results.Add(m_escSelectSourceControl);
                    newResults = new List<Control>();
                    newResults.Add(m_escSelectSourceControl);
                    CreateViewLayout("EscSelectSourceViewLayout", LayoutType.Single, results, newResults);
                } else if (viewType.Equals(GpsaViewType.ZoneSpan)) {
                    ConnectZoneSpanEventHandlers();
                    // The flag is read before the layout is activated, so the window chosen below
                    // reflects the state at entry.
                    IBooleanParameter zoneSpanZoomWindowOnParam = _dataDictionary.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");
                    bool zoneSpanWindowOn = zoneSpanZoomWindowOnParam.Value;

                    results = new List<Control>();
                    results.Add(m_sweptMeasResultControl);
                    results.Add(m_zoneSpanResultControl);
                    newResults = new List<Control>();
                    newResults.Add(m_sweptMeasResultControl);
                    newResults.Add(m_zoneSpanResultControl);
                    CreateViewLayout("ZoneSpanResultViewLayout", LayoutType.Horizontal2, results, newResults);

                    if (zoneSpanWindowOn) {
                        // Window 2 is the zone span control, the second entry in the list.
                        this.CurrentView.SelectedWindow = 2;
                    }

                    // Zone span view always opens the frequency panel.
                    ProcessFrequencyKey();
                }// end if viewType zone span

                else if (viewType.Equals(GpsaViewType.TraceZoom)) {
                    ConnectTraceZoomEventHandlers();

                    results = new List<Control>();
                    results.Add(m_sweptMeasResultControl);
                    results.Add(m_traceZoomResultControl);
                    newResults = new List<Control>();
                    newResults.Add(m_sweptMeasResultControl);
                    newResults.Add(m_traceZoomResultControl);
                    // Trace zoom starts with window 2, the zoom control, active instead of the
                    // default window 1.
                    CreateViewLayout("TraceZoomResultViewLayout", LayoutType.Horizontal2, results, newResults, 2);

                    // The frequency panel opens in swept span and the sweep panel in zero span.
                    if (m_zeroSpan.Value == false) {
                        ProcessFrequencyKey();
                    } else {
                        ProcessSweepKey();
                    }
                } //end if viewtype trace zoom
                else {
                    results = new List<Control>();
                    results.Add(m_sweptMeasResultControl);
                    newResults = new List<Control>();
                    newResults.Add(m_sweptMeasResultControl);
                    CreateViewLayout("SweptMeasViewLayout", LayoutType.Single, results, newResults);
                }
            }
        }

        /// <summary>
        /// Convenience overload that makes window 1 active.
        /// </summary>
        protected void CreateViewLayout(string layoutName, LayoutType layoutType, List<Control> results, List<Control> newResults) {
            CreateViewLayout(layoutName, layoutType, results, newResults, 1);
        }

        /// <summary>
        /// Adds the named layout only the first time it is requested, then reuses it. Because
        /// ActiveLayoutName is read before ActiveLayout switches, the preset runs when leaving, or
        /// re-entering, the zone span layout. Sizing and event rewiring always follow activation.
        /// </summary>
        protected void CreateViewLayout(string layoutName, LayoutType layoutType, List<Control> results, List<Control> newResults, int activeWindow) {
            if (!_resultsView.FindLayout(layoutName))
                AddLayout(layoutName, layoutType, results);
            if (_resultsView.ActiveLayoutName == "ZoneSpanResultViewLayout") {
                // call preset to rebind sliders
                _resultsView.Preset();
            }

            ActiveLayout(layoutName, activeWindow);
            SetSize();
            SynchronizeEvents(newResults);
        }

        /// <summary>
        /// Every control in the previous set is disconnected before any control in the new set is
        /// connected, so a control present in both ends up connected exactly once. Each newly
        /// connected graph also takes the current theme from _themes. Entries that are not
        /// ResultControls are tracked but get no event work.
        /// </summary>
        private void SynchronizeEvents(List<Control> newControls) {
            // deep copies fail, so must roll our own
            foreach (Control ctrl in m_controls) {
                ResultControl rctrl = ctrl as ResultControl;
                if (rctrl != null) {
                    rctrl.DoDisconnectEvents();
                }
            }
            m_controls.Clear();
            foreach (Control ctrl in newControls) {
                m_controls.Add(ctrl);
                ResultControl rctrl = ctrl as ResultControl;
                if (rctrl != null) {
                    if (rctrl.DefaultGraph != null) {
                        rctrl.DefaultGraph.Themes.CurrentValue =
                            ThemeColorUtility.Instance.ConvertToType((Themes)_themes.Value);
                    }
                    rctrl.DoConnectEvents();
                }
            }
        }

        /// <summary>
        /// Gives each control a DesiredSize from fixed fractions of the client area, then lays out.
        /// Example with an 800x500 client: the editor layouts use 0.33, so 264 for the table and
        /// 536 for the graph; peak table uses 0.35, so 280 and 520; marker table uses 500*369/1000,
        /// so 184 rows of height and 316 for the graph. Spectrogram, zone span and trace zoom give
        /// both controls half the width and half the height.
        /// </summary>
        protected override void SetSize() {
            int x = ViewClientSize.Width;
            int y = ViewClientSize.Height;
            int newHeight = y;
            int newWidth = x;

            switch (ActiveLayoutName) {
                case "SpectrogramViewLayout":
                    newHeight = (int)(y * 0.5);
                    newWidth = (int)(x * 0.5);
                    // The null checks let SetSize run before AddResultControls has assigned the
                    // controls.
                    if (m_sweptMeasResultControl != null) {
                        m_sweptMeasResultControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    if (m_spectrogramResultControl != null) {
                        m_spectrogramResultControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    break;
                case "AmpcorTableEditorViewLayout":
                    newWidth = (int)(x * 0.33);
                    if (m_ampcorTableEditorControl != null) {
                        m_ampcorTableEditorControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    if (m_sweptMeasResultControl != null) {
                        m_sweptMeasResultControl.DesiredSize = new Size(x - newWidth, newHeight);
                    }
                    break;
                case "MPAAmpcorTableEditorViewLayout":
                    newWidth = (int)(x * 0.33);
                    if (m_mPAdapterAmpcorTableEditorControl != null) {
                        m_mPAdapterAmpcorTableEditorControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    if (m_sweptMeasResultControl != null) {
                        m_sweptMeasResultControl.DesiredSize = new Size(x - newWidth, newHeight);
                    }
                    break;
                case "LimitTableEditorViewLayout":
                    newWidth = (int)(x * 0.33);
                    if (m_limitsTableEditorControl != null) {
                        m_limitsTableEditorControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    if (m_sweptMeasResultControl != null) {
                        m_sweptMeasResultControl.DesiredSize = new Size(x - newWidth, newHeight);
                    }
                    break;
                case "EscOSCalcViewLayout":
                    if (m_escOSCalcControl != null) {
                        m_escOSCalcControl.DesiredSize = new Size(x, y);
                    }
                    break;
                case "EscSelectSourceViewLayout":
                    if (m_escSelectSourceControl != null) {
                        m_escSelectSourceControl.DesiredSize = new Size(x, y);
                    }
                    break;
                case "MarkerTableViewLayout":
                    // Integer arithmetic truncates, so 184.5 becomes 184 and the swept graph
                    // receives the remainder.
                    newHeight = y * 369 / 1000;
                    if (m_markerTableResultControl != null) {
                        m_markerTableResultControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    if (m_sweptMeasResultControl != null) {
                        m_sweptMeasResultControl.DesiredSize = new Size(newWidth, y - newHeight);
                    }
                    break;
                case "PeakTableViewLayout":
                    newWidth = (int)(x * 0.35);
                    if (m_peakTableResultControl != null) {
                        m_peakTableResultControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    if (m_sweptMeasResultControl != null) {
                        m_sweptMeasResultControl.DesiredSize = new Size(x - newWidth, newHeight);
                    }
                    break;
                case "ZoneSpanResultViewLayout":
                    newHeight = (int)(y * 0.5);
                    newWidth = (int)(x * 0.5);
                    if (m_sweptMeasResultControl != null) {
                        m_sweptMeasResultControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    if (m_zoneSpanResultControl != null) {
                        m_zoneSpanResultControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    break;
                case "TraceZoomResultViewLayout":
                    newHeight = (int)(y * 0.5);
                    newWidth = (int)(x * 0.5);
                    if (m_sweptMeasResultControl != null) {
                        m_sweptMeasResultControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    if (m_traceZoomResultControl != null) {
                        m_traceZoomResultControl.DesiredSize = new Size(newWidth, newHeight);
                    }
                    break;
                case "SweptMeasViewLayout":
                default:
                    if (m_sweptMeasResultControl != null) {
                        m_sweptMeasResultControl.DesiredSize = new Size(x, y);
                    }
                    break;
            }

            // Called once every DesiredSize for the active layout has been set.
            SizeLayout();
        }

        /// <summary>
        /// Empty override, so the base class's behavior does not run for this container.
        /// </summary>
        public override void DoAmpcorState(bool state) {
        }

        //Support MP Adapter Ampcors
        public override void DoMPAdapterAmpcorState(bool state) {
        }

        /// <summary>
        /// Runs for every panel created and always rewrites the view-state flags.
        /// "SelectSourceViewState" is true for any ESC source or connection panel, or for a
        /// terminator panel while the EscSelectSource view is shown, and false otherwise.
        /// "SourceCalcViewState" is true only for the three open/short cal panels; any other panel
        /// clears it together with the three open/short calculation flags.
        /// </summary>
        private void OnPanelInfoCreated(object sender, PanelInfoCreatedEventArgs ea) {
            IBooleanParameter selectSourceViewState = _dataDictionary.SafeGet<IBooleanParameter>("SelectSourceViewState");
            if (ea.SoftPanelInfo is EscSelectSourcePanelInfo
                || ea.SoftPanelInfo is EscAddSourcePanelInfo
                || ea.SoftPanelInfo is EscUSBPanelInfo
                || ea.SoftPanelInfo is EscGpibPanelInfo
                || ea.SoftPanelInfo is EscGpibAddressPanelInfo
                || ea.SoftPanelInfo is EscLanPanelInfo
                || ea.SoftPanelInfo is EscLanAddressPanelInfo
                ) {
                selectSourceViewState.Value = true;
            } else if (ea.SoftPanelInfo is TermPanelInfo
                && ((GpsaViewType)m_viewType.Value).Equals(GpsaViewType.EscSelectSource)) {
                selectSourceViewState.Value = true;
            } else {
                selectSourceViewState.Value = false;
            }

            if (ea.SoftPanelInfo is EscOpenShortCalsPanelInfo
                || ea.SoftPanelInfo is EscOpenShortCalsPanelInfo2
                || ea.SoftPanelInfo is EscOpenShortCalsPanelInfo3
                ) {
                IBooleanParameter escOSCalView = _dataDictionary.SafeGet<IBooleanParameter>("SourceCalcViewState");
                escOSCalView.Value = true;
            } else {
                IBooleanParameter escOSCalView = _dataDictionary.SafeGet<IBooleanParameter>("SourceCalcViewState");
                escOSCalView.Value = false;
                IBooleanParameter escCalulatingOpenShort = _dataDictionary.SafeGet<IBooleanParameter>("EscCalculatingOpenShort");
                escCalulatingOpenShort.Value = false;
                IBooleanParameter escOpenCalcActive = _dataDictionary.SafeGet<IBooleanParameter>("EscOpenCalcActive");
                escOpenCalcActive.Value = false;
                IBooleanParameter escShortCalcActive = _dataDictionary.SafeGet<IBooleanParameter>("EscShortCalcActive");
                escShortCalcActive.Value = false;
            }
        }

        /// <summary>
        /// Only while an ESC cal or select-source view is active: a new context that is not a
        /// common soft panel, a terminator panel or an alpha editor turns both ESC view flags off.
        /// </summary>
        private void OnPanelContextAdded(object sender, EventArgs e) {
            if (_activeView is EscOSCalcView || _activeView is EscSelectSourcesView) {
                //System lock up when accepting Cal Port Transmission freq. Just like when Esc Select Source
                // data was shown along with softkey reference (resource id 43), the calcluation resting in the background must be
                // cancelled. Need pass the new panel to return back, if it's not returning back to soft key reference
                // turn off this view as well.
                //screen flashes when bring up connector name alpha editor
                if (!(PanelBase.CurrentContext is CommonSoftPanel
                    || PanelBase.CurrentContextInfo is TermPanelInfo
                    || PanelBase.CurrentContext is CommonSoftPanel
                    || PanelBase.CurrentContext is AlphaEditorPanel
                    )) {

                    IBooleanParameter selectSourceViewState = _dataDictionary.SafeGet<IBooleanParameter>("SelectSourceViewState");
                    IBooleanParameter escOSCalView = _dataDictionary.SafeGet<IBooleanParameter>("SourceCalcViewState");
                    escOSCalView.Value = false;
                    selectSourceViewState.Value = false;
                }
            }
        }

        /// <summary>
        /// Returns to Default only when the external mixer view has closed and
        /// OnExtMixFreqLimits_MinMaxValueChanged had recorded Default as the view to restore.
        /// </summary>
        protected virtual void OnExtMixViewState_AfterValueChanged(object sender, EventArgs e) {
            if (!_extMixViewState.Value && m_previousViewForExtMixView == GpsaViewType.Default) {
                m_viewType.Value = GpsaViewType.Default;
            }
        }

        /// <summary>
        /// With the external mixer input, zone span, trace zoom and spectrogram views leave for
        /// Default. If the mixer view is open, the switch is only recorded for
        /// OnExtMixViewState_AfterValueChanged; otherwise it happens now. Other view types are
        /// unchanged. With any other input, only an "Input Port" change resets the view to its
        /// default value; a limit min or max change does nothing.
        /// </summary>
        protected virtual void OnExtMixFreqLimits_MinMaxValueChanged(object sender, EventArgs e) {
            IEnumParameter inputPortParam = m_state.SafeGet<IEnumParameter>("Input Port");
            if ((SignalInput)inputPortParam.Value == SignalInput.ExtMixer) {
                // External mixer and full screen display. Auto change display
                // back to SweptMeas to display graticule.
                GpsaViewType gpsaViewType = (GpsaViewType)m_viewType.Value;
                switch (gpsaViewType) {
                    case GpsaViewType.ZoneSpan:
                    case GpsaViewType.TraceZoom:
                    case GpsaViewType.Spectrogram:
                        if (_extMixViewState.Value) {
                            // Do not change current / previous view to avoid recursive event
                            // Just remember when extmix view is closed to set view back to normal
                            m_previousViewForExtMixView = GpsaViewType.Default;
                        } else {
                            m_viewType.Value = GpsaViewType.Default;
                        }
                        break;
                }
            } else {
                // Ext Mixer Menu results quit working
                IEnumParameter param = sender as IEnumParameter;
                if (param != null && (param.Key == "Input Port")) {
                    m_viewType.Value = m_viewType.DefaultValue;
                }
            }
        }

        /// <summary>
        /// Loads the limit editor with the X list and the upper or lower Y list of the selected
        /// limit.
        /// </summary>
        private void LimitsTableEditorStateChanged(object sender, EventArgs e) {
            IListParameter limitX, limitY;
            LimitsXY(m_state, out limitX, out limitY);
            m_limitsTableEditorControl.TableEditorStateChanged(limitX, limitY, m_limtsTableEditorState);
        }

        /// <summary>
        /// "SelectedLimit" is 1-based, so a value of 3 reads element 2 of each array. The Y list
        /// comes from "LimitUpper" when that limit's type is Upper and from "LimitLower" otherwise;
        /// X always comes from "LimitX".
        /// </summary>
        public static void LimitsXY(IDataDictionary data, out IListParameter limitX, out IListParameter limitY) {
            IIntParameter limitIndex = data.SafeGet<IIntParameter>("SelectedLimit");
            int index = limitIndex.Value - 1;
            IEnumParameter limitType = data.SafeGet<IEnumParameterArray>("LimitType")[index];
            limitX = data.SafeGet<IListParameterArray>("LimitX")[index];
            if ((LimitUpperLower)limitType.Value == LimitUpperLower.Upper) {
                limitY = data.SafeGet<IListParameterArray>("LimitUpper")[index];
            } else {
                limitY = data.SafeGet<IListParameterArray>("LimitLower")[index];
            }
        }

        private void MPAdapterAmpcorTableEditorStateChanged(object sender, EventArgs e) {
            IIntParameter ampIndex = m_state.SafeGet<IIntParameter>("MPAdapterAmpcorSelected");
            // "MPAdapterAmpcorSelected" is also 1-based; a value of 1 reads element 0 of both
            // arrays.
            int index = ampIndex.Value - 1;
            IListParameter ampX = m_state.SafeGet<IListParameterArray>("MPAdapterAmpcorX")[index];
            IListParameter ampY = m_state.SafeGet<IListParameterArray>("MPAdapterAmpcorY")[index];
            m_mPAdapterAmpcorTableEditorControl.TableEditorStateChanged(ampX, ampY, m_mPAdapterAmpcorTableEditorState);
        }

        private void AmpcorTableEditorStateChanged(object sender, EventArgs e) {
            IIntParameter ampIndex = m_state.SafeGet<IIntParameter>("AmpcorSelected");
            // Same 1-based indexing as the limit and MP adapter editors.
            int index = ampIndex.Value - 1;
            IListParameter ampX = m_state.SafeGet<IListParameterArray>("AmpcorX")[index];
            IListParameter ampY = m_state.SafeGet<IListParameterArray>("AmpcorY")[index];
            m_ampcorTableEditorControl.TableEditorStateChanged(ampX, ampY, m_ampcorTableEditorState);
        }

        protected void SetupEscSelectSourceView() {
            // Copies the selected source order into SourceOrder before the list is rebuilt, so the
            // list and the soft panel reflect the highlighted entry.
            m_sourceOrder.Value = m_sourceOrderSlct.Value;
            // Must call to initialize the contents of the list control
            m_escSelectSourceControl.UpdateSourceListForm();
            // Must call to set the spanel to match the highlighted connector
            m_escSelectSourceControl.SourceOrderSlct_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Attached when ChangeView enters zone span and detached when PreviousValue is ZoneSpan;
        /// the two methods must add and remove the same five handlers.
        /// </summary>
        protected void ConnectZoneSpanEventHandlers() {
            m_RecallState.AfterValueChanged += OnRecallState_AfterValueChanged;
            m_ConfigureEventConnection.AfterValueChanged += OnConfigureEventConnection;
            m_zoneSpanDisconnectEvents.AfterValueChanged += OnZoneSpanDisconnectEvents_ValueChanged;
            m_zoneSpanForceUpdate.AfterValueChanged += OnZoneSpanForceUpdate_ValueChanged;
            _resultsView.ActiveResultWindowChanging += ZoneSpanView_ActiveResultWindowChanging;
        }

        protected void DisconnectZoneSpanEventHandlers() {
            m_RecallState.AfterValueChanged -= OnRecallState_AfterValueChanged;
            m_ConfigureEventConnection.AfterValueChanged -= OnConfigureEventConnection;
            m_zoneSpanDisconnectEvents.AfterValueChanged -= OnZoneSpanDisconnectEvents_ValueChanged;
            m_zoneSpanForceUpdate.AfterValueChanged -= OnZoneSpanForceUpdate_ValueChanged;
            // In case of installation mode, the activate may have already been fired
            // removal of all event handlers prevents solving chicken and egg problem.
            _resultsView.ActiveResultWindowChanging -= ZoneSpanView_ActiveResultWindowChanging;
        }

        /// <summary>
        /// Same pairing rule as zone span, with two handlers.
        /// </summary>
        protected void ConnectTraceZoomEventHandlers() {
            m_traceZoomWindowActive.AfterValueChanged += OnTraceZoomWindowActive_ValueChanged;
            _resultsView.ActiveResultWindowChanging += TraceZoomView_ActiveResultWindowChanging;
        }

        protected void DisconnectTraceZoomEventHandlers() {
            m_traceZoomWindowActive.AfterValueChanged -= OnTraceZoomWindowActive_ValueChanged;
            _resultsView.ActiveResultWindowChanging -= TraceZoomView_ActiveResultWindowChanging;
        }

        /// <summary>
        /// Acts only in zone span view. It takes DataObject.SyncRoot and then the engine, the same
        /// order OnConfigureEventConnection uses.
        /// </summary>
        private void OnZoneSpanDisconnectEvents_ValueChanged(object sender, EventArgs e) {
            GpsaViewType viewType = (GpsaViewType)m_viewType.Value;
            if (viewType == GpsaViewType.ZoneSpan) {
                lock (DataObject.SyncRoot) {
                    lock (m_gpsaMeas.Engine) {
                        m_sweptMeasResultControl.ZoneSpanDisconnectAllEvents();
                        m_zoneSpanResultControl.ZoneSpanDisconnectAllEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Sets m_HaltDisplay before anything else; it stays set until OnConfigureEventConnection
        /// clears it. Window 1 means the swept graph and any other window means the zoom; the flag
        /// is written only when it differs, so a change event fires only on a real change.
        /// </summary>
        private void ZoneSpanView_ActiveResultWindowChanging(object sender, WindowEventArgs e) {
            m_HaltDisplay = true;
            GpsaViewType viewType = (GpsaViewType)m_viewType.Value;
            if (viewType == GpsaViewType.ZoneSpan) {
                if (e.ActiveWindow == 1) {
                    if (m_zoneSpanZoomWindowOn.Value == true)
                        m_zoneSpanZoomWindowOn.Value = false;  // Trigger zoom window active event
                } else {
                    if (m_zoneSpanZoomWindowOn.Value == false)
                        m_zoneSpanZoomWindowOn.Value = true;  // Trigger zoom window active event
                }
            }
        }

        /// <summary>
        /// Moves event connections to the window that now has focus. With the zoom window on, the
        /// swept control disconnects and the zone span control connects; otherwise the reverse. It
        /// then selects the matching window, forces an update and refreshes markers on that
        /// window's display. m_HaltDisplay is cleared only after both locks are released, which
        /// lets DrawResults draw zone span again.
        /// </summary>
        private void OnConfigureEventConnection(object sender, EventArgs e) {
            lock (DataObject.SyncRoot) {
                lock (m_gpsaMeas.Engine) {
                    if (m_zoneSpanZoomWindowOn.Value == true) {
                        m_sweptMeasResultControl.EventConnectionFlag = true;
                        m_sweptMeasResultControl.ZoneSpanDisconnectEvents();
                        m_sweptMeasResultControl.EventConnectionFlag = true;
                        m_zoneSpanResultControl.ZoneSpanConnectEvents();
                    } else {
                        m_zoneSpanResultControl.EventConnectionFlag = true;
                        m_zoneSpanResultControl.ZoneSpanDisconnectAllEvents();
                        m_zoneSpanResultControl.EventConnectionFlag = true;
                        m_sweptMeasResultControl.ZoneSpanConnectEvents();
                    }

                    // Need to force active result window to match our event connection status
                    if (m_zoneSpanZoomWindowOn.Value == true)		// Upon return, zoom window will
                        SelectedWindow = 2;
                    else								// be the active window
                        SelectedWindow = 1;

                    if (m_zoneSpanZoomWindowOn.Value == true) {
                        m_zoneSpanResultControl.ZoneSpanForceUpdate();

                    } else {
                        m_sweptMeasResultControl.ZoneSpanForceUpdate();
                    }
                    if (m_zoneSpanZoomWindowOn.Value == true) {
                        m_zoneSpanResultControl.Display.UpdateMarkers(m_gpsaMeas.Engine);    // Use zero span window instance of SADisplay
                    } else {
                        m_sweptMeasResultControl.Display.UpdateMarkers(m_gpsaMeas.Engine);    // Use large window instance of SADisplay
                    }
                }
            }
            m_HaltDisplay = false;
        }

        /// <summary>
        /// On recall with a zone span preview, events connect to the zoom or swept control
        /// according to the preview zoom flag. When Recall turns off, both preview flags are
        /// cleared.
        /// </summary>
        private void OnRecallState_AfterValueChanged(object sender, EventArgs e) {
            IBooleanParameter zoneSpanViewOnPreview = m_state.SafeGet<IBooleanParameter>("PreviewZoneSpanViewOnState");
            IBooleanParameter zoneSpanZoomWindowOnPreview = m_state.SafeGet<IBooleanParameter>("PreviewZoneSpanZoomWindowOnState");
            if (m_RecallState.Value) {
                if (zoneSpanViewOnPreview.Value) {
                    if (zoneSpanZoomWindowOnPreview.Value) {
                        m_sweptMeasResultControl.ZoneSpanDisconnectAllEvents();
                        m_zoneSpanResultControl.ZoneSpanConnectEvents();
                    } else {
                        m_sweptMeasResultControl.ZoneSpanConnectEvents();
                        m_zoneSpanResultControl.ZoneSpanDisconnectAllEvents();
                    }
                }	// end zone span preview state = ON
            } else {
                zoneSpanViewOnPreview.Value = false;
                zoneSpanZoomWindowOnPreview.Value = false;
            }

        }

        /// <summary>
        /// With the zoom window on, the swept control is forced to update; with it off, the zone
        /// span control is.
        /// </summary>
        private void OnZoneSpanForceUpdate_ValueChanged(object sender, EventArgs e) {

            if (m_zoneSpanZoomWindowOn.Value == true) {
                m_sweptMeasResultControl.ZoneSpanForceUpdate();
            } else {
                m_zoneSpanResultControl.ZoneSpanForceUpdate();
            }
        }

        /// <summary>
        /// Window 1 clears "TraceZoomWindowActive" and any other window sets it, writing only on
        /// change so OnTraceZoomWindowActive_ValueChanged fires once per real switch.
        /// </summary>
        private void TraceZoomView_ActiveResultWindowChanging(object sender, WindowEventArgs e) {
            if (e.ActiveWindow == 1) {
                if (m_traceZoomWindowActive.Value == true) {
                    m_traceZoomWindowActive.Value = false;  // Trigger zoom window active event
                }
            } else {
                if (m_traceZoomWindowActive.Value == false) {
                    m_traceZoomWindowActive.Value = true;  // Trigger zoom window active event
                }
            }
        }

        /// <summary>
        /// Keeps the selected window in step with the flag, but only while the view is TraceZoom
        /// and the "TraceZoom" parameter is on.
        /// </summary>
        private void OnTraceZoomWindowActive_ValueChanged(object sender, EventArgs e) {
            GpsaViewType viewType = (GpsaViewType)m_viewType.Value;
            if (viewType == GpsaViewType.TraceZoom &&
                m_traceZoomViewOn.Value == true) {
                if (m_traceZoomWindowActive.Value == true) {
                    SelectedWindow = 2;
                } else {
                    SelectedWindow = 1;
                }
            }
        }

        protected GpsaMeasBar m_gpsaMeasBar;
        protected GPSAMeasurement m_gpsaMeas;
        /// <summary>
        /// Stays null unless something assigns it; Dispose checks for that.
        /// </summary>
        protected Container components = null;
        protected IDataDictionary m_state;
        protected Hashtable m_theParamGroup;
        /// <summary>
        /// Last CLimit value written to the meas bar cell; it starts at 0, which matches an empty
        /// cell.
        /// </summary>
        private int m_oldLimitResult;
        private GpsaTerminationProvider m_yUnitTermProvider;
        protected IEnumParameter m_viewType;

        // When needing to auto change back to normal view due to ext mix full screen
        // exit, need to remember the previous view in case it's measurement required. Cannot go
        // back to previous setting because it will lock up
        protected GpsaViewType m_previousViewForExtMixView;

        protected SweptMeasResultControl m_sweptMeasResultControl;
        protected SpectrogramResultControl m_spectrogramResultControl;
        protected PeakTableResult m_peakTableResultControl;
        protected MarkerTableControl m_markerTableResultControl;
        protected TableEditorControl m_limitsTableEditorControl;
        protected TableEditorControl m_ampcorTableEditorControl;
        protected TableEditorControl m_mPAdapterAmpcorTableEditorControl;
        protected EscOSCalcControl m_escOSCalcControl;
        protected EscSelectSourcesControl m_escSelectSourceControl;
        /// <summary>
        /// Second window of the zone span layout.
        /// </summary>
        protected SweptMeasResultControl m_zoneSpanResultControl;
        protected SweptMeasResultControl m_traceZoomResultControl;
        protected IBooleanParameter m_limtsTableEditorState;
        protected IBooleanParameter m_ampcorTableEditorState;
        protected IBooleanParameter m_mPAdapterAmpcorTableEditorState;
        /// <summary>
        /// Zone span parameters are subscribed only while zone span handlers are attached;
        /// m_zoneSpanZoomWindowOn is also read by the force-update and configure handlers.
        /// </summary>
        private IBooleanParameter m_zoneSpanZoomWindowOn, m_ConfigureEventConnection, m_zoneSpanDisconnectEvents,
            m_zoneSpanForceUpdate, m_RecallState;
        /// <summary>
        /// Set when the zone span window starts changing and cleared at the end of
        /// OnConfigureEventConnection; while it is set, DrawResults skips zone span drawing.
        /// </summary>
        protected bool m_HaltDisplay;
        protected IBooleanParameter m_traceZoomWindowActive;
        private IBooleanParameter m_traceZoomViewOn;
        /// <summary>
        /// Written from m_sourceOrderSlct each time the select-source view is set up.
        /// </summary>
        private IIntParameter m_sourceOrder;
        private IIntParameter m_sourceOrderSlct;
        /// <summary>
        /// Chooses between the frequency and sweep panels when trace zoom is entered.
        /// </summary>
        private IBooleanParameter m_zeroSpan;
    }
}
