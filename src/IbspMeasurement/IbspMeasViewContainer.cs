/*
 * Hosts the result views of the Ibsp measurement: a measurement bar at the top and, below it, a
 * splitter layout holding an RF envelope graph, an RF spectrum graph, a metrics control and,
 * optionally, a gate graph. The layout is chosen from the ViewSelect and GateView parameters.
 * Construction builds the bar first, then reads parameters from the measurement's data dictionary,
 * creates the controls and activates a layout. Later parameter changes are queued through
 * SafeBeginInvoke, either to rebuild the layout or to refresh the bar's pass/fail and gate cells.
 * DrawResults and SwitchView take one shared lock when they push results into the graphs.
 */
namespace Agilent.SA.Measurements.IbspMeasurement
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Drivers;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements;
    using Agilent.SA.Measurements.IbspMeasurement;
    using Agilent.SA.Measurements.SweptBT;
    using Agilent.SA.Session;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.Sa.System;
    using Keysight.SA.Data;
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

    [DesignerCategory("")]
    public class IbspMeasViewContainer : MeasurementViewContainer
    {     
        /// <summary>
        /// Raised on every DrawResults pass, including passes that drew no new results.
        /// </summary>
        public event EventHandler TraceRefreshed;

        /// <summary>
        /// Window number last reported through ResultWindowChanged: 1 for the envelope graph, 3 for
        /// the spectrum graph. It starts at 3.
        /// </summary>
        private int m_currentWindow = 3;
        /// <summary>
        /// Lock shared by DrawResults and SwitchView, so a result update and a view switch never
        /// push data into the graphs at the same time.
        /// </summary>
        private Object m_DisplaySync = new Object();

        /// <summary>
        /// Names under which built layouts are registered. UpdateLayout looks a name up with
        /// FindLayout and builds the layout only when that name is not yet registered.
        /// </summary>
        protected const string SpectrumGateLayout = "SpectrumGateLayout";
        protected const string EnvelopeGateLayout = "EnvelopeGateLayout";
        protected const string SpectrumNoGateLayout = "SpectrumNoGateLayout";
        protected const string EnvelopeNoGateLayout = "EnvelopeNoGateLayout";
        protected BtTerminationProvider m_soAppsTerminationProvider;
        private IbspMeasurement m_meas;
        private IDataDictionary m_data;
        private SweptBTMeasBar m_measBar;
        private IbspMarkerUIHandler m_MarkerUIHandler;
        /// <summary>
        /// Name of the layout last chosen by UpdateLayout. SetSize picks its height split from this
        /// name.
        /// </summary>
        private string _currentLayoutName;
        private RfEnvelopeControl m_rfEnvelopeControl;
        private RfSpectrumControl m_RfSpectrumControl;
        private MetricsControl m_MetricsControl;
        private IBooleanParameter m_gateView;
        private CommonGateResultControl m_gateResult;
        private IEnumParameter m_ViewSelect;
        private InternalPreampPanel m_intPreampPanel;
        private IBooleanParameter m_CalcClimitsFail;
        private IBooleanParameter m_LimitTestState;
        private IEnumParameter m_MeasMethod;
        /// <summary>
        /// InitializeComponent runs first because it creates the measurement bar that
        /// OnGateStateValueChanged and UpdatePassFailOnMeasbar write to. Initialize then reads the
        /// parameters, builds the controls and activates the first layout.
        /// </summary>
        public IbspMeasViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
            m_meas = (IbspMeasurement)theMeas;
            m_data = m_meas.DataDictionary;

            // NOTE: include automatically-generated code
            InitializeComponent();

            Initialize();

            SubscribeEvents();

            // The frequency panel is the default soft panel, opened with the data dictionary and
            // measurement as its arguments.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FrequencyPanelInfo), new object[] { m_data, m_meas });
            this.IsDynamic = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls are released only on an explicit dispose. Each field is set to null
            // afterwards, so a repeated call skips it.
            if (disposing)
            {
                // dispose meas bar
                if (m_measBar != null)
                {
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                    m_measBar = null;
                }

                if (m_MarkerUIHandler != null)
                {
                    // The marker handler is only disconnected from its events and dropped, not
                    // disposed.
                    m_MarkerUIHandler.DisconnectEvents();
                    m_MarkerUIHandler = null;
                }

                if (m_rfEnvelopeControl != null)
                {
                    m_rfEnvelopeControl.Dispose();
                    m_rfEnvelopeControl = null;
                }

                if (m_RfSpectrumControl != null)
                {
                    m_RfSpectrumControl.Dispose();
                    m_RfSpectrumControl = null;
                }

                if (m_MetricsControl != null)
                {
                    m_MetricsControl.Dispose();
                    m_MetricsControl = null;
                }

                if (m_gateResult != null)
                {
                    m_gateResult.Dispose();
                    m_gateResult = null;
                }

                if (m_intPreampPanel != null)
                {
                    m_intPreampPanel.Dispose();
                    m_intPreampPanel = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the measurement bar and docks it into this control. It hooks the GateState
        /// parameter so the bar's gate cell follows it, and calls the handler once so the cell
        /// shows the current state straight away.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            CreateMeasurementBar();

            SuspendLayout();

            this.Controls.Add(m_measBar);
            this.Name = "AcprViewContainer";
            Size = new Size(840, 608);

            ResumeLayout(false);

            this.MeasurementBar = m_measBar;

            m_measBar.InitializeValueChangedEvents(EventConnectionManager);

            IBooleanParameter gateState = m_data["GateState"] as IBooleanParameter;
            if (gateState != null)
            {
                EventConnectionManager.Add(gateState, new EventHandler(OnGateStateValueChanged));
                OnGateStateValueChanged(this, null);
            }

            UpdateAssociations();
        }

        protected virtual void CreateMeasurementBar()
        {
            // The bar is bound to the MeasMethod parameter. CellAB starts blank and is later set
            // to PASS or FAIL by UpdatePassFailOnMeasbar.
            m_measBar = new SweptBTMeasBar(m_meas, "MeasMethod");
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            m_measBar.Dock = DockStyle.Top;
            m_measBar.CellAB = " ";
            Controls.Add(m_measBar);
            this.MeasurementBar = m_measBar;
            m_measBar.UseCellAB = true;
        }

        /// <summary>
        /// Order matters: the data objects come first because UpdateLayout reads m_gateView and
        /// m_ViewSelect. SetupDisplays must create the controls before UpdateLayout places them in
        /// a layout.
        /// </summary>
        protected virtual void Initialize()
        {
            InitializeDataObjects();
            CreateSoftPanels();
            SetupDisplays();
            UpdateLayout();
            m_soAppsTerminationProvider = new BtTerminationProvider(m_data);
            TerminationProvider = m_soAppsTerminationProvider;
           
            m_MarkerUIHandler = new IbspMarkerUIHandler(m_data, this, m_meas.MarkerDataHandler);
           
        }

        /// <summary>
        /// Caches the parameters this view reacts to. A change in limit-test state or in the
        /// calculated limit failure refreshes the PASS/FAIL cell. A MeasMethod change calls
        /// OnTraceDetectorPanelActive, which acts only when its sender is a TraceDetectorPanelInfo.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
            m_CalcClimitsFail = (IBooleanParameter)m_data.SafeGet("Calculate Climits Fail");
            m_LimitTestState = (IBooleanParameter)m_data.SafeGet("LimitTestState");
            m_MeasMethod = (IEnumParameter)m_data.SafeGet("MeasMethod");

            EventConnectionManager.Add(m_CalcClimitsFail, new EventHandler(PassFail_ValueChanged));
            EventConnectionManager.Add(m_LimitTestState, new EventHandler(PassFail_ValueChanged));
            EventConnectionManager.Add(m_MeasMethod, new EventHandler(OnTraceDetectorPanelActive));
            
            m_gateView = m_data["GateView"] as IBooleanParameter;
            
        }

        private void CreateSoftPanels()
        {
            m_intPreampPanel = new InternalPreampPanel(m_data);
            SetSoftPanelAutoControl(true);
        }

        /// <summary>
        /// Members related to the two graphs need to be initiailzed here
        /// </summary>
        protected virtual void SetupDisplays()
        {
            SetupCommonDisplays();
            CreateIbspGraphResult();
        }

        protected void SetupCommonDisplays()
        {
            UseSplitterLayout();
            m_gateResult = new CommonGateResultControl(m_data);
            m_gateResult.Name = "m_gateResultControl";
            m_gateResult.m_gateGraph.SetUpXRange(0, 1000.0);
            m_gateResult.m_gateGraph.SetUpYRange(-100, 0.0);
        }

        /// <summary>
        /// All three result controls share the measurement's data dictionary. Each is created once
        /// here, and UpdateLayout only rearranges them.
        /// </summary>
        protected virtual void CreateIbspGraphResult()
        {
            m_rfEnvelopeControl = new RfEnvelopeControl(m_data);
            m_RfSpectrumControl = new RfSpectrumControl(m_data);
            m_MetricsControl = new MetricsControl(m_data);
        }

        #region Select current view from controls
        /// <summary>
        /// Picks the layout from GateView and ViewSelect. Ibsp shows the envelope graph over the
        /// metrics in both gate states, under the EnvelopeGateLayout name. BluetoothDirection shows
        /// the gate graph, spectrum and metrics in three windows when GateView is on, or spectrum
        /// over metrics when it is off. A layout is built only while its name is missing, so on
        /// later calls the controls list stays empty. For any other ViewSelect value, the previous
        /// layout name is kept and only SetSize runs.
        /// </summary>
        protected virtual void UpdateLayout()
        {
            List<Control> controls = new List<Control>();

            IBooleanParameter gateView = m_data.SafeGet<IBooleanParameter>("GateView");
            if (m_gateView.Value)
            {
                switch ((ViewSelect)m_ViewSelect.Value)
                {
                    case ViewSelect.Ibsp:
                        _currentLayoutName = EnvelopeGateLayout;
                        if (!FindLayout(_currentLayoutName))
                        {
                            controls.Add(m_rfEnvelopeControl);
                            controls.Add(m_MetricsControl);
                            AddLayout(_currentLayoutName, LayoutType.Vertical, controls);
                        }
                        ActiveLayout(_currentLayoutName, (int)ResultWindowMode.Window1);
                        break;
                    case ViewSelect.BluetoothDirection:
                        _currentLayoutName = SpectrumGateLayout;
                        if (!FindLayout(_currentLayoutName))
                        {
                            controls.Add(m_gateResult);
                            controls.Add(m_RfSpectrumControl);
                            controls.Add(m_MetricsControl);
                            AddLayout(_currentLayoutName, LayoutType.VerticalWith3Windows, controls);
                        }
                        // The three-window gate layout activates Window2, whereas every two-window
                        // layout activates Window1.
                        ActiveLayout(_currentLayoutName, (int)ResultWindowMode.Window2);
                        break;
                }
            }
            else
            {
                switch ((ViewSelect)m_ViewSelect.Value)
                {
                    case ViewSelect.Ibsp:
                        _currentLayoutName = EnvelopeGateLayout;
                        if (!FindLayout(_currentLayoutName))
                        {
                            controls.Add(m_rfEnvelopeControl);
                            controls.Add(m_MetricsControl);
                            AddLayout(_currentLayoutName, LayoutType.Vertical, controls);
                        }
                        ActiveLayout(_currentLayoutName, (int)ResultWindowMode.Window1);
                        break;

                    case ViewSelect.BluetoothDirection:
                        _currentLayoutName = SpectrumNoGateLayout;
                        if (!FindLayout(_currentLayoutName))
                        {
                            controls.Add(m_RfSpectrumControl);
                            controls.Add(m_MetricsControl);
                            AddLayout(_currentLayoutName, LayoutType.Vertical, controls);
                        }
                        ActiveLayout(_currentLayoutName, (int)ResultWindowMode.Window1);
                        break;
                }
            }

            SetSize();
        }

        /// <summary>
        /// Splits the client height among the controls of the current layout. The bottom control
        /// gets whatever the upper ones leave, so truncation loses no pixels. For a height of 600,
        /// the gate layout gives 180 to the gate graph, (int)(420 * 0.62) = 260 to the spectrum and
        /// 160 to the metrics. The two-window layouts give 372 to the graph and 228 to the metrics.
        /// </summary>
        protected override void SetSize()
        {
            int size1x, size1y;
            size1x = ViewClientSize.Width;
            size1y = ViewClientSize.Height;

            switch (_currentLayoutName)
            {
                case SpectrumGateLayout:
                    {
                        int size1yGate = (int)(size1y * 0.3);
                        int size2 = (int)((size1y - size1yGate) * 0.62);
                        // Each control is null-checked, so sizing works before the controls are
                        // created and after Dispose has cleared them.
                        if (m_gateResult != null)
                            m_gateResult.DesiredSize = new Size(size1x, size1yGate);

                        if (m_RfSpectrumControl != null)
                            m_RfSpectrumControl.DesiredSize = new Size(size1x, size2);

                        if (m_MetricsControl != null)
                            m_MetricsControl.DesiredSize = new Size(size1x, size1y - size1yGate - size2);
                        break;
                    }
                case SpectrumNoGateLayout:
                    {
                        int size1yNoGate = (int)(size1y * 0.62);

                        if (m_RfSpectrumControl != null)
                            m_RfSpectrumControl.DesiredSize = new Size(size1x, size1yNoGate);

                        if (m_MetricsControl != null)
                            m_MetricsControl.DesiredSize = new Size(size1x, size1y - size1yNoGate);
                        break;
                    }
                case EnvelopeGateLayout:
                    {
                        int size1yEnvelope = (int)(size1y * 0.62);

                        if (m_rfEnvelopeControl != null)
                            m_rfEnvelopeControl.DesiredSize = new Size(size1x, size1yEnvelope);

                        if (m_MetricsControl != null)
                            m_MetricsControl.DesiredSize = new Size(size1x, size1y - size1yEnvelope);
                        break;
                    }
                case EnvelopeNoGateLayout:
                    {
                        int size1yEnvelopeNoGate = (int)(size1y * 0.62);

                        if (m_rfEnvelopeControl != null)
                            m_rfEnvelopeControl.DesiredSize = new Size(size1x, size1yEnvelopeNoGate);

                        if (m_MetricsControl != null)
                            m_MetricsControl.DesiredSize = new Size(size1x, size1y - size1yEnvelopeNoGate);
                        break;
                    }
            }

            // SizeLayout applies the desired sizes. It runs even when the layout name matched no
            // case.
            SizeLayout();
        }

        /// <summary>
        /// Read-only here. Only WindowChanged changes the value.
        /// </summary>
        public int CurrentWindow
        {
            get
            {
                return m_currentWindow;
            }
        }
        #endregion



        #region SetupSoftpanelFunctions
        protected override void ProcessAmplitudeKey()
        {
            base.ProcessAmplitudeKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudePanel), new object[] { this }));
        }

        protected override void ProcessSpanKey()
        {
            base.ProcessSpanKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanel), new object[] { this }));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FrequencyPanelInfo), new object[] { _dataDictionary, _measurement }));
        }

        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            PanelBase.SetContext(typeof(BwPanel));
        }

        protected override void ProcessSweepKey()
        {
            base.ProcessSweepKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IbspSweepControlPanelInfo))); 
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { m_data, true, true, true}));
        }

        protected override void ProcessViewDisplayKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), new object[] { this }, 1));
        }

        protected override void ProcessMarkerKey()
        {
            base.ProcessMarkerKey();
            m_MarkerUIHandler.MarkerHKeyPressed();     
        }

        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { SoftpanelResources.MarkerTo, 42169 }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            m_MarkerUIHandler.MarkerFunctionHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            base.ProcessPeakSearchKey();
            m_MarkerUIHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel)));
        }

        protected override void ProcessInputOutputKey()
        {
            // With amplitude correction support, the I/O panel gets the Hardkey_All state;
            // otherwise it gets only Hardkey_Advanced.
            if (m_meas.MeasConfig.SupportAmpcor)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] { this, KeyState.Hardkey_All }));              
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[] { this, KeyState.Hardkey_Advanced }));
            }
           
        }

        protected override void ProcessTraceKey()
        {
            // The panel receives OnTraceDetectorPanelActive as a callback, which sets its help
            // contexts and detector availability.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo), new object[] { new EventHandler(OnTraceDetectorPanelActive) }));
        }

        /// <summary>
        /// Sets fixed help context numbers on the trace/detector panel and its trace-mode entries.
        /// It then enables the detector choice for every measurement method except GFSK.
        /// </summary>
        private void OnTraceDetectorPanelActive(object sender, EventArgs ea)
        {
            TraceDetectorPanelInfo detectorPanelInfo = sender as TraceDetectorPanelInfo;
            if (detectorPanelInfo != null)
            {
                detectorPanelInfo.HelpContext = 6048;
                detectorPanelInfo.ClearWriteInfo.HelpContext = 42171;
                detectorPanelInfo.AverageInfo.HelpContext = 42171;
                detectorPanelInfo.MaxHoldInfo.HelpContext = 42171;
                detectorPanelInfo.MinHoldInfo.HelpContext = 42171;
                detectorPanelInfo.BindHelpContext(new int[] { 42174, 42174, 42174, 42174, 42174, 42174 });
                detectorPanelInfo.DetectorType.UserEnabled = true;
                detectorPanelInfo.DetectorType.Enabled = false;

                if (m_MeasMethod.Value == (int)BluetoothEnums.MeasureMethod.GFSK)
                {
                    detectorPanelInfo.DetectorType.Enabled = false;
                }
                else
                {
                    detectorPanelInfo.DetectorType.Enabled = true;
                    
                }
            }
        }
        #endregion SetupSoftpanelFunctions
        #region BTE ResultIndicate/UpdateResults/EventHandlers
        /// <summary>
        /// Under the display lock, results go into the graphs only when the measurement has set
        /// ResultsUpdated. The flag is cleared afterwards, so each result set is drawn once.
        /// TraceRefreshed is raised on every pass.
        /// </summary>
        protected override void DrawResults()
        {
            base.DrawResults();

            lock (m_DisplaySync)
            {
                if (m_meas.ResultsUpdated)
                {

                    UpdateView();
                    m_meas.ResultsUpdated = false;
                }

                if (TraceRefreshed != null)
                {
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }

        }

        /// <summary>
        /// Copies the gate-view trace into the gate graph when gate view is on and a trace is
        /// present. It then asks each result control to update and, in gate view, forces an
        /// immediate redraw of the gate graph.
        /// </summary>
        public void UpdateView()
        {
            if (m_gateView.Value && m_meas.GateViewTraceHolder.Trace != null)
            {
                // Transfer from TraceHolder to displaygraph
                m_gateResult.m_gateGraph.SweepTime = m_meas.GateViewTraceHolder.SweepTime;

                // Draw trace1
                m_gateResult.m_gateGraph.SelectedTraceData.Update(m_meas.GateViewTraceHolder.TraceIndex, m_meas.GateViewTraceHolder.Trace, m_meas.GateViewTraceHolder.DataAmount, m_meas.GateViewTraceHolder.NumberOfValidPoints);

                // Draw trace2
                if (m_meas.GateViewTraceHolder.EnableUnseenTrace)
                {
                    // The second gate trace is shown only while the holder enables the unseen
                    // trace, and it is switched off otherwise.
                    m_gateResult.m_gateGraph.Traces[1].On = true;

                    m_gateResult.m_gateGraph.Traces[1].Update(m_meas.GateViewTraceHolder.TraceIndex, m_meas.GateViewTraceHolder.UnseenTrace, m_meas.GateViewTraceHolder.DataAmount, m_meas.GateViewTraceHolder.DataAmount);

                }
                else
                {
                    m_gateResult.m_gateGraph.Traces[1].On = false;
                }
            }

            // The three result controls update on every call, whichever layout is visible.
            m_RfSpectrumControl.UpdateResults();
            m_rfEnvelopeControl.UpdateResults();
            m_MetricsControl.UpdateResults();

            if (m_gateView.Value)
            {
                m_gateResult.m_gateGraph.Refresh(RefreshType.ImmediateDraw);
                m_gateResult.m_gateGraph.Invalidate(false);
            }
        }
        #endregion BTE ResultIndicate/UpdateResults/EventHandlers

        #region ConnectEvents
        /// <summary>
        /// Subscribes the child controls and the marker handler, then routes changes of ViewSelect
        /// and GateView to ViewChanged, which rebuilds the layout.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_rfEnvelopeControl.ConnectEvents();
            m_RfSpectrumControl.ConnectEvents();
            m_MetricsControl.ConnectEvents();
            m_MarkerUIHandler.ConnectEvents();
            m_ViewSelect.AfterValueChanged += new EventHandler(ViewChanged);
            m_gateView.AfterValueChanged += new EventHandler(ViewChanged);
        }

        protected override void DisconnectEvents()
        {
            if (m_rfEnvelopeControl != null)
            {
                m_rfEnvelopeControl.DisconnectEvents();
            }

            if (m_RfSpectrumControl != null)
            {
                m_RfSpectrumControl.DisconnectEvents();
            }

            if (m_MetricsControl != null)
            {
                m_MetricsControl.DisconnectEvents();
            }

            if (m_MarkerUIHandler != null)
            {
                m_MarkerUIHandler.DisconnectEvents();
            }
            // Removing a freshly created delegate works because delegates with the same target and
            // method compare equal.
            m_ViewSelect.AfterValueChanged -= new EventHandler(ViewChanged);
            m_gateView.AfterValueChanged -= new EventHandler(ViewChanged);
            base.DisconnectEvents();
        }

        private void ViewChanged(object sender, EventArgs e)
        {
            // Queued through SafeBeginInvoke, so the rebuild runs outside the parameter's change
            // event. UpdateLayout must precede SwitchView so the new layout exists before a window
            // is selected.
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                UpdateLayout();
                SwitchView((ViewSelect)m_ViewSelect.Value);
            }));
        }

        /// <summary>
        /// Refreshes the results the chosen view shows, then selects window 3 and runs
        /// WindowChanged. That raises ResultWindowChanged if the active graph now differs from
        /// before.
        /// </summary>
        private void SwitchView(ViewSelect view)
        {
            lock (m_DisplaySync)
            {
                switch (view)
                {
                    case ViewSelect.Ibsp:
                        m_rfEnvelopeControl.UpdateResults();
                        break;

                    case ViewSelect.BluetoothDirection:
                        UpdateView();
                        break;
                }
                this._activeView.SelectedWindow = 3;
                WindowChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised by WindowChanged when the active graph switches between the envelope graph (1)
        /// and the spectrum graph (3).
        /// </summary>
        public event EventHandler ResultWindowChanged;
        public RfEnvelopeControl RfEnvelopeControl
        {
            get
            {
                return m_rfEnvelopeControl;
            }
        }
        public RfSpectrumControl RfSpectrumControl
        {
            get
            {
                return m_RfSpectrumControl;
            }
        }

        /// <summary>
        /// Maps the active view's current window to a number: 1 for the envelope graph, 3 for the
        /// spectrum graph. Any other window, such as the metrics or gate control, leaves
        /// m_currentWindow unchanged and raises nothing. For example, moving from spectrum to
        /// envelope changes 3 to 1 and raises ResultWindowChanged once; selecting the envelope
        /// again raises nothing.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            int currentWindow = this.m_currentWindow;
            if (this._activeView.CurrentWindow == m_rfEnvelopeControl)
            {
                this.m_currentWindow = 1;
            }
            else if (this._activeView.CurrentWindow == m_RfSpectrumControl)
            {
                this.m_currentWindow = 3;
            }
            else
            {
                return;
            }

            if (currentWindow != m_currentWindow && ResultWindowChanged != null)
            {
                ResultWindowChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDisplayValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deferred through SafeBeginInvoke, like the other parameter handlers, before the bar is
        /// touched.
        /// </summary>
        private void PassFail_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate 
			{
				UpdatePassFailOnMeasbar();
			})); 
        }

        /// <summary>
        /// CellAB shows FAIL when limit testing is on and the calculated limits failed, and PASS
        /// when it is on and they did not. When limit testing is off, the cell is blank whatever
        /// the failure flag holds.
        /// </summary>
        private void UpdatePassFailOnMeasbar()
        {
            if (m_LimitTestState.Value)
            {
                if (m_CalcClimitsFail.Value)
                {
                    m_measBar.CellAB = "FAIL";
                }
                else
                {
                    m_measBar.CellAB = "PASS";
                }
            }
            else
            {
                m_measBar.CellAB = " ";
            }
        }

        #endregion ConnectEvents

        void AcpMeasViewContainer_Load(object sender, EventArgs e)
        {
        }

        #region Gate View

        /// <summary>
        /// Hooks GateState through the EventConnectionManager and calls the handler once, so the
        /// gate cell matches the current state at once. Nothing is subscribed when the parameter is
        /// missing or not boolean.
        /// </summary>
        protected virtual void SubscribeEvents()
        {
            IBooleanParameter gateState = m_data["GateState"] as IBooleanParameter;
            if (gateState != null)
            {
                EventConnectionManager.Add(gateState, new EventHandler(OnGateStateValueChanged));
                OnGateStateValueChanged(this, null);
            }
        }

        /// <summary>
        /// The parameter is looked up again inside the deferred call, so the cell reflects its
        /// value when the call runs: "Gate: LO" while gating is on, and empty otherwise.
        /// </summary>
        private void OnGateStateValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                IBooleanParameter gateState = m_data["GateState"] as IBooleanParameter;
                if (gateState != null)
                {
                    if (gateState.Value)
                    {
                        this.m_measBar.CellA1 = "Gate: LO";
                    }
                    else
                    {
                        this.m_measBar.CellA1 = "";
                    }
                }
            }));
        }

        #endregion Gate View
    }
}
