/*
 * Builds and runs the display for the swept ACP measurement. The container takes the measurement's
 * data dictionary and creates a measurement bar, RF envelope, RF spectrum, metrics and gate-view
 * controls. It arranges them into a named layout chosen from the GateView and ViewSelect
 * parameters, and sizes each control as a fixed share of the client height. It sends hardware key
 * presses to soft panels or to the marker handler. Parameter change events are moved onto the UI
 * thread with SafeBeginInvoke, and DrawResults and SwitchView share one lock. Also defined here
 * are a spectral graph that draws two bar collections around its traces, and a base result control
 * with empty virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.Common;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Xsa.Base.Util;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.ParameterModel;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    using MemoryManager = Agilent.Common.MemoryManager;

    /// <summary>
    /// Measurement view container for the swept ACP measurement.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class AcpMeasViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Returns the envelope control created in CreateAcprGraphResult; it becomes null once
        /// Dispose has run with disposing true.
        /// </summary>
        public RfEnvelopeControl RfEnvelopeControl
        {
            get { return m_rfEnvelopeControl; }
        }

        /// <summary>
        /// Returns the spectrum control created in CreateAcprGraphResult; it becomes null once
        /// Dispose has run with disposing true.
        /// </summary>
        public RfSpectrumControl RfSpectrumControl
        {
            get { return m_RfSpectrumControl; }
        }

        /// <summary>
        /// Holds 1 while the envelope control is the active window and 3 while the spectrum control
        /// is; only WindowChanged changes it, and it starts at 3.
        /// </summary>
        public int CurrentWindow
        {
            get { return m_currentWindow; }
        }

        /// <summary>
        /// Raised at the end of every DrawResults pass, inside the display lock, whether or not new
        /// results were applied in that pass.
        /// </summary>
        public event EventHandler TraceRefreshed;
        /// <summary>
        /// Raised by WindowChanged only when the value of CurrentWindow actually changes, for
        /// example from 3 to 1.
        /// </summary>
        public event EventHandler ResultWindowChanged;

        /// <summary>The result windows by their number in CurrentWindow: the RF envelope 1, the spectrum 3.</summary>
        public enum WindowIndex { Rf = 1, Waveform = 2, Fft = 3 }
        /// <summary>
        /// These values reuse the WindowIndex numbers for the envelope (1) and spectrum (3)
        /// windows.
        /// </summary>
        public enum MeasViewType { RfEnv = 1, RfSpec = 3 }

        #region Constructor and Destructor
        // The soft keys are :

        // Preset, Input/Output, Frequency, Span, Amplitude, Meas
        // MeasSetup, View Display, TraceDetector, Marker, Marker To, Peak Search, Trigger, History

        protected const string SpectrumGateLayout = "SpectrumGateLayout";
        /// <summary>
        /// These names are the keys passed to FindLayout and AddLayout, and they are the cases in
        /// SetSize. UpdateLayout picks EnvelopeGateLayout for the envelope view whether gating is
        /// on or off, and SetSize sizes both envelope layouts the same way.
        /// </summary>
        protected const string EnvelopeGateLayout = "EnvelopeGateLayout";
        protected const string SpectrumNoGateLayout = "SpectrumNoGateLayout";
        protected const string EnvelopeNoGateLayout = "EnvelopeNoGateLayout";

        /// <summary>
        /// Help context ids. The first goes to the Marker To blank panel, and the rest are applied
        /// to the trace and detector panel entries in OnTraceDetectorPanelActive.
        /// </summary>
        private const int MarkerToHelpContext = 42169;
        private const int TraceHelpContext = 6048;
        private const int TraceModeHelpContext = 42171;
        private const int TraceDetectorHelpContext = 42174;

        /// <summary>
        /// Created in Initialize and also assigned to the base TerminationProvider, so both
        /// references point to the same provider.
        /// </summary>
        protected BtTerminationProvider m_soAppsTerminationProvider;

        /// <summary>
        /// Starts at 3, the spectrum window number, to match the window that SwitchView selects.
        /// </summary>
        private int m_currentWindow = 3;
        /// <summary>
        /// Lock shared by DrawResults and SwitchView, so a result refresh and a view switch never
        /// update the controls at the same time.
        /// </summary>
        private object m_DisplaySync = new object();

        /// <summary>
        /// The order of these steps matters. m_meas and m_data must be set first because
        /// InitializeComponent and Initialize both read them. The explicit cast throws
        /// InvalidCastException if theMeas is not an AcpMeasurement.
        /// </summary>
        public AcpMeasViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
            m_meas = (AcpMeasurement)theMeas;
            m_data = theMeas.DataDictionary;

            // This method is required to support the Windows.Forms Designer.
            InitializeComponent();

            // Initialize reads fields that InitializeComponent does not set up, so it must run
            // after it. It builds the parameters, displays, layout, termination provider and
            // marker handler.
            Initialize();

            // Subscribes to the gate state and sets the measurement bar's gate cell at once, which
            // needs m_measBar created earlier in InitializeComponent.
            SubscribeEvents();
            
            // The frequency panel is the first soft panel shown for this view.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FrequencyPanelInfo), m_data, m_meas);

            IsDynamic = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child controls are released only when disposing is true. Each field is set to null
            // afterwards, so a second call skips the released parts.
            if (disposing)
            {
                if (m_measBar != null)
                {
                    // The bar's selection is cleared before the bar is disposed.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                    m_measBar = null;
                }
                if (m_MarkerUIHandler != null)
                {
                    // The marker handler is only disconnected from its events, not disposed, and
                    // then the reference is dropped.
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

        #region Initialize Components
        /// <summary>
        /// Set in the constructor from the measurement passed in; most key handlers and UpdateView
        /// read its configuration and trace holders.
        /// </summary>
        private AcpMeasurement m_meas;
        private IDataDictionary m_data;
        private SweptBTMeasBar m_measBar;
        private AcpMarkerUIHandler m_MarkerUIHandler;

        /// <summary>
        /// Name of the layout last chosen by UpdateLayout; SetSize switches on it. Before the first
        /// UpdateLayout it is null, which matches no case in SetSize, so nothing is sized.
        /// </summary>
        private string _currentLayoutName;
        private RfEnvelopeControl m_rfEnvelopeControl;
        private RfSpectrumControl m_RfSpectrumControl;
        private MetricsControl m_MetricsControl;
        ////display
        private IBooleanParameter m_gateView;
        /// <summary>
        /// The gate view graph. It is placed only in SpectrumGateLayout and fed only while
        /// m_gateView is true.
        /// </summary>
        private CommonGateResultControl m_gateResult;
        //maintrace type
        private IEnumParameter m_ViewSelect;
        /// <summary>
        /// Created in CreateSoftPanels and disposed with the container.
        /// </summary>
        private InternalPreampPanel m_intPreampPanel;

        /// <summary>
        /// Together with m_LimitTestState, decides the PASS/FAIL text shown in the bar's AB cell.
        /// </summary>
        private IBooleanParameter m_CalcClimitsFail;
        private IBooleanParameter m_LimitTestState;
        private IEnumParameter m_MeasMethod;

        private void AcpMeasViewContainer_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// InitializeComponent
        /// Initializes all controls and custom graphics of this measurement.
        /// Requires that the measurement object and datadictionary objects have been previously initialized.
        /// Called by the constructor of this class.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            CreateMeasurementBar();

            this.SuspendLayout();
            this.Controls.Add(m_measBar);
            this.Name = "AcprViewContainer";
            this.Size = new Size(840, 608);
            this.ResumeLayout(false);

            // This will reparent the preview display into a tracking container
            MeasurementBar = m_measBar;//some measurement ui has measurementbar and some don't. this gives AllMeasViewContainer an object that implements IMeasurementBar
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);

            IBooleanParameter gateStateParam = m_data["GateState"] as IBooleanParameter;
            if (gateStateParam != null)
            {
                EventConnectionManager.Add(gateStateParam, OnGateStateValueChanged);
                OnGateStateValueChanged(this, null);
            }

            // this automatically creates the 2 required layouts and associate them
            UpdateAssociations();
        }

        /// <summary>
        /// CreateMeasurementBar
        /// Initializes the measurment bar shown at the top of the measurement view, including
        /// all parameters represented in the measurment bar. Any parameters that need to be updated
        /// via event handlers must have the event handlers connected.
        /// </summary>
        protected virtual void CreateMeasurementBar()
        {
            // The bar is built around the "MeasMethod" parameter name of this measurement.
            m_measBar = new SweptBTMeasBar(m_meas, "MeasMethod");
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);

            m_measBar.Dock = DockStyle.Top;
            // A single space is the blank state. UpdatePassFailOnMeasbar writes the same value
            // back when limit testing is off.
            m_measBar.CellAB = " ";
            Controls.Add(m_measBar);

            MeasurementBar = m_measBar;
            // Turns on the AB cell, which later shows PASS, FAIL or blank.
            m_measBar.UseCellAB = true;
        }

        /// <summary>
        /// Initialize()
        /// Called from constructor after InitializetComponent.
        /// Initializes the  measurement parameters, display controls, soft panels, 
        /// and termination controls.
        ///
        /// Methods called from here:
        /// 1) InitializeDataObjects()           - sets up data dictionary parameters and adds them to eventManager.
        /// 2) CreateSoftPanels()                - initializes user defined soft panels.
        /// 3) SetupDisplays()                   - creates all displays.
        /// 4) UpdateLayout()                    - puts the displays in the active layout.
        ///
        /// optional methods (build as you desire for your measurement):
        /// ProcessPresetKey()
        /// ProcessMarkerKey()
        /// ProcessMarkerFunctionKey()
        /// ProcessMarkerToKey()
        /// ProcessPeakSearchKey()
        /// </summary>
        protected virtual void Initialize()
        {
            //Must always have ---
            InitializeDataObjects();
            // Soft panels come before displays. The displays must exist before UpdateLayout,
            // because it places them into layouts.
            CreateSoftPanels();
            SetupDisplays();
            // Needs m_gateView and m_ViewSelect from InitializeDataObjects, and the controls from
            // SetupDisplays; calling it earlier would dereference null fields.
            UpdateLayout();

            // The termination provider is built from the same data dictionary as the rest of the
            // view.
            m_soAppsTerminationProvider = new BtTerminationProvider(m_data);//no 903 external attenuation here
            TerminationProvider = m_soAppsTerminationProvider;
            
            // Created last. The marker, marker function and peak search key handlers and
            // ConnectEvents all call this handler without a null check.
            m_MarkerUIHandler = new AcpMarkerUIHandler(m_data, this, m_meas.MarkerDataHandler);
        }

        /// <summary>
        /// InitializeDataDictionary
        /// Used to set up measurement parameter objects. All measurement parameters for the display
        ///  are created here (i.e. parameters that will appear in the measurement Bar).
        /// DataConnector objects are created and added to EventMgr
        ///
        /// This method is called from the constructor of this class.
        /// </summary>
        private void InitializeDataObjects()
        {
            // ViewSelect chooses between the envelope and spectrum layouts in UpdateLayout, and
            // the view in SwitchView.
            m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);

            m_CalcClimitsFail = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");
            m_LimitTestState = m_data.SafeGet<IBooleanParameter>("LimitTestState");
            m_MeasMethod =  m_data.SafeGet<IEnumParameter>("MeasMethod");

            // Both limit parameters share one handler, so the PASS/FAIL cell is recomputed when
            // either of them changes.
            EventConnectionManager.Add(m_CalcClimitsFail, PassFail_ValueChanged);
            EventConnectionManager.Add(m_LimitTestState, PassFail_ValueChanged);
            // A change of measure method calls the trace panel handler. That handler does nothing
            // unless its sender is a TraceDetectorPanelInfo.
            EventConnectionManager.Add(m_MeasMethod, OnTraceDetectorPanelActive);

            // Uses an 'as' cast, so this is null if GateView is missing or not boolean.
            // UpdateLayout, UpdateView and ConnectEvents use it without checking.
            m_gateView = m_data["GateView"] as IBooleanParameter;
        }

        /// <summary>
        /// Create your own soft panels here
        /// If you are only using out of the box soft panels as defined in IPanelBase you
        /// will not need this method. Otherwise you can define your own panels as needed in here
        /// and also remember to udpate your overidden methods.
        /// </summary>
        private void CreateSoftPanels()
        {
            // Create the Internal Preamp Panel
            m_intPreampPanel = new InternalPreampPanel(m_data);

            // Use new handling for panel displaying instead of old way
            // where we had to explicity set the panel.
            SetSoftPanelAutoControl(true);
        }

        /// <summary>
        /// Called from constructor.
        /// Creates your display controls and corresponding graphics as necessary for your measurement.
        ///
        /// Also sets up any secondary result displays (like limit testing results for example).
        /// </summary>
        protected virtual void SetupDisplays()
        {
            // Common displays come first because they switch the view to a splitter layout before
            // the ACP graph controls are created.
            SetupCommonDisplays();
            CreateAcprGraphResult();
        }

        protected void SetupCommonDisplays()
        {

            // Makes the container place its result controls through the layout calls used in
            // UpdateLayout.
            UseSplitterLayout();

            m_gateResult = new CommonGateResultControl(m_data);
            m_gateResult.Name = "m_gateResultControl";
            // Starting axis ranges for the gate graph: X from 0 to 1000 and Y from -100 to 0.
            m_gateResult.m_gateGraph.SetUpXRange(0, 1000);
            m_gateResult.m_gateGraph.SetUpYRange(-100, 0);
        }

        /// <summary>
        /// Virtual, so a derived container can supply other controls. All three controls are built
        /// from the same data dictionary.
        /// </summary>
        protected virtual void CreateAcprGraphResult()
        {
            // The envelope, spectrum and metrics controls are all created here. UpdateView,
            // ConnectEvents and SwitchView call them without null checks.
            m_rfEnvelopeControl = new RfEnvelopeControl(m_data);
            m_RfSpectrumControl = new RfSpectrumControl(m_data);
            m_MetricsControl = new MetricsControl(m_data);
        }

        /// <summary>
        /// Called from constructor.
        /// Generates all layouts to display.
        /// </summary>  
        protected virtual void UpdateLayout()
        {
            // Filled only when the chosen layout is not yet registered. A layout that already
            // exists keeps the controls it was first registered with.
            List<Control> layoutControls = new List<Control>();

            IBooleanParameter paramGateView = m_data.SafeGet<IBooleanParameter>("GateView");

                // With gating on, the spectrum view adds the gate graph above the spectrum and
                // metrics. The envelope view uses the same two-control layout in both branches. A
                // ViewSelect value outside Envelope and Spectrum matches no case, leaves
                // _currentLayoutName unchanged and activates no layout.
                if (m_gateView.Value)
                {
                    ViewSelect viewSelect = (ViewSelect)(int)m_ViewSelect.Value;
                    switch (viewSelect)
                    {
                        case ViewSelect.Envelope:
                        {
                            _currentLayoutName = EnvelopeGateLayout;

                            if (!FindLayout(_currentLayoutName))
                            {
                                layoutControls.Add(m_rfEnvelopeControl);
                                layoutControls.Add(m_MetricsControl);
                                AddLayout(_currentLayoutName, LayoutType.Horizontal, layoutControls);
                            }
                            // The second argument is 1 where the graph is first in the control
                            // list and 2 below, where the spectrum follows the gate graph.
                            ActiveLayout(_currentLayoutName, 1);
                            break;
                        }

                        case ViewSelect.Spectrum:
                        {
                            _currentLayoutName = SpectrumGateLayout;

                            if (!FindLayout(_currentLayoutName))
                            {
                                layoutControls.Add(m_gateResult);
                                layoutControls.Add(m_RfSpectrumControl);
                                layoutControls.Add(m_MetricsControl);
                                AddLayout(_currentLayoutName, LayoutType.VerticalTemp, layoutControls);
                            }
                            // The spectrum control is second in this three-control list, after the
                            // gate result.
                            ActiveLayout(_currentLayoutName, 2);
                            break;
                        }
                    }
                }
                else
                {
                    ViewSelect viewSelect = (ViewSelect)(int)m_ViewSelect.Value;
                    switch (viewSelect)
                    {
                        case ViewSelect.Envelope:
                        {
                            _currentLayoutName = EnvelopeGateLayout;

                            if (!FindLayout(_currentLayoutName))
                            {
                                layoutControls.Add(m_rfEnvelopeControl);
                                layoutControls.Add(m_MetricsControl);
                                AddLayout(_currentLayoutName, LayoutType.Horizontal, layoutControls);
                            }
                            ActiveLayout(_currentLayoutName, 1);
                            break;
                        }
                        case ViewSelect.Spectrum:
                        {
                            _currentLayoutName = SpectrumNoGateLayout;

                            if (!FindLayout(_currentLayoutName))
                            {
                                layoutControls.Add(m_RfSpectrumControl);
                                layoutControls.Add(m_MetricsControl);
                                AddLayout(_currentLayoutName, LayoutType.Horizontal, layoutControls);
                            }
                            ActiveLayout(_currentLayoutName, 1);
                            break;
                        }
                    }
            }
            // Sizes the controls for whichever layout name was just selected.
            SetSize();
        }

         /// <summary>
         /// Heights are fixed shares of the client height, and the metrics control gets the
         /// remainder. For a height of 600 in SpectrumGateLayout: the gate graph gets 180, the
         /// spectrum gets (int)(420*0.62)=260, and metrics gets 600-180-260=160. Without gating the
         /// spectrum gets 372 and metrics 228. Using the remainder keeps the sum equal to the
         /// height despite truncation. Every control gets the full client width.
         /// </summary>
         protected override void SetSize()
        {
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;

            int gateResultHeight = 0;
            int rfEnvelopeHeight = 0;
            int rfSpectrumHeight = 0;
            int metricsHeight = 0;

            // A null or unknown layout name matches no case, so no sizes change, but SizeLayout
            // still runs.
            switch (_currentLayoutName)
            {
                case SpectrumGateLayout:
                    gateResultHeight = (int) (clientHeight * 0.3);
                    rfSpectrumHeight = (int) ((clientHeight - gateResultHeight)*0.62);
                    if (m_gateResult != null)
                    {
                        m_gateResult.DesiredSize = new Size(clientWidth, gateResultHeight);
                    }
                    if (m_RfSpectrumControl != null)
                    {
                        m_RfSpectrumControl.DesiredSize = new Size(clientWidth, rfSpectrumHeight);
                    }
                    if (m_MetricsControl != null)
                    {
                        m_MetricsControl.DesiredSize = new Size(clientWidth, clientHeight-gateResultHeight- rfSpectrumHeight);
                    }
                    break;

               case SpectrumNoGateLayout:
                    rfSpectrumHeight = (int) (clientHeight*0.62);
                    if (m_RfSpectrumControl != null)
                    {
                        m_RfSpectrumControl.DesiredSize = new Size(clientWidth, rfSpectrumHeight);
                    }
                    if (m_MetricsControl != null)
                    {
                        m_MetricsControl.DesiredSize = new Size(clientWidth, clientHeight - rfSpectrumHeight);
                    }
                    break;

                case EnvelopeGateLayout:
                    rfEnvelopeHeight = (int)(clientHeight * 0.62);
                    if (m_rfEnvelopeControl != null)
                    {
                        m_rfEnvelopeControl.DesiredSize = new Size(clientWidth, rfEnvelopeHeight);
                    }
                    if (m_MetricsControl != null)
                    {
                        m_MetricsControl.DesiredSize = new Size(clientWidth, clientHeight - rfEnvelopeHeight);
                    }
                    break;
                case EnvelopeNoGateLayout:
                    rfEnvelopeHeight = (int)(clientHeight * 0.62);
                    if (m_rfEnvelopeControl != null)
                    {
                        m_rfEnvelopeControl.DesiredSize = new Size(clientWidth, rfEnvelopeHeight);
                    }
                    if (m_MetricsControl != null)
                    {
                        m_MetricsControl.DesiredSize = new Size(clientWidth, clientHeight - rfEnvelopeHeight);
                    }
                    break;
            }

            // issue resize/redraw at all drawable controls
            SizeLayout();
        }
        #endregion

        #region Key-Overidden Methods
        /// <summary>
        /// After the base handling, forces the amplitude soft panel back into context.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            base.ProcessAmplitudeKey();

            // Update softkeys (so that if we have entered and exited from Y-Axis Settings, we'll return to the proper panel)
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BTAmplitudePanelInfo), this));
        }

        protected override void ProcessSpanKey()
        {
            base.ProcessSpanKey();

            // Replaces whatever panel the base span handling showed with the BT span panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BTSpanPanelInfo), this));
        }

        /// <summary>
        /// This FreqPanelActivationInfo will have a connection on the event of key state value
        /// change; each time button is pressed.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Does not call the base handler. It builds the frequency panel from the base class's
            // dictionary and measurement fields, like the DefaultPanel set in the constructor.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FrequencyPanelInfo), _dataDictionary, _measurement));
        }

        protected override void ProcessBWKey()
        {
            // Call the base impl to check for palette panel showing
            base.ProcessBWKey();

            // The base call runs first so its palette check happens before the bandwidth panel is
            // set.
            PanelBase.SetContext(typeof(BwPanelInfo));
        }

        protected override void ProcessSweepKey()
        {
            base.ProcessSweepKey();
            // Shows the ACP sweep panel after the base sweep handling.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AcpSweepControlPanelInfo))); 
        }

        protected override void ProcessInputOutputKey()
        {
            // When the configuration supports amplitude correction the panel opens with
            // KeyState.Off; otherwise it uses KeyState.HardOff.
            if (m_meas.MeasConfig.SupportAmpcor)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.Off));
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.HardOff));
            }
        }

        protected override void ProcessTriggerKey()
        {
            // Builds the trigger panel from the data dictionary with three boolean options.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true, true, true));
        }

        protected override void ProcessViewDisplayKey()
        {
            // Passes this container to the view display panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel), new object[] { this }, 1));
        }

        /// <summary>
        /// This container has its own MarkerHandler. Must call it after soft panel activated
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            // System marker softpanel
            base.ProcessMarkerKey();

            // The system marker panel must be active before the handler reacts to the key press.
            m_MarkerUIHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            // Shows a blank Marker To panel with the Marker To title and help context.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTo, MarkerToHelpContext));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            // Does not call the base handler; the marker handler deals with the marker function
            // key by itself.
            m_MarkerUIHandler.MarkerFunctionHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            base.ProcessPeakSearchKey();

            // Runs after the base peak search handling, as for the marker key.
            m_MarkerUIHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();

            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo)));
        }


        /// <summary>
        /// The panel calls OnTraceDetectorPanelActive on activation, so help ids and detector state
        /// are set each time the Trace key is pressed.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo)
                ,new EventHandler(OnTraceDetectorPanelActive)
                ));
        }

        /// <summary>
        /// Does nothing unless the sender is the trace detector panel. It sets help ids on the
        /// panel and on its four trace mode entries, and binds one detector help id to all six
        /// detector entries. The detector choice is enabled only when the measure method is not
        /// SPECTRUM.
        /// </summary>
        private void OnTraceDetectorPanelActive(object sender, EventArgs ea)
        {
            TraceDetectorPanelInfo info = sender as TraceDetectorPanelInfo;
            if (info!=null)
            {
                info.HelpContext = TraceHelpContext;
                info.ClearWriteInfo.HelpContext = TraceModeHelpContext;
                info.AverageInfo.HelpContext = TraceModeHelpContext;
                info.MaxHoldInfo.HelpContext = TraceModeHelpContext;
                info.MinHoldInfo.HelpContext = TraceModeHelpContext;
            
                // Chained assignment gives all six entries the same detector help id.
                int[] allHelpContext = new int[6];

                allHelpContext[0] =
               allHelpContext[1] =
               allHelpContext[2] =             
               allHelpContext[3] =
               allHelpContext[4] =
               allHelpContext[5] =  TraceDetectorHelpContext;

                info.BindHelpContext(allHelpContext);
                info.DetectorType.UserEnabled = true;
                // This false is overwritten just below by the check on the measure method.
                info.DetectorType.Enabled = false;

                // The enum parameter value and the Bluetooth enum are both compared as ints.
                if ((int)m_MeasMethod.Value == (int)BluetoothEnums.MeasureMethod.SPECTRUM)
                {
                    info.DetectorType.Enabled = false;
                }
                else
                {
                    info.DetectorType.Enabled = true;
                }
            }
        }
        #endregion

        #region GraphDrawers

        #region DrawResults
        /// <summary>
        /// DrawResults
        /// Anything you need to draw at the end of a measurement should be defined here. For example
        /// if you are passing out Marker readouts in every measurement they can be drawn here 
        /// this method will get called after all the displays and DrawResults are called.
        /// </summary>
        protected override void DrawResults()
        {
            // Base drawing runs before the ACP results are applied.
            base.DrawResults();

            lock (m_DisplaySync)
            {
                // ResultsUpdated is read and cleared under the display lock, so each new result
                // set is applied once and later draw passes skip UpdateView.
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
        /// Feeds the gate graph only while gate view is on and a gate trace exists. It then updates
        /// all three result controls whatever the layout, and redraws the gate graph last, so it
        /// shows the data just written.
        /// </summary>
        public void UpdateView()
        {
            if (m_gateView.Value)
            {
                if (m_meas.GateViewTraceHolder.Trace != null)
                {
                    m_gateResult.m_gateGraph.SweepTime = m_meas.GateViewTraceHolder.SweepTime;

                    // The main gate trace uses NumberOfValidPoints as its valid count. The hidden
                    // trace below uses DataAmount for both its size and its valid count.
                    m_gateResult.m_gateGraph.SelectedTraceData.Update(m_meas.GateViewTraceHolder.TraceIndex,
                        m_meas.GateViewTraceHolder.Trace, m_meas.GateViewTraceHolder.DataAmount,
                        m_meas.GateViewTraceHolder.NumberOfValidPoints);

                    if (m_meas.GateViewTraceHolder.EnableUnseenTrace)
                    {
                        // Trace 1 holds the unseen trace. It is switched on only while
                        // EnableUnseenTrace is true and off otherwise.
                        m_gateResult.m_gateGraph.Traces[1].On = true;
                        m_gateResult.m_gateGraph.Traces[1].Update(m_meas.GateViewTraceHolder.TraceIndex,
                            m_meas.GateViewTraceHolder.UnseenTrace, m_meas.GateViewTraceHolder.DataAmount,
                            m_meas.GateViewTraceHolder.DataAmount);
                    }
                    else
                    {
                        m_gateResult.m_gateGraph.Traces[1].On = false;
                    }
                }
            }

            
            m_RfSpectrumControl.UpdateResults();
            m_rfEnvelopeControl.UpdateResults();
            m_MetricsControl.UpdateResults();
            
            if (m_gateView.Value)
            { 
                // Refreshes the trace layer and invalidates without children, so the new gate data
                // is repainted.
                m_gateResult.m_gateGraph.Refresh(RefreshType.Trace);
                m_gateResult.m_gateGraph.Invalidate(false);
            }
        }

#endregion

        #region OverrideMethods

        #region Event-Managing Methods
        /// <summary>
        /// The base events are connected first, then the child controls and the marker handler, and
        /// last the two parameters that switch the view.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_rfEnvelopeControl.ConnectEvents();
            m_RfSpectrumControl.ConnectEvents();
            m_MetricsControl.ConnectEvents();
            m_MarkerUIHandler.ConnectEvents();

            // Connect view changing parameter change event
            m_ViewSelect.AfterValueChanged += ViewChanged;
            // A change to either GateView or ViewSelect rebuilds the layout through ViewChanged.
            m_gateView.AfterValueChanged += ViewChanged;
        }

        /// <summary>
        /// The child controls are checked for null because Dispose may already have cleared them.
        /// The base class is disconnected last, in the reverse order of ConnectEvents.
        /// </summary>
        protected override void DisconnectEvents()
        {
            if (m_rfEnvelopeControl != null) m_rfEnvelopeControl.DisconnectEvents();
            if (m_RfSpectrumControl != null) m_RfSpectrumControl.DisconnectEvents();
            if (m_MetricsControl != null) m_MetricsControl.DisconnectEvents();
            if (m_MarkerUIHandler != null) m_MarkerUIHandler.DisconnectEvents();

            m_ViewSelect.AfterValueChanged -= ViewChanged;
            m_gateView.AfterValueChanged -= ViewChanged;

            base.DisconnectEvents();
        }
        #endregion

        #region Parameter Event Callback Methods

        /// <summary>
        /// The parameter event can arrive off the UI thread, so the work is queued onto the
        /// control's thread. UpdateLayout runs before SwitchView so that the new layout is active
        /// before a window is selected.
        /// </summary>
        void ViewChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate
            {
                UpdateLayout();
                SwitchView((ViewSelect)(int)m_ViewSelect.Value);
            });
        }



        /// <summary>
        /// Runs under the display lock. Envelope and any value without its own case refresh only
        /// the envelope control. Spectrum runs the full UpdateView, including the gate graph.
        /// </summary>
        private void SwitchView(ViewSelect view)
        {
            lock (m_DisplaySync)
            {
                switch (view)
                {
                    case ViewSelect.Envelope:
                    default:
                        m_rfEnvelopeControl.UpdateResults();
                        break;
                    case ViewSelect.Spectrum:
                        UpdateView();
                        break;                    
                }

                // Always selects window 3, then calls WindowChanged directly so m_currentWindow
                // follows the selection.
                _activeView.SelectedWindow = 3; //for max the envelope width, jump to RfSpectrum control
                WindowChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Maps the active control to a window number: envelope 1, spectrum 3. Any other active
        /// control, such as metrics or the gate graph, returns early and leaves the number
        /// unchanged. For example, if the number was 3 and the envelope becomes active, it changes
        /// to 1 and ResultWindowChanged is raised if it has subscribers.
        /// </summary>
        void WindowChanged(object sender, EventArgs e)
        {
            int temp = m_currentWindow;
            IResultControl activeCtrl = _activeView.CurrentWindow;

            if (activeCtrl == m_rfEnvelopeControl)
                m_currentWindow = 1;
            else if (activeCtrl == m_RfSpectrumControl)
                m_currentWindow = 3;
            else
                return;

            // if current window was changed, raise event for the measbar
            if (temp != m_currentWindow && ResultWindowChanged != null)
                ResultWindowChanged(this, EventArgs.Empty);
        }

        protected virtual void OnDisplayValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The limit parameters may change off the UI thread, so the bar update is queued onto the
        /// control's thread.
        /// </summary>
        private void PassFail_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate
            {
                UpdatePassFailOnMeasbar();
            });
        }

        /// <summary>
        /// Limit test off gives a blank single space. Limit test on gives FAIL when the limits-fail
        /// flag is set and PASS otherwise.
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

        #endregion 

        #endregion

        #endregion
        #endregion

        #region 903

        #region function members

        /// <summary>
        /// Registers the gate state handler and calls it once right away so the bar shows the
        /// current gate state. If GateState is missing or not boolean, nothing is registered.
        /// </summary>
        protected virtual void SubscribeEvents()
        {
            IBooleanParameter gateStateParam = m_data["GateState"] as IBooleanParameter;
            if (gateStateParam != null)
            {
                EventConnectionManager.Add(gateStateParam, OnGateStateValueChanged);
                OnGateStateValueChanged(this, null);
            }
        }
        /// <summary>
        /// The parameter is read again inside the queued delegate, so the cell shows the value
        /// current when the delegate runs, not when the event fired. CellA1 reads "Gate: LO" while
        /// gating is on and is empty otherwise.
        /// </summary>
        private void OnGateStateValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate
            {
                IBooleanParameter gateStateParam = m_data["GateState"] as IBooleanParameter;
                if (gateStateParam != null)
                {
                    if (gateStateParam.Value)
                    {
                        m_measBar.CellA1 = "Gate: LO";
                    }
                    else
                    {
                        m_measBar.CellA1 = "";
                    }
                }
            });
        }

        #endregion

        #endregion 
    }

    /// <summary>
    /// Summary description for BaseGraph.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class BaseGraph : Agilent.SA.Spectrum.SpectralGraph
    {
        /// <summary>
        /// Designer container. It is created in InitializeComponent and disposed only when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates both bar collections, shows the dirty marker in yellow, and applies the current
        /// theme to both collections once. It then follows later theme changes through
        /// Themes_ThemeChanged.
        /// </summary>
        public BaseGraph()
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Both collections are set here before any drawing, but the draw code still checks
            // them for null.
            m_bars = new AcpBarCollection();
            m_channelPowerBars = new AcpBarCollection();

            DirtyMarker.Visible = true;
            DirtyMarker.TextColor = Color.Yellow;

            Themes.ThemeChanged += new EventHandler(Themes_ThemeChanged);
            m_bars.ChangeColorTheme(Themes);
            m_channelPowerBars.ChangeColorTheme(Themes);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {	
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
  
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        private AcpBarCollection m_bars;
        /// <summary>
        /// The bar collection drawn first in OnDrawBeforeData.
        /// </summary>
        public AcpBarCollection Bars
        {
            get
            {
                return m_bars;
            }
        }

        private AcpBarCollection m_channelPowerBars;
        /// <summary>
        /// The channel power bar collection, drawn after Bars in OnDrawBeforeData.
        /// </summary>
        public AcpBarCollection ChannelPowerBars
        {
            get
            {
                return m_channelPowerBars;
            }
        }

        /// <summary>
        /// Bars are drawn before the trace data so the traces paint over them. The main collection
        /// is skipped whenever it holds exactly 1000 bars; the channel power bars are drawn
        /// whenever the collection exists.
        /// </summary>
        protected override void OnDrawBeforeData(DrawTraceEventArgs e)
        {
            // start flow through the rest of the drawing to take place
            base.OnDrawBeforeData(e);

            if (m_bars != null && m_bars.Count != 1000)
            {
                m_bars.DrawAllBars(e.Graphics, Coordinate);
            }
            if (m_channelPowerBars != null)
            {
                m_channelPowerBars.DrawAllBars(e.Graphics, Coordinate);
            }
        }

        /// <summary>
        /// Draws the dirty marker on top of the traces. The font is created once on first use and
        /// reused afterwards.
        /// </summary>
        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            base.OnDrawAfterData(e);

            // do the extra marker fun on top of parent class
            if (DirtyMarker.Visible)
            {
                if (DirtyMarkerFont == null)
                {
                    DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30f);
                }

                // The marker sits at 95 percent of the graph width and 10 units below the
                // graticule's Y origin.
                DirtyMarker.X = (int)(Width * 0.95);
                DirtyMarker.Y = Graticule.Yorig + 10;

                DirtyMarker.DrawString(e.Graphics, DirtyMarkerFont, true);
            }
        }

        /// <summary>
        /// The theme event is moved onto the UI thread before both bar collections get the new
        /// colors.
        /// </summary>
        private void Themes_ThemeChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate
            {
                m_bars.ChangeColorTheme(Themes);
                m_channelPowerBars.ChangeColorTheme(Themes);
            });
        }
    } // END OF CLASS

    #region BaseGraphControl
    /// <summary>
    /// Base for result controls. Its update and initialize hooks do nothing unless a derived class
    /// overrides them.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class BaseGraphControl : ResultControl
    {
        /// <summary>
        /// This class never allocates m_arrayCopy; PrepareResources and ReleaseResources expect a
        /// derived class or caller to have set it.
        /// </summary>
        protected MemoryManager.SpannedArray<float> m_arrayCopy;
        public virtual void UpdateResults()
        {
        }

        public virtual void InitializeGraph()
        {
        }

        /// <summary>
        /// PrepareResources and ReleaseResources both shrink m_arrayCopy to length zero.
        /// </summary>
        public virtual void PrepareResources()
        {
            m_arrayCopy.Resize(0);
        }

        public virtual void ReleaseResources()
        {
            m_arrayCopy.Resize(0);
        }
    }
    #endregion
}
