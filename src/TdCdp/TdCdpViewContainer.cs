/*
 * Hosts the views, measurement bar and soft-panel routing for a TD-SCDMA code domain measurement,
 * all driven by parameters read from the measurement's data dictionary. The constructor wires the
 * parameters to handlers and builds the CDP view eagerly. Changes to "ViewSwitch" then reach
 * SwitchView on the UI thread, which builds the other views on first use and registers their
 * graphs with the shared marker UI handler. Front-panel key handlers look at the current view and
 * its current window to pick a soft panel. After a view or window change, the Span, Amplitude and
 * view-settings panels are reopened so they point at the newly shown graphs. Redraws hold the
 * measurement's SyncRoot and finish by refreshing markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces;
using Agilent.SA.Measurements.Services;
using Agilent.SA.Measurements.SoftPanelInfos;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Ixlezo.Presentation.DrawEngineBase;
using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Keysight.SA.Data;
using XDeltaChangedEventArgs = Agilent.SA.Measurements.QpskEvm.XDeltaChangedEventArgs;

namespace Agilent.SA.Measurements.TdCdp
{
    /// <summary>
    /// View container of the TD-SCDMA code domain measurement
    /// </summary>
    [DesignerCategory("")]
    public class TdCdpViewContainer : MeasurementViewContainer, ICdpViewContainer
    {
		/// <summary>
		/// Designer component container; it is disposed in Dispose when non-null.
		/// </summary>
		private IContainer components;
        /// <summary>
        /// The measurement passed to the constructor, cast to ICdpMeasurement. Elsewhere it is cast
        /// again to TdCdpMeasurement, IMeasurement and IDataContainer, so it must implement all of
        /// these.
        /// </summary>
        private readonly ICdpMeasurement m_parentMeas;

        /// <summary>
        /// Data dictionary of the measurement, from which every parameter field below is fetched by
        /// name.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Measurement bar built in InitializeMeasBar; Dispose clears its active-function selection
        /// before disposing it.
        /// </summary>
        private CommonMeasBar m_measBar;
		/// <summary>
		/// Termination provider created over the data dictionary; the constructor assigns it to the
		/// base TerminationProvider.
		/// </summary>
		protected TdscdmaTerminationProvider m_soAppsTerminationProvider;

		/// <summary>
		/// Enum parameter holding the selected ViewSelect; its value chooses the branch in the
		/// view, zoom, window, span, amplitude and draw handlers.
		/// </summary>
		private IEnumParameter m_viewSwitch;
        /// <summary>
        /// Toggles between the two X Delta values set in InterpolationValueChanged.
        /// </summary>
        private IBooleanParameter m_interpolation;

        /// <summary>
        /// Mirror of ScreenAnnotationVisible, written by that property's setter.
        /// </summary>
        private IBooleanParameter m_screenAnnoOn;
        /// <summary>
        /// Mirror of TraceAnnotationVisible, written by that property's setter.
        /// </summary>
        private IBooleanParameter m_traceAnnoOn;
        /// <summary>
        /// Local graticule state, which UpdateGraticuleState copies from m_systemGraticuleOn.
        /// </summary>
        private IBooleanParameter m_graticuleOn;
        /// <summary>
        /// System-wide graticule state. It may be absent, so subscribing and unsubscribing to it
        /// are both guarded by a null check.
        /// </summary>
        private IBooleanParameter m_systemGraticuleOn;
        /// <summary>
        /// One-based number of the selected marker; code indexes the marker arrays with Value - 1,
        /// so marker 1 maps to element 0.
        /// </summary>
        private IIntParameter m_selectedMarker;
        /// <summary>
        /// Per-marker trace assignment; element i holds the MarkerTrace of marker i + 1.
        /// </summary>
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Per-marker on/off state. It is indexed in step with m_markerTraceArray and iterated up
        /// to that array's Size.
        /// </summary>
        private IBooleanParameterArray m_markerStateArray;

        /// <summary>
        /// The view fields below stay null until SwitchView first selects them, except m_cdpView,
        /// which CreateViews builds in the constructor.
        /// </summary>
        private TdCdpQuadView m_quadView;
		private CDPView m_cdpView;
        private CDEView m_cdeView;
        private CdQuadView m_cdQuadView;
        private DemodBitsView m_demodBitsView;
        private TdCdpNumericResultView m_resultMetricsView;

        /// <summary>
        /// Shared marker UI handler for all graph views; each graph view is registered with it
        /// through Initialize when that view is created.
        /// </summary>
        private readonly TdscdmaCdpMarkerUIHandler m_markerUIHandler;

        /// <summary>
        /// Raised from InterpolationValueChanged on the UI thread with the new X Delta value.
        /// </summary>
        public event EventHandler XDeltaChanged;

        /// <summary>
        /// Constructor for the view container
        /// </summary>
        /// <param name="theMeas"></param>
        public TdCdpViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // Construction order matters: the data dictionary must be read before the termination
            // provider and parameters are set up, and the marker handler must exist before
            // CreateViews calls Initialize on it. SwitchView then needs both m_viewSwitch and
            // m_cdpView.
            InitializeComponent();

            m_parentMeas = (ICdpMeasurement)theMeas;
            m_data = ((IDataContainer)m_parentMeas).DataDictionary;

			// Four Y-scale reference parameter names are added to the provider's normalize cases
			// before it becomes the container's TerminationProvider.
			m_soAppsTerminationProvider = new TdscdmaTerminationProvider(m_data);
            m_soAppsTerminationProvider.AddToNormalizeCases("YScaleRefCdp");
            m_soAppsTerminationProvider.AddToNormalizeCases("YScaleRefCdp2");
            m_soAppsTerminationProvider.AddToNormalizeCases("YScaleRefCdp3");
            m_soAppsTerminationProvider.AddToNormalizeCases("YScaleRefCde");
			TerminationProvider = m_soAppsTerminationProvider;

            InitializeDataObjects();
            InitializeMeasBar();
            CreateSoftPanels();

            // The handler takes the concrete TdCdpMeasurement, so the measurement passed in must
            // be of that type.
            m_markerUIHandler = new TdscdmaCdpMarkerUIHandler((TdCdpMeasurement)m_parentMeas, this);
            CreateViews();
            // Shows the view that "ViewSwitch" already holds. This builds that view now if it is
            // not the CDP view.
            SwitchView();
            IsDynamic = false;
        }

        /// <summary>
        /// Designer-style setup that creates the component container and gives the control its name
        /// and default size.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            SuspendLayout();
            // 
            // _tdCdpViewContainer
            // 
            Name = "_tdCdpViewContainer";
            Size = new Size(784, 536);
            ResumeLayout(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed teardown first removes every ValueChanged subscription added in
            // InitializeDataObjects, with the same graticule null guard and the same marker loop.
            // After that it disconnects the marker handler, disposes the bar and disposes each
            // view that was created.
            if (disposing)
            {
                EventConnectionManager.Remove(m_viewSwitch, ViewSwitchValueChanged, "ValueChanged");
                EventConnectionManager.Remove(m_interpolation, InterpolationValueChanged, "ValueChanged");
                EventConnectionManager.Remove(m_selectedMarker, UpdateActiveFunction, "ValueChanged");
                if (m_systemGraticuleOn != null)
                {
                    EventConnectionManager.Remove(m_systemGraticuleOn, UpdateGraticuleState, "ValueChanged");
                }
                // The loop uses the trace array's Size for both arrays, as InitializeDataObjects
                // did when it subscribed.
                for (int i = 0; i < m_markerTraceArray.Size; i++)
                {
                    EventConnectionManager.Remove(m_markerTraceArray[i], UpdateActiveFunction, "ValueChanged");
                    EventConnectionManager.Remove(m_markerStateArray[i], UpdateActiveFunction, "ValueChanged");
                }
                if (m_markerUIHandler != null)
                {
                    m_markerUIHandler.DisconnectEvents();
                }
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_measBar != null)
                {
                    // Clearing the selected object comes before the bar is disposed, so the active
                    // function no longer points at a parameter when the bar goes away.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                }

                // Views that were never selected are still null here, so each one is checked
                // before it is disposed.
                if (m_cdpView != null)
                {
                    m_cdpView.Dispose();
                }
                if (m_cdeView != null)
                {
                    m_cdeView.Dispose();
                }
                if (m_quadView != null)
                {
                    m_quadView.Dispose();
                }
                if (m_cdQuadView != null)
                {
                    m_cdQuadView.Dispose();
                }
                if (m_demodBitsView != null)
                {
                    m_demodBitsView.Dispose();
                }
                if (m_resultMetricsView != null)
                {
                    m_resultMetricsView.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize connection to relevant data objects (For ex. parameters)
        /// </summary>
        private void InitializeDataObjects()
        {
            // Parameters are fetched by name from the dictionary; the names must match entries the
            // measurement registers.
            m_viewSwitch = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            m_interpolation = m_data.SafeGet<IBooleanParameter>("Interpolation");
            m_screenAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            m_traceAnnoOn = m_data.SafeGet<IBooleanParameter>("Cdp Trace Annotation On");
            m_graticuleOn = m_data.SafeGet<IBooleanParameter>("Cdp Graticule On");
            m_systemGraticuleOn = m_data.SafeGet<IBooleanParameter>("GraticuleState");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");

            // View, interpolation and marker-selection changes each get a handler. The handlers
            // for view, interpolation and graticule changes use SafeBeginInvoke to marshal their
            // work onto the UI thread.
            EventConnectionManager.Add(m_viewSwitch, ViewSwitchValueChanged);
            EventConnectionManager.Add(m_interpolation, InterpolationValueChanged);
            EventConnectionManager.Add(m_selectedMarker, UpdateActiveFunction);
            if (m_systemGraticuleOn != null)
            {
                EventConnectionManager.Add(m_systemGraticuleOn, UpdateGraticuleState);
            }
            // Each marker's trace and state changes also refresh the active function, so switching
            // a marker on or off, or moving it to another trace, retargets the selected parameter.
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                EventConnectionManager.Add(m_markerTraceArray[i], UpdateActiveFunction);
                EventConnectionManager.Add(m_markerStateArray[i], UpdateActiveFunction);
            }
        }

        /// <summary>
        /// Creates one-shot and auto 'Keys'
        /// </summary>
        private void CreateSoftPanels()
        {
            // The frequency panel is the default soft panel, and the same panel is opened by
            // ProcessFrequencyKey.
            DefaultPanel = new SoftPanelActivationInfo(typeof(TdscdmaFrequencyPanelInfo));
            SetSoftPanelAutoControl(true);
        }

        /// <summary>
        /// Creates a view and assigns it to the corresponding selection
        /// </summary>
        private void CreateViews()
        {
            // Only the CDP view is built up front; SwitchView builds the other views on first use.
            m_cdpView = new CDPView(m_parentMeas, this);
            m_cdpView.ViewName = "CDP View";
            m_cdpView.Dock = DockStyle.Fill;
            // The marker handler gets the view along with its graphs grouped by marker trace.
            m_markerUIHandler.Initialize(m_cdpView, CreateGraphTable(new IGraphContainer[] { m_cdpView }));
        }

        #region Patterns that depend on column number of MarkerTrace in GraphType

        /// <summary>
        /// Groups every graph of the given containers by the MarkerTrace member whose name equals
        /// the graph's Name. Enum.Parse throws for a name that is not a member, so each graph must
        /// be named after one. For example, two graphs named "CpichPower" give one key, CpichPower,
        /// mapped to an ArrayList of both graphs, and a graph named "Magnitude" adds a second key.
        /// </summary>
        private Hashtable CreateGraphTable(IGraphContainer[] views)
        {
            var graphTable = new Hashtable();
            foreach (IGraphContainer view in views)
            {
                foreach (DisplayBase graph in view.Graphs)
                {
                    var graphType = Enum.Parse(typeof(MarkerTrace), graph.Name);
                    // If the key exists but does not hold an ArrayList, the graph is dropped;
                    // every entry this method creates is an ArrayList.
                    if (graphTable.Contains(graphType))
                    {
                        var graphList = graphTable[graphType] as ArrayList;
                        if (graphList != null)
                        {
                            graphList.Add(graph);
                        }
                    }
                    else
                    {
                        var graphList = new ArrayList { graph };
                        graphTable[graphType] = graphList;
                    }
                }
            }
            return graphTable;
        }
        #endregion

        #region Paging-related

        /// <summary>
        /// Handles Events sent from Paging Control
        /// </summary>
        public void OnSummaryViewSettingsButtonClicked(object sender, EventArgs e)
        {
            // Only an ImmediateActionButton sender is handled; anything else returns without
            // effect.
            ImmediateActionButton button = sender as ImmediateActionButton;
            if (button == null)
            {
                return;
            }

            // The button's ButtonData must hold a value castable to the paging type; it becomes
            // the paging event passed on.
            Misc.TdscdmaPagingEventArgs.PagingType evtype = (Misc.TdscdmaPagingEventArgs.PagingType)button.ButtonData;
            Misc.TdscdmaPagingEventArgs pagingUpdateEvent = new Misc.TdscdmaPagingEventArgs(evtype);

            // The paging event goes to the result metrics of the CDP, CDE or CodeDomainPowerView
            // view. For any other selection, nothing happens.
            IEnumParameter viewValue = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            switch ((ViewSelect)viewValue.Value)
            {
                case ViewSelect.CdpView:
                    m_cdpView.ResultMetrics.OnPagingUpdate(this, pagingUpdateEvent);
                    break;
                case ViewSelect.CdeView:
                    m_cdeView.ResultMetrics.OnPagingUpdate(this, pagingUpdateEvent);
                    break;
                case ViewSelect.CodeDomainPowerView:
                    m_demodBitsView.ResultMetrics.OnPagingUpdate(this, pagingUpdateEvent);
                    break;
            }

        }
        #endregion

        /// <summary>
        /// Handler for Marker key
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            // The marker panel opens first; the marker setup below runs only if the data handler
            // reports that no marker is on.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpMarkerPanelInfo)));
            
            IBooleanParameterArray markerState = (IBooleanParameterArray)((IDataContainer)m_parentMeas).DataDictionary.SafeGet("MarkerState");
            var markerDataHandler = ((TdCdpMeasurement)m_parentMeas).MarkerDataHandler;
            if (!markerDataHandler.IsAnyMarkerOn)
            {
                // The selected marker is switched on and placed on a trace that suits the current
                // view. For example, with marker 1 selected in CdeView, element 0 gets true and
                // ScchPower.
                markerState[m_selectedMarker.Value - 1].Value = true;
                if (m_viewSwitch.Value.Equals(ViewSelect.CdpView))
                {
                    m_markerTraceArray[m_selectedMarker.Value - 1].Value = MarkerTrace.CpichPower;
                }
                else if (m_viewSwitch.Value.Equals(ViewSelect.CdeView))
                {
                    m_markerTraceArray[m_selectedMarker.Value - 1].Value = MarkerTrace.ScchPower;
                }
                else if (m_viewSwitch.Value.Equals(ViewSelect.CdQuadView))
                {
                    m_markerTraceArray[m_selectedMarker.Value - 1].Value = MarkerTrace.ChipNum;
                }
                else
                {
                    m_markerTraceArray[m_selectedMarker.Value - 1].Value = MarkerTrace.Magnitude;
                }
            }
            
            // Called directly with null arguments so the active function follows the marker as it
            // is now, even if no marker parameter changed.
            UpdateActiveFunction(null, null);
        }

        /// <summary>
        /// Handler for Input/Output Key
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            // The input/output panel is opened with this container and three key states.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.None, KeyState.Off, KeyState.Off));
        }

        /// <summary>
        /// Handler for Peak Search
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            // Peak search is left entirely to the marker UI handler.
            m_markerUIHandler.ProcessPeakSearchKey();
        }

        /// <summary>
        /// Handler for Frequency key
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Opens the same frequency panel used as DefaultPanel, this time bound to the
            // measurement.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaFrequencyPanelInfo), this.Measurement, true, false));
        }

        /// <summary>
        /// Handler for Meas Setup key
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), this));
        }

        /// <summary>
        /// Handler for Zoom key
        /// </summary>
        protected override void ProcessZoomKey()
        {
            // Each selection zooms its own view's window. The view is used directly, so it must
            // have been built by SwitchView, which happens when "ViewSwitch" takes that value.
            IEnumParameter viewValue = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            switch ((ViewSelect)viewValue.Value)
            {
                case ViewSelect.CdpView:
                    m_cdpView.ZoomWindow();
                    break;
                case ViewSelect.CdeView:
                    m_cdeView.ZoomWindow();
                    break;
                case ViewSelect.Quad:
                    m_quadView.ZoomWindow();
                    break;
                case ViewSelect.CdQuadView:
                    m_cdQuadView.ZoomWindow();
                    break;
                case ViewSelect.CodeDomainPowerView:
                    m_demodBitsView.ZoomWindow();
                    break;
                case ViewSelect.SlotConstellationView:
                    m_resultMetricsView.ZoomWindow();
                    break;
            }
        }

        /// <summary>
        /// Handler for Next Window(Window 1 of 3, etc)
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            // Advancing the window comes first, so the rebind and the context updates that follow
            // see the new CurrentWindow.
            IEnumParameter viewValue = m_data.SafeGet<IEnumParameter>("ViewSwitch");
            switch ((ViewSelect)viewValue.Value)
            {
                case ViewSelect.CdpView:
                    m_cdpView.NextWindow();
                    // Reopens any open Span or Amplitude panel so it binds to the graph in the
                    // newly current window.
                    RebindParametersForAmpAndSpanPanelInfo();
                    // Refreshes an open view/display panel and then reselects the view-settings
                    // panel that fits the new window. Quad and SlotConstellationView skip these
                    // two steps.
                    UpdateViewBranchContextSetting((ViewSelect)viewValue.Value);
                    SwitchViewSettingsContext();
                    break;
                case ViewSelect.CdeView:
                    m_cdeView.NextWindow();
                    RebindParametersForAmpAndSpanPanelInfo();
                    UpdateViewBranchContextSetting((ViewSelect)viewValue.Value);
                    SwitchViewSettingsContext();
                    break;
                case ViewSelect.Quad:
                    m_quadView.NextWindow();
                    RebindParametersForAmpAndSpanPanelInfo();
                    break;
                case ViewSelect.CdQuadView:
                    m_cdQuadView.NextWindow();
                    RebindParametersForAmpAndSpanPanelInfo();
                    UpdateViewBranchContextSetting((ViewSelect)viewValue.Value);
                    SwitchViewSettingsContext();
                    break;
                case ViewSelect.CodeDomainPowerView:
                    m_demodBitsView.NextWindow();
                    RebindParametersForAmpAndSpanPanelInfo();
                    UpdateViewBranchContextSetting((ViewSelect)viewValue.Value);
                    SwitchViewSettingsContext();
                    break;
                case ViewSelect.SlotConstellationView:
                    // In this branch the rebind runs before NextWindow.
                    RebindParametersForAmpAndSpanPanelInfo();
                    m_resultMetricsView.NextWindow();
                    break;
            }
        }

        /// <summary>
        /// Handler for Span key
        /// </summary>
        protected override void ProcessSpanKey()
        {
            // Picks the X-scale panel from the current view and the type of its current window;
            // the first type test that matches wins. Any window or view without a specific panel
            // gets DummyXScalePanelInfo.
            switch ((ViewSelect)m_viewSwitch.Value)
            {
                case ViewSelect.Quad:
                    if (m_quadView.CurrentWindow is MagErrorResultControl)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(EvtMerXScalePanelInfo)));
                    }
                    else if (m_quadView.CurrentWindow is PhaseErrorResultControl)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(EvtPerXScalePanelInfo)));
                    }
                    else if (m_quadView.CurrentWindow is EvmResultControl)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(EvtErXScalePanelInfo)));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));
                    }
                    break;
                case ViewSelect.CdpView:
                    if (m_cdpView.CurrentWindow is CDPGraphResultControl)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(CdpCdpgrXScalePanelInfo)));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));

                    }
                    break;
                case ViewSelect.CdeView:
                        if (m_cdeView.CurrentWindow is CDPGraphResultControl)
                        {
                            PanelBase.SetContext(
                                new SoftPanelActivationInfo(typeof(CdeCdpgrXScalePanelInfo)));
                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));

                        }
                    break;
                case ViewSelect.CdQuadView:
                    // In the code domain quad view, symbol power windows are tested before CDP
                    // graph windows.
                    if (m_cdQuadView.CurrentWindow is SymbolPowerResultControlBase)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(CdSprXScalePanelInfo)));

                    }
                    else if (m_cdQuadView.CurrentWindow is CDPGraphResultControl)
                    {
                        PanelBase.SetContext(
                                new SoftPanelActivationInfo(typeof(CdCdpgrXScalePanelInfo)));

                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));

                    }
                        break;
                case ViewSelect.CodeDomainPowerView:
                        if (m_demodBitsView.CurrentWindow is SymbolPowerResultControlBase)
                        {
                            PanelBase.SetContext(
                                new SoftPanelActivationInfo(typeof(DbSprXScalePanelInfo)));

                        }
                        else if (m_demodBitsView.CurrentWindow is CDPGraphResultControl)
                        {
                            PanelBase.SetContext(
                                    new SoftPanelActivationInfo(typeof(DbCdpgrXScalePanelInfo)));

                        }
                        else
                        {
                            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));

                        }
                    break;
                default:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyXScalePanelInfo)));
                    break;
            }
        }

        /// <summary>
        /// Handler for Amplitude key
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // Works like ProcessSpanKey but picks the Y-scale amplitude panel. Unmatched windows
            // and views fall back to DummyAmplitudeYScalePanelInfo.
            switch ((ViewSelect)m_viewSwitch.Value)
            {
                case ViewSelect.Quad:
                    if (m_quadView.CurrentWindow is MagErrorResultControl)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(EvtMerAmplitudeYScalePanelInfo)));
                    }
                    else if (m_quadView.CurrentWindow is PhaseErrorResultControl)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(EvtPerAmplitudeYScalePanelInfo)));
                    }
                    else if (m_quadView.CurrentWindow is EvmResultControl)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(EvtErAmplitudeYScalePanelInfo)));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyAmplitudeYScalePanelInfo)));
                    }
                    break;
                case ViewSelect.CdpView:
                    if (m_cdpView.CurrentWindow is CDPGraphResultControl)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(CdpCdpgrAmplitudeYScalePanelInfo)));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyAmplitudeYScalePanelInfo)));

                    }
                    break;
                case ViewSelect.CdeView:
                    if (m_cdeView.CurrentWindow is CDPGraphResultControl)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(CdeCdpgrAmplitudeYScalePanelInfo)));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyAmplitudeYScalePanelInfo)));

                    }
                    break;
                case ViewSelect.CdQuadView:
                    if (m_cdQuadView.CurrentWindow is SymbolPowerResultControlBase)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(CdSprAmplitudeYScalePanelInfo)));

                    }
                    else if (m_cdQuadView.CurrentWindow is CDPGraphResultControl)
                    {
                        PanelBase.SetContext(
                                new SoftPanelActivationInfo(typeof(CdCdpgrAmplitudeYScalePanelInfo)));

                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyAmplitudeYScalePanelInfo)));

                    }
                    break;
                case ViewSelect.CodeDomainPowerView:
                    if (m_demodBitsView.CurrentWindow is SymbolPowerResultControlBase)
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(DbSprAmplitudeYScalePanelInfo)));

                    }
                    else if (m_demodBitsView.CurrentWindow is CDPGraphResultControl)
                    {
                        PanelBase.SetContext(
                                new SoftPanelActivationInfo(typeof(DbCdpgrAmplitudeYScalePanelInfo)));

                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyAmplitudeYScalePanelInfo)));

                    }
                    break;
                default:
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DummyAmplitudeYScalePanelInfo)));
                    break;
            }
        }

        /// <summary>
        /// Handler for View/Display key
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            // The view/display panel gets this container; UpdateViewBranchContextSetting later
            // calls its OnViewSwitched.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpViewDisplayPanelInfo), this));
        }

        /// <summary>
        /// Handler for Trigger key
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // The trigger panel is opened with three flag arguments.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }

        /// <summary>
        /// Opens a blank panel with a resource title and a numeric argument.
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                               SoftpanelResources.MarkerTo, 26718));
        }

        /// <summary>
        /// Opens a blank panel titled with the marker function resource.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                               SoftpanelResources.MarkerFunction, 26717));
        }

        /// <summary>
        /// The sweep control panel takes two numeric arguments here.
        /// </summary>
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaSweepControlPanelInfo),
                                                               3290,
                                                               3273));
        }

        /// <summary>
        /// Opens a blank panel with the bandwidth resource title.
        /// </summary>
        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                               SoftpanelResources.BandWidth, 26727));
        }

        /// <summary>
        /// The title is the literal "Source" rather than a resource.
        /// </summary>
        protected override void ProcessSourceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                   "Source", 26728));
        }

        /// <summary>
        /// Opens a blank panel with the trace/detector resource title.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                                                               SoftpanelResources.TraceDetector, 26729));
        }

        #region MeasBar Wiring

        private void InitializeMeasBar()
        {
            // The bar is built with six flag arguments, added to Controls and set as
            // MeasurementBar before UpdateAssociations, so associations are made against this bar.
            m_measBar = new TdscdmaMeasBar((IMeasurement)m_parentMeas, true, true, true, true, false, true);
            Controls.Add(m_measBar);
            MeasurementBar = m_measBar;
            UpdateAssociations();
            // The bar's value-changed events go through the same EventConnectionManager as the
            // container's own parameters.
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);

            // Center Frequency is the first active function; UpdateActiveFunction replaces it when
            // markers change.
            ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        /// <summary>
        /// Sets the View Branch context so correct softpanel gets displayed
        /// </summary>
        /// <param name="viewCode">the view code of the current view selection</param>
        public void UpdateViewBranchContextSetting(ViewSelect viewCode)
        {
            // Acts only when the view/display panel is the current context, telling it the view
            // switched. The viewCode argument is not read.
            SoftPanelInfo contextInfo = PanelBase.CurrentContextInfo;
            if (contextInfo is CdpViewDisplayPanelInfo)
            {
                ((CdpViewDisplayPanelInfo)contextInfo).OnViewSwitched(this, null);
            }
        }

        /// <summary>
        /// Switch the ViewSettings context when new view is selected.
        /// Only do this when already in a viewSettings context
        /// </summary>
        private void SwitchViewSettingsContext()
        {
            // Acts only when a view-settings panel is already shown, so a view change never opens
            // one unasked. Each branch sets a new context only if the current one differs from the
            // wanted panel.
            SoftPanelInfo contextInfo = PanelBase.CurrentContextInfo;
            if (contextInfo is TdscdmaIqPolarViewSettingsPanelInfo
                || contextInfo is CdpCdeViewSettingsPanelInfo
                || contextInfo is TdscdmaSummaryViewSettingsPanelInfo
                || contextInfo is DemodBitsViewSettingsPanelInfo
                || contextInfo is TdscdmaVecConstlnPanelInfo)
            {
                IEnumParameter viewValue = m_data.SafeGet<IEnumParameter>("ViewSwitch");
                if (viewValue.Value.Equals(ViewSelect.CdQuadView))
                {
                    // In the code domain quad view, the polar window gets the IQ polar settings
                    // panel; every other window, or a polar window whose panel is already shown,
                    // falls to the CDP/CDE settings panel check.
                    if (m_cdQuadView.CurrentWindow is TdCdpPolarResultControl
                        && !(contextInfo is TdscdmaIqPolarViewSettingsPanelInfo))
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(TdscdmaIqPolarViewSettingsPanelInfo), this));
                    }
                    else if (!(contextInfo is CdpCdeViewSettingsPanelInfo))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpCdeViewSettingsPanelInfo)));
                    }
                }
                else if (viewValue.Value.Equals(ViewSelect.CdpView))
                {
                    // In the CDP and CDE views, the summary panel is used only when the current
                    // window is TdCdpResultMetrics5.
                    if (m_cdpView.CurrentWindow is TdCdpResultMetrics5)
                    {
                        if (!(contextInfo is TdscdmaSummaryViewSettingsPanelInfo))
                        {
                            PanelBase.SetContext(
                                new SoftPanelActivationInfo(typeof(TdscdmaSummaryViewSettingsPanelInfo), this));
                        }
                    }
                    else if (!(contextInfo is CdpCdeViewSettingsPanelInfo))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpCdeViewSettingsPanelInfo)));
                    }
                }
                else if (viewValue.Value.Equals(ViewSelect.CdeView))
                {
                    if (m_cdeView.CurrentWindow is TdCdpResultMetrics5)
                    {
                        if (!(contextInfo is TdscdmaSummaryViewSettingsPanelInfo))
                        {
                            PanelBase.SetContext(
                                new SoftPanelActivationInfo(typeof(TdscdmaSummaryViewSettingsPanelInfo), this));
                        }
                    }
                    else if (!(contextInfo is CdpCdeViewSettingsPanelInfo))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpCdeViewSettingsPanelInfo)));
                    }
                }
                else if (viewValue.Value.Equals(ViewSelect.CodeDomainPowerView))
                {
                    // In CodeDomainPowerView, TdCdpResultMetrics3 gets the demod bits settings
                    // panel; otherwise the CDP/CDE settings panel is used.
                    if (m_demodBitsView.CurrentWindow is TdCdpResultMetrics3
                        && !(contextInfo is DemodBitsViewSettingsPanelInfo))
                    {
                        PanelBase.SetContext(
                            new SoftPanelActivationInfo(typeof(DemodBitsViewSettingsPanelInfo), this));
                    }
                    else if (!(contextInfo is CdpCdeViewSettingsPanelInfo))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpCdeViewSettingsPanelInfo)));
                    }
                }
                else
                {
                    // Any other view, such as Quad or SlotConstellationView, returns to the
                    // view/display panel.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CdpViewDisplayPanelInfo), this));
                }
            }
        }

        /// <summary>
        /// This method is used to retrigger Span and Amplitude key events to rebind datadictionary parameters
        /// to new graphs due to view switching for softkey panelinfos
        /// </summary>
        private void RebindParametersForAmpAndSpanPanelInfo()
        {
            // If the current panel is one of the X-scale panels, or a blank panel titled X Scale,
            // ProcessSpanKey runs again. It then picks the panel for whatever window is now
            // current. The Y-scale set below works the same way through ProcessAmplitudeKey. With
            // no context, or any other panel, nothing is reopened.
            SoftPanelInfo contextInfo = PanelBase.CurrentContextInfo;
            if (contextInfo != null)
            {
                if (contextInfo is DummyXScalePanelInfo || contextInfo is EvtMerXScalePanelInfo ||
                    contextInfo is EvtPerXScalePanelInfo || contextInfo is EvtErXScalePanelInfo ||
                    contextInfo is CdpCdpgrXScalePanelInfo || contextInfo is CdeCdpgrXScalePanelInfo ||
                    contextInfo is CdSprXScalePanelInfo || contextInfo is CdCdpgrXScalePanelInfo ||
                    contextInfo is DbSprXScalePanelInfo || contextInfo is DbCdpgrXScalePanelInfo ||
                    (contextInfo is BlankPanelInfo && contextInfo.Title == SoftpanelResources.XScale))
                {
                    ProcessSpanKey();
                }
            }

            if (contextInfo != null)
            {
                if (contextInfo is CdpAmplitudeYScalePanelInfo || contextInfo is EvtMerAmplitudeYScalePanelInfo ||
                    contextInfo is EvtPerAmplitudeYScalePanelInfo || contextInfo is EvtErAmplitudeYScalePanelInfo ||
                    contextInfo is CdpCdpgrAmplitudeYScalePanelInfo || contextInfo is CdeCdpgrAmplitudeYScalePanelInfo ||
                    contextInfo is CdSprAmplitudeYScalePanelInfo || contextInfo is CdCdpgrAmplitudeYScalePanelInfo ||
                    contextInfo is DbSprAmplitudeYScalePanelInfo || contextInfo is DbCdpgrAmplitudeYScalePanelInfo ||
                    (contextInfo is BlankPanelInfo && contextInfo.Title == SoftpanelResources.AmplitudeYScale))

                {
                    ProcessAmplitudeKey();
                }
            }
        }

        #endregion

        /// <summary>
        /// Handles switching views when view selection is changed.
        /// This method is invoked when the active view is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewSwitchValueChanged(object sender, EventArgs e)
        {
            // Parameter events can come from other threads, so the work runs on the UI thread. The
            // view must be switched before the rebind and context steps, because those read the
            // new view's CurrentWindow.
            this.SafeBeginInvoke(
                new MethodInvoker(
                    () =>
                    {
                        SwitchView();
                        RebindParametersForAmpAndSpanPanelInfo();
                        UpdateViewBranchContextSetting((ViewSelect)m_viewSwitch.Value);
                        SwitchViewSettingsContext();
                    }
                    ));
        }

        /// <summary>
        /// Helper method: Switch between different views
        /// determined by "ViewSwitch" data object.
        /// </summary>
        private void SwitchView()
        {
            // Builds a view the first time its selection is chosen and then activates it. Later
            // selections reuse the same instance, which stays alive until Dispose.
            switch ((ViewSelect)m_viewSwitch.Value)
            {
                case ViewSelect.CdpView:
                    ActiveView(m_cdpView);
                    break;
                case ViewSelect.CdeView:
                    if (m_cdeView == null)
                    {
                        m_cdeView = new CDEView(m_parentMeas, this);
                        m_cdeView.ViewName = "CDE View";
                        m_cdeView.Dock = DockStyle.Fill;
                        // A newly built graph view registers its graphs with the marker handler
                        // exactly once, when it is created.
                        m_markerUIHandler.Initialize(m_cdeView, CreateGraphTable(new IGraphContainer[] { m_cdeView }));
                    }
                    ActiveView(m_cdeView);
                    break;
                case ViewSelect.Quad:
                    if (m_quadView == null)
                    {
                        m_quadView = new TdCdpQuadView(m_parentMeas, this);
                        m_quadView.ViewName = "Quad View";
                        m_quadView.Dock = DockStyle.Fill;
                        m_markerUIHandler.Initialize(m_quadView, CreateGraphTable(new IGraphContainer[] { m_quadView }));
                    }
                    ActiveView(m_quadView);
                    break;
                case ViewSelect.CdQuadView:
                    if (m_cdQuadView == null)
                    {
                        m_cdQuadView = new CdQuadView(m_parentMeas, this);
                        m_cdQuadView.ViewName = "Code Domain View";
                        m_cdQuadView.Dock = DockStyle.Fill;
                        m_markerUIHandler.Initialize(m_cdQuadView, CreateGraphTable(new IGraphContainer[] { m_cdQuadView }));
                    }
                    ActiveView(m_cdQuadView);
                    break;
                case ViewSelect.CodeDomainPowerView:
                    if (m_demodBitsView == null)
                    {
                        m_demodBitsView = new DemodBitsView(m_parentMeas, this);
                        m_demodBitsView.ViewName = "Demod Bits View";
                        m_demodBitsView.Dock = DockStyle.Fill;
                        m_markerUIHandler.Initialize(m_demodBitsView, CreateGraphTable(new IGraphContainer[] { m_demodBitsView }));
                    }
                    ActiveView(m_demodBitsView);
                    break;
                case ViewSelect.SlotConstellationView:
                    if (m_resultMetricsView == null)
                    {
                        // The numeric result view is the only view not registered with the marker
                        // handler.
                        m_resultMetricsView = new TdCdpNumericResultView(m_parentMeas, this);
                        m_resultMetricsView.ViewName = "Result Metrics View";
                        m_resultMetricsView.Dock = DockStyle.Fill;
                    }
                    ActiveView(m_resultMetricsView);
                    break;
            }
        }

        #region DataObject event handling methods

        /// <summary>
        /// Points the active function at the selected marker's X parameter. Traces whose X axis is
        /// a chip position use "MarkerChip"; all other traces use "MarkerXDisplayValue". With no
        /// marker on, the selection is cleared. For example, marker 2 on PhaseError selects
        /// MarkerChip[1], and marker 2 on CpichPower selects MarkerXDisplayValue[1].
        /// </summary>
        private void UpdateActiveFunction(object sender, EventArgs e)
        {
            // Read through the base _dataDictionary rather than m_data; the selected marker value
            // must be at least 1 for the index to be valid.
            var markerState = _dataDictionary.SafeGet("MarkerState") as IBooleanParameterArray;
            if (markerState[m_selectedMarker.Value - 1].Value)
            {
                if ((MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.MCpichPower
                    || (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.Magnitude
                    || (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.MagnitudeError
                    || (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.PhaseError
                    || (MarkerTrace)m_markerTraceArray[m_selectedMarker.Value - 1].Value == MarkerTrace.ChipNum)
                {
                    var markerChip = _dataDictionary.SafeGet("MarkerChip") as IDoubleParameterArray;
                    ActiveFunction.SelectedObject = markerChip[m_selectedMarker.Value - 1];
                }
                else
                {
                    var markerFunction = _dataDictionary.SafeGet("MarkerXDisplayValue") as IDoubleParameterArray;
                    ActiveFunction.SelectedObject = markerFunction[m_selectedMarker.Value - 1];
                }
            }
            else
            {
                ActiveFunction.SelectedObject = null;
            }
        }

        /// <summary>
        /// Handles "Interpolation" param changed events that interpolate 
        /// the xDelta of the data and sends InterpolationEventArgs when such a change occurs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InterpolationValueChanged(object sender, EventArgs e)
        {
            // The UI-thread work sets "X Delta" to 0.25 when interpolation is on and to 1 when it
            // is off, then raises XDeltaChanged with the value that was written.
            this.SafeBeginInvoke(
                new MethodInvoker(
                    () =>
                    {
                        IDoubleParameter xDelta = m_data.SafeGet<IDoubleParameter>("X Delta");
                        if (m_interpolation.Value)
                        {
                            xDelta.Value = 0.25;
                        }
                        else
                        {
                            xDelta.Value = 1;
                        }

                        // The event is raised only when it has subscribers.
                        if (XDeltaChanged != null)
                        {
                            XDeltaChanged(this, new XDeltaChangedEventArgs(xDelta.Value));
                        }
                    }
                    ));
        }

        /// <summary>
        /// Ensure m_graticuleOn has the same value as SA.Core.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateGraticuleState(object sender, EventArgs e)
        {
            // The copy runs on the UI thread. It is subscribed only when the system graticule
            // parameter exists, so m_systemGraticuleOn is non-null here.
            this.SafeBeginInvoke(
                new MethodInvoker(
                    () =>
                    {
                        m_graticuleOn.Value = m_systemGraticuleOn.Value;
                    }
                    ));
        }

        #endregion

        #region Virtual Properties

        /// <summary>
        /// virtual property for toggling screen annotations in the graph for all Tables
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            set
            {
                // The base setter runs first, then the value is copied into the data dictionary
                // parameter for other code to read.
                base.ScreenAnnotationVisible = value;
                m_screenAnnoOn.Value = value;
            }
        }

        /// <summary>
        /// virtual property for toggling trace annotations in the graph for all Tables
        /// </summary>
        public override bool TraceAnnotationVisible
        {
            set
            {
                // Like ScreenAnnotationVisible, the base setter runs first and the value is then
                // copied into the trace annotation parameter.
                base.TraceAnnotationVisible = value;
                m_traceAnnoOn.Value = value;
            }
        }

        #endregion

        #region IGraphContainer overrides

        /// <summary>
        /// Re-draw view results.
        /// </summary>
        protected override void DrawResults()
        {
            // The measurement's SyncRoot is held for the whole redraw, so results cannot be
            // changed by the measurement while they are drawn and markers are updated.
            lock (m_parentMeas.SyncRoot)
            {
                switch ((ViewSelect)m_viewSwitch.Value)
                {
                    case ViewSelect.CdpView:
                        // The CDP view is built in the constructor, so it needs no null check; the
                        // other views are drawn only if they have been built.
                        m_cdpView.DrawResults();
                        break;
                    case ViewSelect.CdeView:
                        if (m_cdeView != null)
                            m_cdeView.DrawResults();
                        break;
                    case ViewSelect.Quad:
                        if (m_quadView != null)
                            m_quadView.DrawResults();
                        break;
                    case ViewSelect.CdQuadView:
                        if (m_cdQuadView != null)
                            m_cdQuadView.DrawResults();
                        break;
                    case ViewSelect.CodeDomainPowerView:
                        if (m_demodBitsView != null)
                            m_demodBitsView.DrawResults();
                        break;
                    case ViewSelect.SlotConstellationView:
                        if (m_resultMetricsView != null)
                            m_resultMetricsView.DrawResults();
                        break;
                }
                // Markers are refreshed after the active view draws and while the lock is still
                // held, so they match the data just drawn.
                m_markerUIHandler.UpdateMarkers();
            }
        }
        #endregion

        #region Visibility handling
        /// <summary>
        /// Release resources when the view is made invisible.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The base handler runs first; resources are released only when the control becomes
            // hidden, not when it is shown.
            base.OnVisibleChanged(e);
            if (!Visible)
                ReleaseResources();
        }

        /// <summary>
        /// Release resources used by the graph when the view is not visible.
        /// </summary>
        private void ReleaseResources()
        {
            // Each view that has been built is told to release its graph resources; views never
            // built are skipped.
            if (m_quadView != null)
            {
                m_quadView.ReleaseResources();
            }
            if (m_cdpView != null)
            {
                m_cdpView.ReleaseResources();
            }
            if (m_cdeView != null)
            {
                m_cdeView.ReleaseResources();
            }
            if (m_cdQuadView != null)
            {
                m_cdQuadView.ReleaseResources();
            }
            if (m_demodBitsView != null)
            {
                m_demodBitsView.ReleaseResources();
            }
            if (m_resultMetricsView != null)
            {
                m_resultMetricsView.ReleaseResources();
            }
        }
        #endregion

        /// <summary>
        /// The CDP view exists from construction onward.
        /// </summary>
        public CDPView CdpView
        {
            get { return m_cdpView; }
        }

        /// <summary>
        /// Null until the CDE view is first selected.
        /// </summary>
        public CDEView CdeView
        {
            get { return m_cdeView; }
        }

        /// <summary>
        /// Null until the code domain quad view is first selected.
        /// </summary>
        public CdQuadView CdQuadView
        {
            get { return m_cdQuadView; }
        }

        /// <summary>
        /// Null until CodeDomainPowerView is first selected.
        /// </summary>
        public DemodBitsView DemodBitsView
        {
            get { return m_demodBitsView; }
        }
    }
}
