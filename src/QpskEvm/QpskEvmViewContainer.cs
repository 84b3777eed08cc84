/*
 * Hosts the QPSK EVM result windows and routes the instrument's front-panel keys to soft panels
 * for them. The constructor reads shared parameters from the measurement's data dictionary, builds
 * six result controls and arranges them into one of two cached layouts chosen by the "ViewSwitch"
 * parameter. Parameter events arrive off the UI thread and are marshalled back with
 * SafeBeginInvoke before they touch any control. A volatile flag set by view changes, read
 * together with the measurement's own flag under its SyncRoot lock in DrawResults, decides when
 * the controls of the active view refresh. Marker handling is delegated to a
 * MarkerPanelsParamsContainer fed with a table of the graph displays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.QpskEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public class QpskEvmViewContainer : MeasurementViewContainer, IEvmViewContainer
    {
        /// <summary>
        /// Measurement passed to the constructor, cast to QpskEvmMeasurement; the cast throws if
        /// another measurement type is given.
        /// </summary>
        private QpskEvmMeasurement m_ParentMeas;
        /// <summary>
        /// Mode copied once at construction; it only decides which measurement bar
        /// InitializeMBandAF creates.
        /// </summary>
        private MeasMode m_MeasMode;
        /// <summary>
        /// Handles marker keys, peak search and marker refresh; it is added to components so it is
        /// disposed along with them.
        /// </summary>
        MarkerPanelsParamsContainer _markerPanelsFactory = null;

        /// <summary>
        /// The measurement's data dictionary, the source of every parameter this view reads by
        /// name.
        /// </summary>
        private IDataDictionary m_data = null;

        private CommonMeasBar m_measBar = null;

        /// <summary>
        /// Set by view-side changes and cleared by GetStatusForUpdate; volatile because DrawResults
        /// may read it on a thread other than the one that sets it.
        /// </summary>
        private volatile bool m_statusForUpdate = false;
        /// <summary>
        /// Holds a ViewSelect value that picks the layout; SetSize and DrawResults branch on it.
        /// </summary>
        private IEnumParameter m_ViewSwitch = null;
        /// <summary>
        /// When it changes, Interpolation_ValueChanged rewrites "X Delta".
        /// </summary>
        private IBooleanParameter m_Interpolation = null;
        private IFrequencyParameter m_infoBw = null;
        private IFrequencyParameter m_centerFrequency = null;
        private System.ComponentModel.IContainer components = null;

        public QpskEvmMeasurement ParentMeas
        {
            get { return m_ParentMeas; }
        }



        public event EventHandler XDeltaChanged;

        /// <summary>
        /// Parameterless form for the designer; it builds only the components container and wires
        /// no measurement.
        /// </summary>
        public QpskEvmViewContainer()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The constructor steps depend on each other in order: parameters must be fetched before
        /// the result views menu uses m_ViewSwitch, and the displays must exist before SwitchView
        /// lays them out and CreateGraphTable reads their graphs.
        /// </summary>
        public QpskEvmViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            m_ParentMeas = (QpskEvmMeasurement)theMeas;
            m_data = m_ParentMeas.DataDictionary;

            this.m_MeasMode = m_ParentMeas.QpskMeasMode;
            this.Parent = parentView as Control;

            // Built from the data dictionary, so m_data must be assigned before this line.
            TerminationProvider = new SOAppsTerminationProvider(m_data);

            // Creates the components container that the marker factory is added to just below.
            InitializeComponent();

            _markerPanelsFactory = new MarkerPanelsParamsContainer(m_ParentMeas, this);
            this.components.Add(_markerPanelsFactory);

            InitializeDataObjects();

            this.UseSplitterLayout();

            AddDisplays();

            // Activates the layout for the current "ViewSwitch" value once at startup; later
            // changes arrive through ViewSwitch_ValueChanged.
            SwitchView();

            // Must precede InitializeDisplayContext, which writes the pass/fail text into the bar
            // created here.
            InitializeMBandAF();

            CreateSoftPanels();

            CreateResultViewsMenu();

            InitializeDisplayContext();

            this.SetSoftPanelAutoControl(true);

            // Runs last so the graph table holds the default graphs of controls that already
            // exist.
            _markerPanelsFactory.Initialize(CreateGraphTable());
        }

        /// <summary>
        /// Disposes components (including the marker factory), then each result control, nulling
        /// the properties so ReleaseResources and SetSize skip them afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (this.QpskEvmPolarResultControl != null)
                {
                    this.QpskEvmPolarResultControl.Dispose();
                    this.QpskEvmPolarResultControl = null;
                }
                if (this.QpskEvmResultMetrics1 != null)
                {
                    this.QpskEvmResultMetrics1.Dispose();
                    this.QpskEvmResultMetrics1 = null;
                }
                if (this.MagErrorResultControl != null)
                {
                    this.MagErrorResultControl.Dispose();
                    this.MagErrorResultControl = null;
                }
                if (this.PhaseErrorResultControl != null)
                {
                    this.PhaseErrorResultControl.Dispose();
                    this.PhaseErrorResultControl = null;
                }
                if (this.EvmResultControl != null)
                {
                    this.EvmResultControl.Dispose();
                    this.EvmResultControl = null;
                }
                if (this.ResultMetricsControl != null)
                {
                    this.ResultMetricsControl.Dispose();
                    this.ResultMetricsControl = null;

                }

            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Name = "QpskEvmViewContainer";
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Subscribed to the application's Presetted event in InitializeDataObjects; after a preset
        /// it selects window 2.
        /// </summary>
        public void OnPresetted(object sender, EventArgs e)
        {
            base.SelectedWindow = 2;
        }


        /// <summary>
        /// Fetches the parameters by name and connects their change events through
        /// EventConnectionManager.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_ViewSwitch = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            m_Interpolation = m_data.SafeGet<IBooleanParameter>("Interpolation");
            m_infoBw = m_data.SafeGet<IFrequencyParameter>("InfoBw");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");

            EventConnectionManager.Add(m_ViewSwitch, ViewSwitch_ValueChanged);
            EventConnectionManager.Add(m_Interpolation, Interpolation_ValueChanged);

            var passFail = m_data.SafeGet<IBooleanParameter>("QPSK EVM Pass/Fail Result");
            // Pass/fail changes go straight to the measurement bar through UpdatePassFail.
            EventConnectionManager.Add(passFail, UpdatePassFail);

            ParentMeas.ParentApplication.Presetted += OnPresetted;
        }

        private void InitializeDisplayContext()
        {
            UpdatePassFailOnMeasBar();
        }

        /// <summary>
        /// Both menu entries write into m_ViewSwitch, which fires ViewSwitch_ValueChanged and
        /// switches the layout.
        /// </summary>
        protected virtual void CreateResultViewsMenu()
        {
            ResultViewsMenu = new ResultViewsMenuEntry();

            ((ResultViewsMenuEntry)ResultViewsMenu).ViewParameter = m_ViewSwitch;
            ((ResultViewsMenuEntry)ResultViewsMenu).Items.Add("I/Q Measured Polar Graph", ViewSelect.QPSK_EVM_IQ_POLORGRAM_GRAPH_VIEW);
            ((ResultViewsMenuEntry)ResultViewsMenu).Items.Add("I/Q Error", ViewSelect.QPSK_EVM_IQ_ERROR_GRAPH_VIEW);
        }

        /// <summary>
        /// The frequency panel is the default soft panel, built with the same arguments
        /// ProcessFrequencyKey uses.
        /// </summary>
        private void CreateSoftPanels()
        {
            this.DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[] { Measurement, true, false });
        }

        protected override void ProcessMarkerKey()
        {
            _markerPanelsFactory.MarkerKey();
        }

        protected override void ProcessPeakSearchKey()
        {
            // Passes -1 to the marker factory's peak search panel.
            _markerPanelsFactory.ShowPeakSearchPanel(-1);
        }

        protected override void ProcessFrequencyKey()
        {
            this.PanelBase.SetContext(
                     new SoftPanelActivationInfo(
                                 typeof(FreqPanelInfo),
                                 new object[] { this.Measurement, true, false }));
        }

        protected override void ProcessMeasSetupKey()
        {
            this.PanelBase.SetContext(
                     new SoftPanelActivationInfo(
         typeof(MeasSetupPanelInfo),
         new object[] { this._dataDictionary, this.Measurement as QpskEvmMeasurement }));
        }

        protected override void ProcessZoomKey()
        {
            base.ProcessZoomKey();
            // Marks the view dirty so the next DrawResults refreshes the active controls at the
            // new zoom.
            SetStatusForUpdate();
        }

        /// <summary>
        /// Raised after every Next Window key press, whichever view is shown.
        /// </summary>
        internal event EventHandler WindowChanged;
        protected override void ProcessNextWindowKey()
        {

            // Reads the parameter again from the dictionary instead of using the cached field.
            IEnumParameter viewSelectParameter = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            ViewSelect viewSelect = (ViewSelect)viewSelectParameter.Value;
            switch (viewSelect)
            {
                // In the error view the selected window changes, so an open X Scale panel is
                // re-pointed at the new window's kind.
                case ViewSelect.QPSK_EVM_IQ_ERROR_GRAPH_VIEW:
                    base.ProcessNextWindowKey();
                    SwitchErrorViewScaleContext();
                    break;
                case ViewSelect.QPSK_EVM_IQ_POLORGRAM_GRAPH_VIEW:
                    base.ProcessNextWindowKey();
                    break;
                // Any other view value leaves the window selection unchanged, but the view is
                // still marked dirty and WindowChanged still fires.
                default:
                    break;
            }
            SetStatusForUpdate();
            if (this.WindowChanged != null)
            {
                WindowChanged(this, EventArgs.Empty);
            }
        }

        protected override void ProcessSpanKey()
        {
            // The Span key opens the X Scale panel that fits the current window.
            SwitchErrorViewXScaleContext();
        }

        protected override void ProcessAmplitudeKey()
        {
            this.PanelBase.SetContext(
                   new SoftPanelActivationInfo(
                               typeof(AmplitudeYScalePanels),
                               new object[] { this }));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BwPanelInfo)));
        }

        protected override void ProcessTraceKey()
        {
            this.PanelBase.SetContext(
                                new SoftPanelActivationInfo(
                                        typeof(BlankPanelInfo),
                                            new object[] {SoftpanelResources.TraceDetector,
                                            SoftPanel.HardkeyCloseId.TraceDetector})
                                     );
        }


        protected override void ProcessViewDisplayKey()
        {

            this.PanelBase.SetContext(
                           new SoftPanelActivationInfo(
                                       typeof(EvmViewDisplayPanelInfo),
                                       new object[] { _dataDictionary, this }));
        }

        protected override void ProcessTriggerKey()
        {
            this.PanelBase.SetContext(
                            new SoftPanelActivationInfo(
         typeof(TriggerPanelInfoEx),
         new object[] { true }));
        }

        /// <summary>
        /// Passes the data dictionary, the "m_isPausing" name string and two close ids to the sweep
        /// panel.
        /// </summary>
        protected override void ProcessSweepKey()
        {
            this.PanelBase.SetContext(
                 new SoftPanelActivationInfo(
                              typeof(PlainSweepControlPanelInfo),
                              new object[] { _dataDictionary, "m_isPausing", SoftPanel.HardkeyCloseId.Sweep, SoftPanel.HardkeyCloseId.Restart }));
        }

        protected override void ProcessNextMarkerKey()
        {
            this.PanelBase.SetContext(
                                    new SoftPanelActivationInfo(
                                            typeof(BlankPanelInfo),
                                                new object[] {SoftpanelResources.MarkerTo,
                                                SoftPanel.HardkeyCloseId.ActiveMarker})
                                         );
        }

        protected override void ProcessMarkerFunctionKey()
        {
            this.PanelBase.SetContext(
                                 new SoftPanelActivationInfo(
                                         typeof(BlankPanelInfo),
                                             new object[] {SoftpanelResources.MarkerFunction,
                                             SoftPanel.HardkeyCloseId.MarkerFunction})
                                  );
        }

        /// <summary>
        /// Picks the measurement bar class by mode: TD_SCDMA uses Cdma2kMeasBar, LTETdd uses
        /// Cdma1xEVDOMeasBar, and LTEFdd and every other mode use CommonMeasBar, with LTEFdd
        /// passing false as the first flag.
        /// </summary>
        private void InitializeMBandAF()
        {
            if (m_MeasMode == MeasMode.TD_SCDMA)
            {
                m_measBar = new Cdma2kMeasBar(m_ParentMeas, true, true, true);
            }
            else if (m_MeasMode == MeasMode.LTETdd)
            {
                m_measBar = new Cdma1xEVDOMeasBar(m_ParentMeas, true, true, true);
            }
            else if (m_MeasMode == MeasMode.LTEFdd)
            {
                m_measBar = new CommonMeasBar(m_ParentMeas, false, true, true);
            }
            else
            {
                m_measBar = new CommonMeasBar(m_ParentMeas, true, true, true);
            }

            this.Controls.Add(m_measBar);
            // Set as the MeasurementBar before UpdateAssociations and before its value-changed
            // events are connected through the shared EventConnectionManager.
            this.MeasurementBar = m_measBar;

            this.UpdateAssociations();
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
            // Center Frequency starts as the active function.
            this.ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        /// <summary>
        /// Acts only when an X Scale panel is already open, so Next Window does not open one on its
        /// own.
        /// </summary>
        private void SwitchErrorViewScaleContext()
        {
            if (this.PanelBase.CurrentContextInfo is XScalePanelInfo)
            {
                SwitchErrorViewXScaleContext();
            }
        }
        /// <summary>
        /// Chooses the X Scale panel from the type of the current window: magnitude, phase and EVM
        /// error each have their own panel. The metrics window in the error view, and every window
        /// in other views, gets a blank X Scale panel instead.
        /// </summary>
        private void SwitchErrorViewXScaleContext()
        {
            if (m_ViewSwitch.Value.Equals(ViewSelect.QPSK_EVM_IQ_ERROR_GRAPH_VIEW))
            {
                IResultControl ResultControl = this.CurrentView.CurrentWindow;
                if (ResultControl is MagErrorResultControl)
                {
                    this.PanelBase.SetContext(
                          new SoftPanelActivationInfo(
                                      typeof(XScaleMagPanelInfo)));
                }
                else if (ResultControl is PhaseErrorResultControl)
                {
                    this.PanelBase.SetContext(
                          new SoftPanelActivationInfo(
                                      typeof(XScalePhasePanelInfo)));

                }
                else if (ResultControl is EvmResultControl)
                {
                    this.PanelBase.SetContext(
                          new SoftPanelActivationInfo(
                                      typeof(XScaleEvmPanelInfo)));

                }
                else
                {
                    this.PanelBase.SetContext(
                        new SoftPanelActivationInfo(
                                    typeof(BlankPanelInfo),
                                        new object[] { SoftpanelResources.XScale,
                                        SoftPanel.HardkeyCloseId.XScale })
                                 );
                }
            }
            else
            {
                this.PanelBase.SetContext(
                                new SoftPanelActivationInfo(
                                            typeof(BlankPanelInfo),
                                                new object[] { SoftpanelResources.XScale,
                                                SoftPanel.HardkeyCloseId.XScale })
                                         );
            }
        }

        /// <summary>
        /// Builds all six result controls at once, whichever view is active. Each control's Name
        /// and ResultName are set to the same string; the polar control uses the IQPolar trace
        /// name, the others use fixed strings.
        /// </summary>
        private void AddDisplays()
        {
            QpskEvmPolarResultControl = new QpskEvmPolarResultControl(m_ParentMeas, this);
            QpskEvmPolarResultControl.Name = QpskEvmPolarResultControl.ResultName = MarkerTrace.IQPolar.ToString();
            QpskEvmResultMetrics1 = new QpskEvmResultMetrics1(m_ParentMeas, this);
            QpskEvmResultMetrics1.Name = QpskEvmResultMetrics1.ResultName = "QpskEvmResultMetrics1";
            MagErrorResultControl = new MagErrorResultControl(m_ParentMeas, this);
            MagErrorResultControl.Name = MagErrorResultControl.ResultName = "MagErrorResultControl";
            PhaseErrorResultControl = new PhaseErrorResultControl(m_ParentMeas, this);
            PhaseErrorResultControl.Name = PhaseErrorResultControl.ResultName = "PhaseErrorResultControl";
            EvmResultControl = new EvmResultControl(m_ParentMeas, this);
            EvmResultControl.Name = EvmResultControl.ResultName = "EvmResultControl";
            ResultMetricsControl = new QpskEvmResultMetrics2(m_ParentMeas, this);
            ResultMetricsControl.Name = ResultMetricsControl.ResultName = "ResultMetricsControl";
        }

        

        /// <summary>
        /// Called when the parameter changes, possibly off the UI thread, so the layout switch is
        /// queued to the control's thread.
        /// </summary>
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                SwitchView();
            }));
        }

        /// <summary>
        /// Names each graph after its MarkerTrace value and maps that value to the graph.
        /// Dictionary.Add throws on a repeated key, and the four keys here are all different.
        /// </summary>
        private Dictionary<Enum, DisplayBase> CreateGraphTable()
        {
            Dictionary<Enum, DisplayBase> graphTable = new Dictionary<Enum, DisplayBase>();

            QpskEvmPolarResultControl.DefaultGraph.Name = MarkerTrace.IQPolar.ToString();
            MagErrorResultControl.DefaultGraph.Name = MarkerTrace.Mag.ToString();
            PhaseErrorResultControl.DefaultGraph.Name = MarkerTrace.Phase.ToString();
            EvmResultControl.DefaultGraph.Name = MarkerTrace.EVM.ToString();

            graphTable.Add(MarkerTrace.IQPolar, QpskEvmPolarResultControl.DefaultGraph);
            graphTable.Add(MarkerTrace.Mag, MagErrorResultControl.DefaultGraph);
            graphTable.Add(MarkerTrace.Phase, PhaseErrorResultControl.DefaultGraph);
            graphTable.Add(MarkerTrace.EVM, EvmResultControl.DefaultGraph);
            return graphTable;
        }


        /// <summary>
        /// Builds a new one-item list on every read and renames the polar graph to the IQPolar
        /// trace name on each call.
        /// </summary>
        public ArrayList IQPolarGraphList
        {
            get
            {
                ArrayList graphs = new ArrayList();
                QpskEvmPolarResultControl.DefaultGraph.Name = MarkerTrace.IQPolar.ToString();
                graphs.Add(QpskEvmPolarResultControl.DefaultGraph);
                return graphs;
            }
        }

        /// <summary>
        /// Layouts are built once per name and then reused: FindLayout skips the AddLayout step
        /// when a layout of that name already exists. The polar view is a Land layout of the
        /// metrics table and the polar graph, activated with window 2. The error view is a Quad
        /// layout of the magnitude, phase, EVM and metrics controls.
        /// </summary>
        private void SwitchView()
        {
            List<Control> resColl = new List<Control>();

            // Fetched again so the switch reads the parameter as it is now stored in the
            // dictionary.
            m_ViewSwitch = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            switch ((ViewSelect)m_ViewSwitch.Value)
            {

                case ViewSelect.QPSK_EVM_IQ_POLORGRAM_GRAPH_VIEW:
                    if (!FindLayout("QpskEvmIqPolar"))
                    {
                        resColl.Add(QpskEvmResultMetrics1);
                        resColl.Add(QpskEvmPolarResultControl);

                        AddLayout("QpskEvmIqPolar", LayoutType.Land, resColl);
                    }
                    ActiveLayout("QpskEvmIqPolar", 2);
                    break;

                case ViewSelect.QPSK_EVM_IQ_ERROR_GRAPH_VIEW:

                    if (!FindLayout("QpskEvmQuadView"))
                    {
                        resColl.Add(MagErrorResultControl);
                        resColl.Add(PhaseErrorResultControl);
                        resColl.Add(EvmResultControl);
                        resColl.Add(ResultMetricsControl);

                        AddLayout("QpskEvmQuadView", LayoutType.Quad, resColl);
                    }
                    ActiveLayout("QpskEvmQuadView");
                    break;
            }

            SetSize();
            SetStatusForUpdate();
        }

        /// <summary>
        /// Divides the client area by view. For a 1000 x 600 area the polar view gives the table
        /// 300 x 600 (30% of the width, truncated) and the graph 700 x 600. The quad view gives 500
        /// x 300 to each quarter.
        /// </summary>
        protected override void SetSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;
            // Integer truncation in this line and the next two puts any leftover pixel in the
            // graph, the right column or the bottom row: a width of 1001 gives halfWidth 500 and a
            // right column of 501.
            int table = (int)((double)width * 0.3);
            int halfWidth = width / 2;
            int halfHeight = height / 2;

            // Until m_ViewSwitch is assigned, no sizes are set and SizeLayout is not called.
            if (m_ViewSwitch != null)
            {
                switch ((ViewSelect)m_ViewSwitch.Value)
                {
                    case ViewSelect.QPSK_EVM_IQ_POLORGRAM_GRAPH_VIEW:
                        if (this.QpskEvmResultMetrics1 != null)
                        {
                            this.QpskEvmResultMetrics1.DesiredSize = new Size(table, height);
                        }
                        if (this.QpskEvmPolarResultControl != null)
                        {
                            this.QpskEvmPolarResultControl.DesiredSize = new Size(width - table, height);
                        }
                        break;
                    case ViewSelect.QPSK_EVM_IQ_ERROR_GRAPH_VIEW:
                        if (this.MagErrorResultControl != null)
                        {
                            this.MagErrorResultControl.DesiredSize = new Size(halfWidth, halfHeight);
                        }
                        if (this.PhaseErrorResultControl != null)
                        {
                            this.PhaseErrorResultControl.DesiredSize = new Size(width - halfWidth, halfHeight);
                        }
                        if (this.EvmResultControl != null)
                        {
                            this.EvmResultControl.DesiredSize = new Size(halfWidth, height - halfHeight);
                        }
                        if (this.ResultMetricsControl != null)
                        {
                            this.ResultMetricsControl.DesiredSize = new Size(width - halfWidth, height - halfHeight);
                        }
                        break;
                }

                this.SizeLayout();
            }
        }

        /// <summary>
        /// Queued to the UI thread. Interpolation on sets "X Delta" to 0.25 and off sets it to 1;
        /// subscribers to XDeltaChanged then receive the value read back from the parameter.
        /// </summary>
        private void Interpolation_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                IDoubleParameter XDelta = m_data.SafeGet<IDoubleParameter>("X Delta");
                if (m_Interpolation.Value == true)
                {                    
                    XDelta.Value = 0.25;                 
                }
                else
                {
                    XDelta.Value = 1;
                }
                if (XDeltaChanged != null)
                {
                    this.XDeltaChanged(this, new XDeltaChangedEventArgs(XDelta.Value));
                }
            }));
        }


        /// <summary>
        /// Pass/fail events can arrive off the UI thread, so the bar update is queued to the
        /// control's thread.
        /// </summary>
        private void UpdatePassFail(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                UpdatePassFailOnMeasBar();
            }));
        }

        /// <summary>
        /// Reads the result parameter each time and writes "PASS" for true and "FAIL" for false
        /// into cell AB of the bar.
        /// </summary>
        private void UpdatePassFailOnMeasBar()
        {
            var passFail = m_data.SafeGet<IBooleanParameter>("QPSK EVM Pass/Fail Result");
            if (passFail.Value == true)
                m_measBar.CellAB = "PASS";
            else
                m_measBar.CellAB = "FAIL";
        }


        /// <summary>
        /// Returns at once if the measurement is not a QpskEvmMeasurement. Otherwise it works under
        /// the measurement's SyncRoot lock and refreshes the controls of the active view only when
        /// the measurement or the view reports a change.
        /// </summary>
        protected override void DrawResults()
        {
            QpskEvmMeasurement qpskEvmMeas = m_ParentMeas as QpskEvmMeasurement;
            if (qpskEvmMeas == null)
            {
                return;
            }

            lock (qpskEvmMeas.SyncRoot)
            {
                // Both flags are read into locals before the test so that both are always cleared;
                // with an inline || a true first flag would leave the view's flag set for a second
                // redraw.
                bool dataUpdated = qpskEvmMeas.GetStatusForUpdate();
                bool viewUpdated = GetStatusForUpdate();
                if (dataUpdated || viewUpdated)
                {
                    switch ((ViewSelect)m_ViewSwitch.Value)
                    {
                        case ViewSelect.QPSK_EVM_IQ_POLORGRAM_GRAPH_VIEW:
                            this.QpskEvmResultMetrics1.OnResultsUpdated();
                            this.QpskEvmPolarResultControl.OnResultsUpdated();
                            break;
                        case ViewSelect.QPSK_EVM_IQ_ERROR_GRAPH_VIEW:
                            this.MagErrorResultControl.OnResultsUpdated();
                            this.PhaseErrorResultControl.OnResultsUpdated();
                            this.EvmResultControl.OnResultsUpdated();
                            this.ResultMetricsControl.OnResultsUpdated();
                            break;
                        default:
                            break;
                    }
                }

                // Markers refresh on every pass, even when no result control was redrawn.
                _markerPanelsFactory.UpdateMarkers();
            }
        }

        /// <summary>
        /// When the container is hidden, the four graph controls release their resources.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Releases the polar, magnitude, phase and EVM controls; the two metrics controls are not
        /// called. Null checks skip any control that Dispose has already cleared.
        /// </summary>
        private void ReleaseResources()
        {
            if (this.QpskEvmPolarResultControl != null)
            {
                this.QpskEvmPolarResultControl.ReleaseResources();
            }

            if (this.MagErrorResultControl != null)
            {
                this.MagErrorResultControl.ReleaseResources();
            }

            if (this.PhaseErrorResultControl != null)
            {
                this.PhaseErrorResultControl.ReleaseResources();
            }

            if (this.EvmResultControl != null)
            {
                this.EvmResultControl.ReleaseResources();
            }
        }

        /// <summary>
        /// Marks the view dirty so that the next DrawResults refreshes the active controls.
        /// </summary>
        public void SetStatusForUpdate()
        {
            m_statusForUpdate = true;
        }

        /// <summary>
        /// Read-and-clear: returns the flag and resets it to false, so one set leads to one
        /// refresh.
        /// </summary>
        public bool GetStatusForUpdate()
        {
            {
                bool temp = m_statusForUpdate;
                m_statusForUpdate = false;
                return temp;
            }
        }

        /// <summary>
        /// Set by AddDisplays and cleared by Dispose; DrawResults, SetSize and the graph table
        /// reach the control through this property.
        /// </summary>
        public QpskEvmPolarResultControl QpskEvmPolarResultControl
        {
            get
            {
                return m_QpskEvmPolarResultControl;
            }

            set
            {
                m_QpskEvmPolarResultControl = value;
            }
        }

        public QpskEvmResultMetrics1 QpskEvmResultMetrics1
        {
            get
            {
                return m_QpskEvmResultMetrics1;
            }

            set
            {
                m_QpskEvmResultMetrics1 = value;
            }
        }

        public MagErrorResultControl MagErrorResultControl
        {
            get
            {
                return m_MagErrorResultControl;
            }

            set
            {
                m_MagErrorResultControl = value;
            }
        }

        public PhaseErrorResultControl PhaseErrorResultControl
        {
            get
            {
                return m_PhaseErrorResultControl;
            }

            set
            {
                m_PhaseErrorResultControl = value;
            }
        }

        public EvmResultControl EvmResultControl
        {
            get
            {
                return m_EvmResultControl;
            }

            set
            {
                m_EvmResultControl = value;
            }
        }
        /// <summary>
        /// The metrics control of the quad error view.
        /// </summary>
        public QpskEvmResultMetrics2 ResultMetricsControl
        {
            get
            {
                return m_ResultMetricsControl;
            }

            set
            {
                m_ResultMetricsControl = value;
            }
        }

        /// <summary>
        /// Backing fields for the six result-control properties; all are null until AddDisplays
        /// runs and after Dispose.
        /// </summary>
        private QpskEvmPolarResultControl m_QpskEvmPolarResultControl;
        private QpskEvmResultMetrics1 m_QpskEvmResultMetrics1;
        private MagErrorResultControl m_MagErrorResultControl;
        private PhaseErrorResultControl m_PhaseErrorResultControl;
        private EvmResultControl m_EvmResultControl;
        private QpskEvmResultMetrics2 m_ResultMetricsControl;
    }
}
