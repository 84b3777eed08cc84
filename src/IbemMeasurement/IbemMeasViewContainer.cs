/*
 * Builds and drives the measurement's display: a measurement bar, a gate graph, RF envelope and RF
 * spectrum graphs, and a metrics panel, stacked in row layouts chosen from the view-select and
 * gate-view parameters. The constructor reads the data-dictionary parameters, creates the child
 * controls and builds the first layout, in that order, because the layout step reads both the
 * parameters and the controls. Parameter-change handlers marshal onto the UI thread, rebuild or
 * resize the layout, and write pass/fail and gate text into the measurement bar. DrawResults and
 * SwitchView share one lock, so results are never pushed into the graphs by both paths at once.
 * Hardkey overrides open this measurement's soft panels and route marker keys to a marker UI
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Display.Interop;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using Agilent.SA.IO.SA;
using Agilent.SA.Graph.DrawEngine;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    /// <summary>
    /// View container for the measurement. Child controls are owned here: they are created in
    /// Initialize and disposed, then set to null, in Dispose.
    /// </summary>
    [DesignerCategory("")]
    public class IbemMeasViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Layout keys. Each one both names a cached layout in UpdateLayout and selects the
        /// row-height split in SetSize, so the two places must use the same strings.
        /// </summary>
        protected const string SpectrumGateLayout = "SpectrumGateLayout";
        protected const string EnvelopeGateLayout = "EnvelopeGateLayout";
        protected const string SpectrumNoGateLayout = "SpectrumNoGateLayout";
        protected const string EnvelopeNoGateLayout = "EnvelopeNoGateLayout";

        #region Public Events
        /// <summary>
        /// Raised on every DrawResults pass, whether or not new results were drawn.
        /// </summary>
        public event EventHandler TraceRefreshed;
        /// <summary>
        /// Raised only when WindowChanged moves the current window between the envelope graph (1)
        /// and the spectrum graph (3).
        /// </summary>
        public event EventHandler ResultWindowChanged;
        #endregion Public Events

        #region Private Fields
        protected BtTerminationProvider m_soAppsTerminationProvider;
        private IbemMeasurement m_meas;
        /// <summary>
        /// Starts at 3, the value WindowChanged gives for the spectrum graph.
        /// </summary>
        private int m_currentWindow = 3;
        private IDataDictionary m_data;
        private SweptBTMeasBar m_measBar;
        private IbemMarkerUIHandler m_MarkerUIHandler;
        /// <summary>
        /// Key of the layout last activated by UpdateLayout. SetSize switches on it, so it must be
        /// set before SetSize runs.
        /// </summary>
        private string _currentLayoutName;

        private RfEnvelopeControl m_rfEnvelopeControl = null;
        public RfEnvelopeControl RfEnvelopeControl
        {
            get
            {
                return m_rfEnvelopeControl;
            }
        }
        private RfSpectrumControl m_RfSpectrumControl = null;
        public RfSpectrumControl RfSpectrumControl
        {
            get
            {
                return m_RfSpectrumControl;
            }
        }

        public int CurrentWindow
        {
            get
            {
                return this.m_currentWindow;
            }
        }

        private MetricsControl m_MetricsControl = null;

        private IBooleanParameter m_gateView;
        private CommonGateResultControl m_gateResult = null;
        private IEnumParameter m_ViewSelect;

        InternalPreampPanel m_intPreampPanel = null;

        private IBooleanParameter m_CalcClimitsFail;

        private IBooleanParameter m_LimitTestState;

        private IEnumParameter m_MeasMethod;

        /// <summary>
        /// Lock shared by DrawResults and SwitchView, so the graphs are updated from one path at a
        /// time.
        /// </summary>
        object m_DisplaySync = new object();

        #endregion Private Fields

        #region Constructors

        public IbemMeasViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // The cast throws if a different measurement type is passed in. Every later member
            // assumes m_meas is set.
            m_meas = (IbemMeasurement)theMeas;
            m_data = theMeas.DataDictionary;
            // InitializeComponent comes before Initialize because it creates the measurement bar
            // that the gate and pass/fail handlers write into.
            InitializeComponent();
            Initialize();
            SubscribeEvents();
            // The frequency panel is the default soft panel, built with the same arguments
            // ProcessFrequencyKey uses.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FrequencyPanelInfo), new object[] { m_data, m_meas });
            IsDynamic = true;
        }

        #endregion Constructors

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_measBar != null)
                {
                    // The bar's active-function selection is cleared before the bar is disposed.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                    m_measBar = null;
                }

              
                if (m_MarkerUIHandler != null)
                {
                    // The marker handler is not a control, so it is disconnected from its events
                    // rather than disposed.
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
            // The base dispose runs last, after every child this class created has been released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the measurement bar, sets the control's size and name, and wires its value-changed
        /// events. It then hooks GateState and runs the gate handler once, so the gate cell shows
        /// the current state before any change arrives.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            CreateMeasurementBar();
            SuspendLayout();

            // IbemMeasViewContainer
            Controls.Add(m_measBar);
            Name = "AcprViewContainer";
            Size = new System.Drawing.Size(840, 608);
            ResumeLayout(false);
            MeasurementBar = m_measBar;
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            IBooleanParameter gate = m_data["GateState"] as IBooleanParameter;
            if (gate != null)
            {
                EventConnectionManager.Add(gate, (OnGateStateValueChanged));
                OnGateStateValueChanged(this, null);
            }
            UpdateAssociations();
        }

      

        protected virtual void CreateMeasurementBar()
        {
            // The bar is bound to the "MeasMethod" parameter. CellAB starts as a single space, the
            // same blank text UpdatePassFailOnMeasbar writes when limit testing is off.
            m_measBar = new SweptBTMeasBar(m_meas, "MeasMethod");
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            m_measBar.Dock = System.Windows.Forms.DockStyle.Top;
            m_measBar.CellAB = " ";
            Controls.Add(m_measBar);
            MeasurementBar = m_measBar;
            m_measBar.UseCellAB = true;
        }

        /// <summary>
        /// Order matters. Parameters are read before the displays are built, and the displays are
        /// built before UpdateLayout, which reads m_gateView and m_ViewSelect and places the
        /// controls. The marker handler comes last because it needs the container and the
        /// measurement's marker data handler.
        /// </summary>
        protected virtual void Initialize()
        {
            InitializeDataObjects();
            CreateSoftPanels();

            SetupDisplays();
            UpdateLayout();

            m_soAppsTerminationProvider = new BtTerminationProvider(m_data);
            TerminationProvider = m_soAppsTerminationProvider;

            m_MarkerUIHandler = new IbemMarkerUIHandler(m_data, this, m_meas.MarkerDataHandler);
        }

        /// <summary>
        /// Caches the parameters this view reacts to. A change to Calculate Climits Fail or
        /// LimitTestState refreshes the pass/fail cell, and a change to MeasMethod calls the
        /// trace-detector handler.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
            // These direct casts throw if the dictionary returns a parameter of another type.
            m_CalcClimitsFail = (IBooleanParameter)m_data.SafeGet("Calculate Climits Fail");
            m_LimitTestState = (IBooleanParameter)m_data.SafeGet("LimitTestState");

            m_MeasMethod = (IEnumParameter)(m_data.SafeGet("MeasMethod"));

            EventConnectionManager.Add(m_CalcClimitsFail, PassFail_ValueChanged);
            EventConnectionManager.Add(m_LimitTestState, PassFail_ValueChanged);
            EventConnectionManager.Add(m_MeasMethod, OnTraceDetectorPanelActive);
            // Uses the indexer with "as", so m_gateView is null if GateView is missing or not
            // boolean. UpdateLayout and UpdateView dereference it without a check.
            m_gateView = m_data["GateView"] as IBooleanParameter;
        }

        
        private void CreateSoftPanels()
        {
            // The preamp panel is created here and disposed in Dispose.
            m_intPreampPanel = new InternalPreampPanel(m_data);
            SetSoftPanelAutoControl(true);
        }

        protected virtual void SetupDisplays()
        {
            SetupCommonDisplays();
            CreateIbemGraphResult();
        }

        /// <summary>
        /// Switches to the splitter layout and creates the gate result graph with fixed axes: X
        /// from 0 to 1000 and Y from -100 to 0.
        /// </summary>
        protected void SetupCommonDisplays()
        {
            // Use default layout
            UseSplitterLayout();
            m_gateResult = new CommonGateResultControl(m_data);
            m_gateResult.Name = "m_gateResultControl";
            m_gateResult.m_gateGraph.SetUpXRange(0, 1000);
            m_gateResult.m_gateGraph.SetUpYRange(-100, 0);
           
        }


        /// <summary>
        /// All three graph and metrics controls read from the same data dictionary. Later code
        /// calls them without null checks, so this must run before UpdateView, SwitchView or
        /// ConnectEvents.
        /// </summary>
        protected virtual void CreateIbemGraphResult()
        {
            m_rfEnvelopeControl = new RfEnvelopeControl(m_data);
            m_RfSpectrumControl = new RfSpectrumControl(m_data);
            m_MetricsControl = new MetricsControl(m_data);
        }

        /// <summary>
        /// Chooses a layout from GateView and ViewSelect. Each layout is built only once: the
        /// renderer list is filled and passed to AddLayout only when FindLayout does not yet know
        /// the name. On later calls the cached layout is just reactivated. A ViewSelect value other
        /// than envelope or spectrum changes nothing, but SetSize still runs with the previous
        /// layout name.
        /// </summary>
        protected virtual void UpdateLayout()
        {
            List<Control> renderers = new List<Control>();
            IBooleanParameter gateView = m_data.SafeGet<IBooleanParameter>("GateView");
            if (m_gateView.Value)
            {
               switch ((ViewSelect)m_ViewSelect.Value)
                {
                    case ViewSelect.RfEnvelope:
                        _currentLayoutName = EnvelopeGateLayout;
                        if (!FindLayout(_currentLayoutName))
                        {
                            renderers.Add(m_rfEnvelopeControl);
                            renderers.Add(m_MetricsControl);
                            AddLayout(_currentLayoutName, LayoutType.TwoEqualRows, renderers);
                        }
                        // The second argument passed to ActiveLayout is 1 for the two-row layouts
                        // and 2 for the three-row gated spectrum layout.
                        ActiveLayout(_currentLayoutName, 1);
                        break;
                    case ViewSelect.RfSpectrum:
                        _currentLayoutName = SpectrumGateLayout;
                        if (!FindLayout(_currentLayoutName))
                        {
                            // With gating on, the spectrum view gets three rows: the gate graph on
                            // top, then the spectrum graph, then metrics.
                            renderers.Add(m_gateResult);
                            renderers.Add(m_RfSpectrumControl);
                            renderers.Add(m_MetricsControl);
                            AddLayout(_currentLayoutName, LayoutType.ThreeEqualRows, renderers);
                        }
                        ActiveLayout(_currentLayoutName, 2);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch ((ViewSelect)m_ViewSelect.Value)
                {
                    // With gating off, the envelope view uses the same layout key and the same two
                    // controls as the gated envelope case.
                    case ViewSelect.RfEnvelope:
                        _currentLayoutName = EnvelopeGateLayout;
                        if (!FindLayout(_currentLayoutName))
                        {
                            renderers.Add(m_rfEnvelopeControl);
                            renderers.Add(m_MetricsControl);
                            AddLayout(_currentLayoutName, LayoutType.TwoEqualRows, renderers);
                        }
                        ActiveLayout(_currentLayoutName, 1);
                        break;
                    case ViewSelect.RfSpectrum:
                        _currentLayoutName = SpectrumNoGateLayout;
                        if (!FindLayout(_currentLayoutName))
                        {
                            renderers.Add(m_RfSpectrumControl);
                            renderers.Add(m_MetricsControl);
                            AddLayout(_currentLayoutName, LayoutType.TwoEqualRows, renderers);
                        }
                        ActiveLayout(_currentLayoutName, 1);
                        break;
                    default:
                        break;
                }
            }
            // Sizes the controls for the layout just chosen.
            SetSize();
        }

        /// <summary>
        /// Splits the client height among the rows of the current layout. Widths always fill the
        /// client width, and the metrics row takes whatever height remains, so the rows add up
        /// exactly despite truncation.
        /// </summary>
        protected override void SetSize()
        {
            int width; int height_tr;
            width = ViewClientSize.Width; height_tr = ViewClientSize.Height;
            int height_m;
            int height_d;

            switch (_currentLayoutName)
            {
                case SpectrumGateLayout:
                    {
                        // Worked example for the gated spectrum layout, with a client height of
                        // 1000: the gate graph gets 300, the spectrum graph gets (1000-300)*0.62 =
                        // 434, and metrics get 1000-300-434 = 266.
                        height_tr = (int)(height_tr * 0.3);
                        height_m = (int)((ViewClientSize.Height - height_tr) * 0.62);
                        if (m_gateResult != null)
                        {
                            m_gateResult.DesiredSize = new System.Drawing.Size(width, height_tr);
                        }
                        if (m_RfSpectrumControl != null)
                        {
                            m_RfSpectrumControl.DesiredSize = new System.Drawing.Size(width, height_m);
                        }
                        if (m_MetricsControl != null)
                        {
                            m_MetricsControl.DesiredSize = new System.Drawing.Size(width, ViewClientSize.Height - height_tr - height_m);
                        }
                        break;
                    }
                case SpectrumNoGateLayout:
                    {
                        // Without the gate row the graph takes 62%. At a height of 1000, the
                        // spectrum graph gets 620 and metrics get 380.
                        height_m = (int)(height_tr * 0.62);
                        if (m_RfSpectrumControl != null)
                        {
                            m_RfSpectrumControl.DesiredSize = new System.Drawing.Size(width, height_m);
                        }
                        if (m_MetricsControl != null)
                        {
                            m_MetricsControl.DesiredSize = new System.Drawing.Size(width, ViewClientSize.Height - height_m);
                        }
                        break;
                    }
                case EnvelopeGateLayout:
                    {
                        // The envelope layouts use the same 62/38 split as the ungated spectrum
                        // layout.
                        height_d = (int)(height_tr * 0.62);
                        if (m_rfEnvelopeControl != null)
                        {
                            m_rfEnvelopeControl.DesiredSize = new System.Drawing.Size(width, height_d);
                        }
                        if (m_MetricsControl != null)
                        {
                            m_MetricsControl.DesiredSize = new System.Drawing.Size(width, ViewClientSize.Height - height_d);
                        }
                        break;
                    }
                case EnvelopeNoGateLayout:
                    {
                        height_d = (int)(height_tr * 0.62);
                        if (m_rfEnvelopeControl != null)
                        {
                            m_rfEnvelopeControl.DesiredSize = new System.Drawing.Size(width, height_d);
                        }
                        if (m_MetricsControl != null)
                        {
                            m_MetricsControl.DesiredSize = new System.Drawing.Size(width, ViewClientSize.Height - height_d);
                        }
                        break;
                    }
            }

            // The desired sizes set above take effect only when the base class lays out the rows
            // here. An unmatched layout name skips straight to this call.
            SizeLayout(); // MeasurementViewContainer's
        }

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

        /// <summary>
        /// Unlike the amplitude, span and bandwidth handlers, this one does not call the base
        /// handler. It only opens the frequency panel with the base class's data dictionary and
        /// measurement.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Show Freq softpanel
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
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IbemSweepControlPanelInfo)));
        }

        protected override void ProcessInputOutputKey()
        {
            // The measurement configuration decides the key state passed to the I/O panel: UseBoth
            // when Ampcor is supported, otherwise UseNone.
            if (m_meas.MeasConfig.SupportAmpcor)
            {          
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[]
            {
                this, KeyState.UseBoth
            }));
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), new object[]
            {
                this, KeyState.UseNone
            }));
            }
        }

        protected override void ProcessTriggerKey()
        {
            // The trigger panel receives the data dictionary followed by three true flags.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { m_data, true,true,true }));
        }

        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), new object[] { this }, 1));
        }

        #region Marker HardKeys processing
        protected override void ProcessMarkerKey()
        {
            base.ProcessMarkerKey();
            // After the base handling, the marker UI handler decides which marker panel to show.
            m_MarkerUIHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            // The Next Marker key opens a blank panel titled with the Marker To resource, instead
            // of using the marker handler.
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
        #endregion

        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel)));
        }



        protected override void ProcessTraceKey()
        {
            // The trace panel gets OnTraceDetectorPanelActive as a callback, so it can set help
            // contexts and the detector state when it becomes active.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo), new object[] { new EventHandler(OnTraceDetectorPanelActive) }));

        }


        /// <summary>
        /// Runs both as the trace panel's activation callback and when MeasMethod changes. It does
        /// work only when the sender is a TraceDetectorPanelInfo.
        /// </summary>
        private void OnTraceDetectorPanelActive(object sender, EventArgs ea)
        {
            TraceDetectorPanelInfo soft_panel = sender as TraceDetectorPanelInfo;
            if(soft_panel != null)
            {
                soft_panel.HelpContext = 6048;
                soft_panel.ClearWriteInfo.HelpContext = 42171;
                soft_panel.AverageInfo.HelpContext = 42171;
                soft_panel.MaxHoldInfo.HelpContext = 42171;
                soft_panel.MinHoldInfo.HelpContext = 42171;

                soft_panel.BindHelpContext(                
                            new int[]
                            {
                                42174,
                                42174,
                                42174,
                                42174,
                                42174,
                                42174
                            });

                // The detector control is enabled only when the measure method is something other
                // than GatedCW.
                soft_panel.DetectorType.UserEnabled = true;
                soft_panel.DetectorType.Enabled = false;
                if ((BluetoothEnums.MeasureMethod)m_MeasMethod.Value == BluetoothEnums.MeasureMethod.GatedCW)
                {
                    soft_panel.DetectorType.Enabled = false;
                }
                else
                {
                    soft_panel.DetectorType.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Pushes new results to the graphs only when the measurement has flagged them. The flag is
        /// cleared under the lock, so the next draw skips the update until the measurement sets it
        /// again.
        /// </summary>
        protected override void DrawResults()
        {
            base.DrawResults();
            lock (m_DisplaySync)
            {
                if (m_meas.ResultsUpdated == true)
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
        /// Refreshes the gate graph when gate view is on and a gate trace exists, then updates the
        /// spectrum, envelope and metrics controls. The gate graph is redrawn at the end only if
        /// gate view is on.
        /// </summary>
        public void UpdateView()
        {
            if (m_gateView.Value == true && m_meas.GateViewTraceHolder.Trace != null)
            {
                m_gateResult.m_gateGraph.SweepTime = m_meas.GateViewTraceHolder.SweepTime;
                // The selected trace gets the holder's data amount and number of valid points.
                m_gateResult.m_gateGraph.SelectedTraceData.Update(m_meas.GateViewTraceHolder.TraceIndex, m_meas.GateViewTraceHolder.Trace, m_meas.GateViewTraceHolder.DataAmount, m_meas.GateViewTraceHolder.NumberOfValidPoints);
                if (m_meas.GateViewTraceHolder.EnableUnseenTrace == true)
                {
                    m_gateResult.m_gateGraph.Traces[1].On = true;
                    // The second gate trace is shown only while the holder enables it. It is
                    // passed DataAmount for both counts.
                    m_gateResult.m_gateGraph.Traces[1].Update(m_meas.GateViewTraceHolder.TraceIndex, m_meas.GateViewTraceHolder.UnseenTrace, m_meas.GateViewTraceHolder.DataAmount, m_meas.GateViewTraceHolder.DataAmount);
                }
                else
                {
                    m_gateResult.m_gateGraph.Traces[1].On = false;
                }
            }
            m_RfSpectrumControl.UpdateResults();
            m_rfEnvelopeControl.UpdateResults();
            m_MetricsControl.UpdateResults();
            //Update the graphs coming from measurement
            if (m_gateView.Value == true)
            {
                m_gateResult.m_gateGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Selected);
                m_gateResult.m_gateGraph.Invalidate(false);
            }
        }


        /// <summary>
        /// Connects the child controls and the marker handler, then hooks both ViewSelect and
        /// GateView to ViewChanged, so either parameter can rebuild the layout.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_rfEnvelopeControl.ConnectEvents();
            m_RfSpectrumControl.ConnectEvents();
            m_MetricsControl.ConnectEvents();
            m_MarkerUIHandler.ConnectEvents();

            m_ViewSelect.AfterValueChanged += ViewChanged;
            m_gateView.AfterValueChanged += ViewChanged;
        }

        /// <summary>
        /// Mirrors ConnectEvents in reverse. The null checks let this run after Dispose has cleared
        /// the children. The two view handlers are removed before the base class disconnects.
        /// </summary>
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

            m_ViewSelect.AfterValueChanged -= ViewChanged;
            m_gateView.AfterValueChanged -= ViewChanged;

            base.DisconnectEvents();
        }

        /// <summary>
        /// The parameter event may arrive off the UI thread, so the work is queued onto it. The
        /// layout is rebuilt before the view switch so that the update targets controls that are in
        /// the new layout.
        /// </summary>
        private void ViewChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate ()
            {
                UpdateLayout();
                SwitchView((ViewSelect)m_ViewSelect.Value);
            }));
        }

        /// <summary>
        /// Envelope, and any value not listed, refreshes only the envelope control. Spectrum runs a
        /// full UpdateView.
        /// </summary>
        private void SwitchView(ViewSelect view)
        {
            lock (m_DisplaySync)
            {
                switch (view)
                {
                    case ViewSelect.RfEnvelope:
                    default:
                        m_rfEnvelopeControl.UpdateResults();
                        break;
                    case ViewSelect.RfSpectrum:
                        UpdateView();
                        break;
                }
                // After every switch, window 3 is selected and WindowChanged is called directly,
                // so m_currentWindow and ResultWindowChanged follow the new selection.
                _activeView.SelectedWindow = 3;
                WindowChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Maps the active view's current window to 1 for the envelope graph or 3 for the spectrum
        /// graph. For any other window it returns early, leaving m_currentWindow unchanged and
        /// raising no event.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            int lastWindow = m_currentWindow;
            if (_activeView.CurrentWindow == m_rfEnvelopeControl)
            {
                m_currentWindow = 1;
            }
            else if (_activeView.CurrentWindow == m_RfSpectrumControl)
            {
                m_currentWindow = 3;
            }
            else
            {
                return;
            }
            if ((lastWindow != m_currentWindow) && (ResultWindowChanged != null))
            {
                ResultWindowChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDisplayValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Either limit parameter may change off the UI thread, so the measurement bar is updated
        /// through SafeBeginInvoke.
        /// </summary>
        private void PassFail_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate ()
            {
                UpdatePassFailOnMeasbar();
            }));
        }

        /// <summary>
        /// When limit testing is on, CellAB shows FAIL if Calculate Climits Fail is set and PASS
        /// otherwise. When limit testing is off, it shows a single space.
        /// </summary>
        private void UpdatePassFailOnMeasbar()
        {
            if (m_LimitTestState.Value == true)
            {
                if (m_CalcClimitsFail.Value == true)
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

        private void AcpMeasViewContainer_Load(object sender, EventArgs e)
        {

        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Hooks GateState when the parameter exists and runs the handler once, so the gate cell
        /// reflects the current value.
        /// </summary>
        protected virtual void SubscribeEvents()
        {
            //Gate View parameters Event registration
            IBooleanParameter gate = m_data["GateState"] as IBooleanParameter;
            if (gate != null)
            {
                EventConnectionManager.Add(gate, OnGateStateValueChanged);
                OnGateStateValueChanged(this, null);
            }
        }

        /// <summary>
        /// Re-reads GateState on the UI thread instead of trusting the sender, and shows "Gate: LO"
        /// in cell A1 while gating is on. A null sender, as in the direct calls, is fine because
        /// the sender is not read.
        /// </summary>
        private void OnGateStateValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(() =>
            {
                IBooleanParameter gate = m_data["GateState"] as IBooleanParameter;
                if (gate != null)
                {
                    if (gate.Value)
                        m_measBar.CellA1 = "Gate: LO";
                    else
                        m_measBar.CellA1 = "";
                }
            }));
        }

        #endregion Private Methods
    }
}
