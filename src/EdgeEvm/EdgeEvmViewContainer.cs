namespace Agilent.SA.Measurements.EdgeEvm
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utils;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    /// <summary>
    /// The EDGE EVM screen. It shows one of three views according to the "ViewSwitch" parameter:
    /// the I/Q polar view (metrics and polar graph), the I/Q error view (magnitude error, phase
    /// error and EVM vs symbol graphs with the error metrics) and the demodulated bits view. The
    /// views keep their result controls in this container, so the scale menus, the marker handler
    /// and the result drawing all reach the same instances.
    /// </summary>
    [DesignerCategory("")]
    public class EdgeEvmViewContainer : MeasurementViewContainer
    {
        private EdgeEvmMeasurement m_parentMeas;
        private IDataDictionary m_data;
        private GsmMeasBar m_measBar;
        private EdgeEvmMarkerUIHandler m_markerUiHandler;

        private IEnumParameter m_viewSwitch;
        private IBooleanParameter m_limitTest;
        private SAListParameterArray<double> m_traceArray;

        private PolarView m_polarView;
        private IqErrorView m_iqErrorView;
        private DemodBitsView m_demodBitsView;

        /// <summary>
        /// Set by a view switch or a setting the views read only when drawing, and consumed by
        /// DrawResults, which then draws the shown view even without new results.
        /// </summary>
        private volatile bool m_statusForUpdate;

        /// <summary>
        /// Keys are MarkerTrace values and values are the graphs of those traces; the max and min
        /// hold traces sit on the graph of their error. Filled once, by CreateGraphTable.
        /// </summary>
        private Hashtable m_graphToMarkerTable = new Hashtable();

        /// <summary>
        /// The views must exist before the graph table, and the table before the marker handler,
        /// which sets up every graph in it. The view is switched last, once the handler exists.
        /// </summary>
        public EdgeEvmViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo defPanel)
            : base(theMeas, parentView)
        {
            m_parentMeas = (EdgeEvmMeasurement)theMeas;
            m_data = m_parentMeas.DataDictionary;
            InitializeComponent();
            InitializeDataObjects();

            m_measBar = new GsmMeasBar(m_parentMeas);
            // The pass/fail cell starts blank until the first result fills it.
            m_measBar.UseCellAB = true;
            m_measBar.CellAB = " ";
            Controls.Add(m_measBar);
            MeasurementBar = m_measBar;
            UpdateAssociations();
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);

            CreateViews();
            CreateGraphTable();
            m_markerUiHandler = new EdgeEvmMarkerUIHandler(m_parentMeas, this, m_parentMeas.MarkerDataHandler);
            SwitchView();
            TerminationProvider = new SOAppsTerminationProvider(m_data);
            DefaultPanel = defPanel;
        }

        private void InitializeComponent()
        {
            this.Name = "EdgeEvmViewContainer";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_measBar != null)
                {
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                    m_measBar = null;
                }
                foreach (Control view in new Control[] { m_polarView, m_iqErrorView, m_demodBitsView })
                {
                    if (view != null)
                        view.Dispose();
                }
                m_polarView = null;
                m_iqErrorView = null;
                m_demodBitsView = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeDataObjects()
        {
            m_viewSwitch = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            EventConnectionManager.Add(m_viewSwitch, ViewSwitch_ValueChanged);
            m_limitTest = m_data.SafeGet<IBooleanParameter>("LimistTest");
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("TraceArray");

            // The limit test and the hold traces are read by the views only when they draw.
            EventConnectionManager.Add(m_limitTest, Redraw_ValueChanged);
            EventConnectionManager.Add(m_data.SafeGet<IBooleanParameter>("MaxHoldState"), Redraw_ValueChanged);
            EventConnectionManager.Add(m_data.SafeGet<IBooleanParameter>("MinHoldState"), Redraw_ValueChanged);
        }

        /// <summary>
        /// Each view puts its result controls into this container as it is made. The controls
        /// are then bound to the measurement's results: the error graphs to their trace, max hold
        /// and min hold trace (EVM 0, 10 and 13; magnitude error 1, 11 and 14; phase error 2, 12
        /// and 15).
        /// </summary>
        private void CreateViews()
        {
            m_polarView = new PolarView(m_parentMeas, this);
            m_polarView.ViewName = "I/Q Polar";
            m_iqErrorView = new IqErrorView(m_parentMeas, this);
            m_iqErrorView.ViewName = "I/Q Error";
            m_demodBitsView = new DemodBitsView(m_parentMeas, this);
            m_demodBitsView.ViewName = "Demod Bits";

            PolarGraph.InitializeParameters(m_data);
            PolarMetrics.InitializeParameters(m_data);
            EvmVsSymbolGraph.InitializeParameters(m_data, 0, 10, 13);
            MagErrorVsSymbolGraph.InitializeParameters(m_data, 1, 11, 14);
            PhaseErrorVsSymbolGraph.InitializeParameters(m_data, 2, 12, 15);
            IqErrorMetrics.InitializeParameters(m_data);
            DemodBitsTableAndMetrics.InitializeParameters(m_data);
            // Their parameter events (scales, symbol dots, units, theme) act from now on.
            foreach (ResultControl control in new ResultControl[] { PolarGraph, PolarMetrics, EvmVsSymbolGraph, MagErrorVsSymbolGraph, PhaseErrorVsSymbolGraph, IqErrorMetrics, DemodBitsTableAndMetrics })
                control.DoConnectEvents();

            // The error graphs and their metrics in two rows of two, in the order the view adds them.
            m_iqErrorView.AddLayout("Quad", LayoutType.Quad, new System.Collections.Generic.List<Control> { MagErrorVsSymbolGraph, PhaseErrorVsSymbolGraph, EvmVsSymbolGraph, IqErrorMetrics });
            m_iqErrorView.ActiveLayout("Quad", 1);

            AddView(m_polarView);
            AddView(m_iqErrorView);
            AddView(m_demodBitsView);
        }

        private void CreateGraphTable()
        {
            m_graphToMarkerTable.Add(MarkerTrace.IqPolar, PolarGraph.IqPolarGraph);
            m_graphToMarkerTable.Add(MarkerTrace.Evm, EvmVsSymbolGraph.IqErrorVsSymbolGraph);
            m_graphToMarkerTable.Add(MarkerTrace.MaxEvm, EvmVsSymbolGraph.IqErrorVsSymbolGraph);
            m_graphToMarkerTable.Add(MarkerTrace.MinEvm, EvmVsSymbolGraph.IqErrorVsSymbolGraph);
            m_graphToMarkerTable.Add(MarkerTrace.MagError, MagErrorVsSymbolGraph.IqErrorVsSymbolGraph);
            m_graphToMarkerTable.Add(MarkerTrace.MaxMagError, MagErrorVsSymbolGraph.IqErrorVsSymbolGraph);
            m_graphToMarkerTable.Add(MarkerTrace.MinMagError, MagErrorVsSymbolGraph.IqErrorVsSymbolGraph);
            m_graphToMarkerTable.Add(MarkerTrace.PhaseError, PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph);
            m_graphToMarkerTable.Add(MarkerTrace.MaxPhaseError, PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph);
            m_graphToMarkerTable.Add(MarkerTrace.MinPhaseError, PhaseErrorVsSymbolGraph.IqErrorVsSymbolGraph);
        }

        private void SwitchView()
        {
            switch ((ViewSelectType)m_viewSwitch.Value)
            {
                case ViewSelectType.ViewEvmIQError:
                    ActiveView(m_iqErrorView);
                    break;
                case ViewSelectType.ViewEvmDemodBits:
                    ActiveView(m_demodBitsView);
                    break;
                default:
                    ActiveView(m_polarView);
                    break;
            }
            SetStatusForUpdate();
        }

        #region Hard keys

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EdgeEvmXScalePanelInfo), new object[] { this }));
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EdgeEvmAmplitudeYScalePanelInfo), new object[] { this }));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo)));
        }

        protected override void ProcessMarkerKey()
        {
            m_markerUiHandler.MarkerHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            m_markerUiHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new object[] { m_parentMeas }));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EdgeEvmViewDisplayPanelInfo), new object[] { this }));
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { _dataDictionary, true, true, true }));
        }

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo), new object[] { _dataDictionary, "m_isPausing", 3273, 3290 }));
        }

        #endregion

        #region Scale menus

        /// <summary>
        /// The error graph the selected window of the I/Q error view shows ("EvmWindow",
        /// "MagErrorWindow", "PhaseErrorWindow"), or null where no error graph is selected.
        /// </summary>
        private string SelectedErrorGraph()
        {
            if ((ViewSelectType)m_viewSwitch.Value != ViewSelectType.ViewEvmIQError || CurrentView == null)
                return null;
            object window = CurrentView.CurrentWindow;
            if (window == EvmVsSymbolGraph)
                return "EvmWindow";
            if (window == MagErrorVsSymbolGraph)
                return "MagErrorWindow";
            if (window == PhaseErrorVsSymbolGraph)
                return "PhaseErrorWindow";
            return null;
        }

        /// <summary>
        /// Points the X scale keys at the selected error graph's scale; with no error graph
        /// selected the keys are hidden.
        /// </summary>
        public void UpdateXScaleContext(EdgeEvmXScalePanelInfo xScale)
        {
            string graph = SelectedErrorGraph();
            xScale.RefValue.Visible = xScale.ScalePerDiv.Visible = xScale.RefPosition.Visible = xScale.AutoScaling.Visible = graph != null;
            if (graph == null)
                return;
            xScale.RefValue.SelectedDataParameter = m_data.SafeGet<IParameter>("XScaleRef" + graph);
            xScale.ScalePerDiv.SelectedDataParameter = m_data.SafeGet<IParameter>("XScaleDiv" + graph);
            xScale.RefPosition.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XScaleRefPos" + graph);
            xScale.AutoScaling.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XScaleAuto" + graph);
        }

        /// <summary>
        /// Points the Y scale keys at the selected error graph's scale; with no error graph
        /// selected the keys are hidden.
        /// </summary>
        public void UpdateYScaleContext(EdgeEvmAmplitudeYScalePanelInfo yScale)
        {
            string graph = SelectedErrorGraph();
            yScale.RefValue.Visible = yScale.ScalePerDiv.Visible = yScale.RefPosition.Visible = yScale.AutoScaling.Visible = graph != null;
            if (graph == null)
                return;
            yScale.RefValue.SelectedDataParameter = m_data.SafeGet<IParameter>("YScaleRef" + graph);
            yScale.ScalePerDiv.SelectedDataParameter = m_data.SafeGet<IParameter>("YScaleDiv" + graph);
            yScale.RefPosition.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("YScaleRefPos" + graph);
            yScale.AutoScaling.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("YScaleAuto" + graph);
        }

        #endregion

        #region Result drawing

        private void SetStatusForUpdate()
        {
            m_statusForUpdate = true;
        }

        /// <summary>The read clears the flag, so each set draws once.</summary>
        private bool GetStatusForUpdate()
        {
            bool status = m_statusForUpdate;
            m_statusForUpdate = false;
            return status;
        }

        /// <summary>
        /// Under the measurement's lock, the shown view's controls take the new results and are
        /// refreshed ("TraceResults" for the graphs, "ScalarResults" for the metrics); the
        /// markers are updated on every pass.
        /// </summary>
        protected override void DrawResults()
        {
            lock (m_parentMeas.SyncRoot)
            {
                bool measured = m_parentMeas.GetStatusForUpdate();
                bool viewUpdated = GetStatusForUpdate();
                if (measured || viewUpdated)
                {
                    UpdatePassFail();
                    EventArgs args = EventArgs.Empty;
                    RefreshEventArgs traces = new RefreshEventArgs("TraceResults");
                    RefreshEventArgs scalars = new RefreshEventArgs("ScalarResults");
                    switch ((ViewSelectType)m_viewSwitch.Value)
                    {
                        case ViewSelectType.ViewEvmIQError:
                            foreach (IqErrorGraphHandler handler in new[] { MagErrorVsSymbolGraph.IqErrorGraphHandler, PhaseErrorVsSymbolGraph.IqErrorGraphHandler, EvmVsSymbolGraph.IqErrorGraphHandler })
                            {
                                handler.OnTraceDataUpdate(this, args);
                                handler.OnRefresh(this, traces);
                            }
                            IqErrorMetrics.OnTraceDataUpdate(this, args);
                            IqErrorMetrics.OnRefresh(this, scalars);
                            break;
                        case ViewSelectType.ViewEvmDemodBits:
                            DemodBitsTableAndMetrics.OnTraceDataUpdate(this, args);
                            DemodBitsTableAndMetrics.OnRefresh(this, scalars);
                            break;
                        default:
                            PolarGraph.OnTraceDataUpdate(this, args);
                            PolarMetrics.OnTraceDataUpdate(this, args);
                            // The graph's refresh is direct, so it is queued behind the update it draws.
                            ControlsHelper.SafeBeginInvoke(this, delegate
                            {
                                PolarGraph.OnRefresh(this, traces);
                                PolarMetrics.OnRefresh(this, scalars);
                            });
                            break;
                    }
                }
                m_markerUiHandler.UpdateMarkers();
            }
        }

        /// <summary>
        /// With the limit test on, the cell shows FAIL when any limit's verdict (trace 25) is 1,
        /// else PASS; with it off the cell is blank.
        /// </summary>
        private void UpdatePassFail()
        {
            if (!m_limitTest.Value)
            {
                m_measBar.CellAB = " ";
                return;
            }
            ListValue verdicts = m_traceArray[25].Value;
            bool fail = false;
            for (int i = 0; verdicts != null && i < verdicts.Length; i++)
            {
                if (Convert.ToDouble(verdicts[i]) == 1)
                    fail = true;
            }
            m_measBar.CellAB = fail ? "FAIL" : "PASS";
        }

        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(SwitchView));
        }

        private void Redraw_ValueChanged(object sender, EventArgs e)
        {
            SetStatusForUpdate();
        }

        #endregion

        #region Result controls

        /// <summary>The marker trace of each graph, as the marker handler reads it.</summary>
        public Hashtable GraphToMarkerTable
        {
            get { return m_graphToMarkerTable; }
        }

        public PolarGraph PolarGraph { get; set; }
        public PolarMetrics PolarMetrics { get; set; }
        public EvmVsSymbolGraph EvmVsSymbolGraph { get; set; }
        public MagErrorVsSymbolGraph MagErrorVsSymbolGraph { get; set; }
        public PhaseErrorVsSymbolGraph PhaseErrorVsSymbolGraph { get; set; }
        public IqErrorMetrics IqErrorMetrics { get; set; }
        public DemodBitsTableAndMetrics DemodBitsTableAndMetrics { get; set; }

        #endregion
    }
}
