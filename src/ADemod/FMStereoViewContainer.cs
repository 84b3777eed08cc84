/*
 * Builds and runs the analog-demod FM stereo display. It creates RF spectrum, AF spectrum, demod
 * waveform and metrics controls, plus RDS decoding and numeric summary views, and arranges them in
 * a quad or dual layout according to the "View" parameter in the measurement's data dictionary.
 * Front-panel key handlers let the base class act first and then point the soft panel at a panel
 * type through SetContext; some first adjust marker traces or annotation size. A change of the
 * View parameter is marshalled to the UI thread and rebuilds the layout, and selection changes in
 * a layout reach WindowChanged, which writes "CurrentWindow" and raises ResultWindowChanged. The
 * constructor order matters: components, then meas bar, then Initialize, then theme hookup.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Data;
using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.ADemod
{
    using MarkerMode = Agilent.SA.Types.MarkerMode;
    /// <summary>
    /// An empty designer category keeps the Windows Forms designer from opening this class as a
    /// designable component.
    /// </summary>
    [DesignerCategory("")]
    public class FMStereoViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// The measurement passed to the constructor; its Name backs MeasurementName and its
        /// DemodType is handed to most result controls.
        /// </summary>
        ADemodMeasurement m_aDemodMeasurement;
        /// <summary>
        /// Shared dictionary of named parameters; every control, view and panel built here reads
        /// from it by string key.
        /// </summary>
        IDataDictionary m_data;
        /// <summary>
        /// The "CurrentWindow" parameter; WindowChanged writes it and the CurrentWindow property
        /// reads it without a null check.
        /// </summary>
        IIntParameter m_currentWindow;

        /// <summary>
        /// Docked to the top and added before any other control, so top-docked controls are laid
        /// out below it.
        /// </summary>
        ADemodMeasBar m_measBar;
        /// <summary>
        /// Built once in CreateSoftPanels; SetContext hands this same instance to PanelBase instead
        /// of creating a new panel.
        /// </summary>
        InternalPreampPanel m_internalPreampPanel;
        /// <summary>
        /// Stays null when no system data service is found, and ThemeChanged then passes null to
        /// the metrics control.
        /// </summary>
        IEnumParameter m_themes;

        /// <summary>
        /// Declared as Control but always holding RFSpectrumControl; ChangeView, ProcessZoomKey and
        /// DrawResults cast it back, as they do the three controls below.
        /// </summary>
        Control m_rfSpectrumControl;
        Control m_afSpectrumControl;
        Control m_demodWaveformControl;
        Control m_metricsControl;
        /// <summary>
        /// Compared in WindowChanged, where it maps to the same Metric window as the metrics
        /// control.
        /// </summary>
        FMStereoResultMetricsSummaryControl m_resultSummary;

        /// <summary>
        /// Built from the RF, AF and waveform controls, so it must be created after them.
        /// </summary>
        MarkerAdapter_Stereo m_markerAdapter;

        /// <summary>
        /// Four-pane layout used for the Quad view.
        /// </summary>
        QuadResultsView m_quadResultsView;
        /// <summary>
        /// Layout shared by the AMPlusAF, FMPlusAF, PhaseLockedPlusAF and StereoBalance views.
        /// </summary>
        DualVertHorzResultView m_dualVertHorzResultView;
        FMStereoRDSDecodingView m_FMStereoRDSDecodingView;
        FMStereoRestultMetricsView m_FMStereoRestultMetricsView;

        /// <summary>
        /// Last panel type passed to SetContext.
        /// </summary>
        Type m_context;

        /// <summary>
        /// Designer container, created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Raised by WindowChanged only when the CurrentWindow value actually differs from its
        /// previous value.
        /// </summary>
        public event EventHandler ResultWindowChanged;

        /// <summary>
        /// theMeas must be both an ADemodMeasurement and an IDataContainer, or one of the casts
        /// below throws InvalidCastException.
        /// </summary>
        public FMStereoViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
            m_aDemodMeasurement = (ADemodMeasurement)theMeas;


            // The data dictionary is taken before InitializeComponent, because the meas bar and
            // every control built later need it.
            m_data = ((IDataContainer)theMeas).DataDictionary;
            // SafeGet looks the parameter up by name; WindowChanged and CurrentWindow rely on it
            // being present.
            m_currentWindow = m_data.SafeGet<IIntParameter>("CurrentWindow");

            // Creates the components container before any control is added.
            InitializeComponent();

            // Measurement bar must be added before other controls or it will hide other
            //   controls that are docked to top
            m_measBar = new ADemodMeasBar(m_data, m_aDemodMeasurement);
            m_measBar.Dock = DockStyle.Top;
            Controls.Add(m_measBar);
            // Still have to assign measar to base since there are methods in there that look
            //   for it
            MeasurementBar = m_measBar;
            // This is required for when an old meas bar is being switched out for the new one
            UpdateAssociations();

            // Builds controls and views; it runs after the meas bar is in place, and ThemeChanged
            // below needs the metrics control it creates.
            Initialize();

            // The service may be absent, in which case no theme subscription is made.
            ISystemDataService systemDataService = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (systemDataService != null)
            {
                m_themes = (IEnumParameter)systemDataService["Themes"];
                // Re-applies the theme to the metrics control whenever the Themes parameter
                // changes.
                EventConnectionManager.Add(m_themes, ThemeChanged);
            }
            // Called once directly so the metrics control gets its theme at startup, even when no
            // subscription was made.
            ThemeChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Casts the metrics field, so it must not run before Initialize has created
        /// MetricsControl.
        /// </summary>
        void ThemeChanged(object sender, EventArgs e)
        {
            ((MetricsControl)m_metricsControl).SetThemes(m_themes);
        }

        /// <summary>
        /// The current Result Window
        /// </summary>
        public int CurrentWindow
        {
            get
            {
                // Returns the live parameter, which WindowChanged sets to an ADemodViews value for
                // the selected result window.
                return m_currentWindow.Value;
            }
        }

        /// <summary>
        /// The current measurement name
        /// </summary>
        public string MeasurementName
        {
            get
            {
                return m_aDemodMeasurement.Name;
            }
        }

        /// <summary>
        /// Internal Preamp Panel
        /// </summary>
        public InternalPreampPanel InternalPreampPanel
        {
            get
            {
                return m_internalPreampPanel;
            }
        }

        /// <summary>
        /// Creates initial results views
        /// </summary>
        private void Initialize()
        {
            // Termination provider reads its settings from the shared data dictionary.
            TerminationProvider = new ADemodTerminationProvider(m_data);

            // Soft Panels
            CreateSoftPanels();

            // Each result control gets the shared dictionary; all but the RF spectrum also get the
            // measurement's DemodType.
            m_rfSpectrumControl = new RFSpectrumControl(DataDictionary);
            m_afSpectrumControl = new AFSpectrumControl(DataDictionary, m_aDemodMeasurement.DemodType);
            m_demodWaveformControl = new DemodWaveformControl(DataDictionary, m_aDemodMeasurement.DemodType);
            m_metricsControl = new MetricsControl(DataDictionary, m_aDemodMeasurement.DemodType);
            m_resultSummary = new FMStereoResultMetricsSummaryControl(DataDictionary, m_aDemodMeasurement.DemodType);

            // The marker adapter is tied to these exact control instances, so replacing a control
            // later would leave markers on the old one.
            m_markerAdapter = new MarkerAdapter_Stereo(DataDictionary, m_aDemodMeasurement, m_aDemodMeasurement.DemodType, (RFSpectrumControl)m_rfSpectrumControl, (AFSpectrumControl)m_afSpectrumControl, (DemodWaveformControl)m_demodWaveformControl);
            
            m_FMStereoRDSDecodingView = new FMStereoRDSDecodingView(DataDictionary);
            m_FMStereoRDSDecodingView.ViewName = "RDS/RBDS Decoding Results";
            m_FMStereoRDSDecodingView.Dock = DockStyle.Fill;
            // AddView registers the RDS view with the base container so ActiveView can switch to
            // it.
            AddView(m_FMStereoRDSDecodingView);

            m_FMStereoRestultMetricsView = new FMStereoRestultMetricsView(DataDictionary, m_aDemodMeasurement.DemodType);
            m_FMStereoRestultMetricsView.ViewName = "Numeric Results Summary";
            m_FMStereoRestultMetricsView.Dock = DockStyle.Fill;
            AddView(m_FMStereoRestultMetricsView);

            // Both layouts are created once and reused; ChangeView only reassigns which controls
            // fill their panes.
            m_quadResultsView = new QuadResultsView();
            m_dualVertHorzResultView = new DualVertHorzResultView();
            
            // Both layouts report pane selection to WindowChanged; Dispose removes these handlers
            // before disposing the layouts.
            m_quadResultsView.ActiveResultWindowChanged += WindowChanged;
            m_dualVertHorzResultView.ActiveResultWindowChanged += WindowChanged;

            ChangeView(ADemodViews_Stereo.Quad);

            // ActiveView seems to be needed before this will work, since sets the base's ResultsView
            // Creating an empty active view is the simplest way to do this.  These views won't be displayed.            
            ChangeView(ADemodViews_Stereo.AMPlusAF);
            // ChangeView sizes the dual layout as container height minus Location.Y, so copying
            // the quad layout's position fixes the dual layout's top edge.
            m_dualVertHorzResultView.Location = m_quadResultsView.Location;

            // Set up the results views and make sure the correct display of graph cursor show.
            ChangeView(ADemodViews_Stereo.Quad);

            //The Container call the Active View to load the secondary active view
            _activeView.SelectedWindow = 2;
            // Ends with window 1 selected; ViewChanged repeats the same 2-then-1 pair after every
            // layout change.
            _activeView.SelectedWindow = 1;

            // Check for State changing
            IEnumParameter viewParam = m_data.SafeGet<IEnumParameter>("View");
            // Any change of the "View" parameter rebuilds the layout through ViewChanged.
            EventConnectionManager.Add(viewParam, ViewChanged);

            // The quad layout is the base container's default view.
            DefaultView = m_quadResultsView;

            // Set the default soft panel to be Frequency
            DefaultPanel = new SoftPanelActivationInfo(typeof(FrequencyPanel), new object[] { this });
        }

        /// <summary>
        /// Callback to activate a new view.
        /// 
        /// Makes sure the results views are created and everything is hooked up correctly.
        /// </summary>
        /// <param name="view">View to change to</param>
        private void ChangeView(ADemodViews_Stereo view)
        {
            // The three graphs get their marker annotation size set for each layout.
            ChpGraph rfGraph = ((RFSpectrumControl)m_rfSpectrumControl).ADemodGraph;
            ChpGraph dwGraph = ((DemodWaveformControl)m_demodWaveformControl).ADemodGraph;
            ChpGraph afGraph = ((AFSpectrumControl)m_afSpectrumControl).ADemodGraph;

            // Quad shows four small panes and uses the smaller annotation; every other view uses
            // the larger one, matching ProcessZoomKey at normal window size.
            if (view == ADemodViews_Stereo.Quad)
            {
                rfGraph.DecreaseMarkerAnnotation();
                dwGraph.DecreaseMarkerAnnotation();
                afGraph.DecreaseMarkerAnnotation();

                // Quad places RF spectrum top left, AF spectrum bottom left, waveform top right
                // and metrics bottom right.
                m_quadResultsView.LeftTopResult = m_rfSpectrumControl;
                m_quadResultsView.LeftBottomResult = m_afSpectrumControl;
                m_quadResultsView.RightTopResult = m_demodWaveformControl;
                m_quadResultsView.RightBottomResult = m_metricsControl;
                ActiveView(m_quadResultsView);
            }
            else
            {
                rfGraph.IncreaseMarkerAnnotation();
                dwGraph.IncreaseMarkerAnnotation();
                afGraph.IncreaseMarkerAnnotation();

                // Each dual view puts the waveform on the left, the AF spectrum on the right and
                // metrics below, with a 50/50 vertical split.
                if (view == ADemodViews_Stereo.AMPlusAF)
                {
                    // Fills the container down from the layout's top; for example, a height of 600
                    // with Location.Y of 40 gives 560.
                    m_dualVertHorzResultView.Height = this.Height - m_dualVertHorzResultView.Location.Y;
                    m_dualVertHorzResultView.LeftResult = m_demodWaveformControl;
                    m_dualVertHorzResultView.RightResult = m_afSpectrumControl;
                    m_dualVertHorzResultView.BottomResult = m_metricsControl;
                    m_dualVertHorzResultView.YProportion = DualVertHorzResultView.WindowYProportion.FiftyFifty;
                    ActiveView(m_dualVertHorzResultView);
                }
                else if (view == ADemodViews_Stereo.FMPlusAF)
                {
                    m_dualVertHorzResultView.Height = this.Height - m_dualVertHorzResultView.Location.Y;
                    m_dualVertHorzResultView.LeftResult = m_demodWaveformControl;
                    m_dualVertHorzResultView.RightResult = m_afSpectrumControl;
                    m_dualVertHorzResultView.BottomResult = m_metricsControl;
                    m_dualVertHorzResultView.YProportion = DualVertHorzResultView.WindowYProportion.FiftyFifty;
                    ActiveView(m_dualVertHorzResultView);
                }
                else if (view == ADemodViews_Stereo.PhaseLockedPlusAF)
                {
                    m_dualVertHorzResultView.Height = this.Height - m_dualVertHorzResultView.Location.Y;
                    m_dualVertHorzResultView.LeftResult = m_demodWaveformControl;
                    m_dualVertHorzResultView.RightResult = m_afSpectrumControl;
                    m_dualVertHorzResultView.BottomResult = m_metricsControl;
                    m_dualVertHorzResultView.YProportion = DualVertHorzResultView.WindowYProportion.FiftyFifty;
                    ActiveView(m_dualVertHorzResultView);
                }
                else if (view == ADemodViews_Stereo.StereoBalance)
                {
                    m_dualVertHorzResultView.Height = this.Height - m_dualVertHorzResultView.Location.Y;
                    m_dualVertHorzResultView.LeftResult = m_demodWaveformControl;
                    m_dualVertHorzResultView.RightResult = m_afSpectrumControl;
                    m_dualVertHorzResultView.BottomResult = m_metricsControl;
                    m_dualVertHorzResultView.YProportion = DualVertHorzResultView.WindowYProportion.FiftyFifty;
                    ActiveView(m_dualVertHorzResultView);
                }
                else if (view == ADemodViews_Stereo.RDSDecodingResults)
                {
                    // The RDS view is a single view, so no panes are assigned.
                    ActiveView(m_FMStereoRDSDecodingView);
                }
                else
                {
                    // Any other view value shows the numeric results summary.
                    ActiveView(m_FMStereoRestultMetricsView);
                }
            }

            // Brings CurrentWindow in line with the new layout's selected pane; for the RDS and
            // summary views no pane matches and WindowChanged returns early.
            WindowChanged(this, null);            
        }


        /// <summary>
        /// Update the Soft Panels
        /// </summary>
        private void CreateSoftPanels()
        {
            // The preamp panel needs only the data dictionary, so it can be built before the
            // result controls.
            m_internalPreampPanel = new InternalPreampPanel(DataDictionary);
        }
        #region --- Key Presses ---

        /// <summary>
        /// Key handlers follow one pattern: let the base class process the key, then show the
        /// matching soft panel with this container as its argument.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            base.ProcessAmplitudeKey();
            SetContext(typeof(AmplitudePanel_Stereo));
        }

        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            SetContext(typeof(BandwidthPanel));
        }

        protected override void ProcessMarkerKey()
        {
            // SelectedMarker is one-based and the marker arrays are zero-based, so marker 1 uses
            // index 0.
            IIntParameter selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            int selectedMarkerNumber = selectedMarker.Value - 1;
            IEnumParameterArray markerModeArray = m_data.SafeGet<IEnumParameterArray>("MarkerMode");

            // Only a marker that is off gets switched on and assigned a trace; a marker already on
            // keeps its trace.
            if (((MarkerMode)markerModeArray[selectedMarkerNumber].Value) == MarkerMode.Off)
            {
                markerModeArray[selectedMarkerNumber].Value = MarkerMode.Position;

                IEnumParameterArray markerTraceNumArr = m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum");
                int curWindow;
                // With no CurrentWindow parameter, the RF spectrum window is assumed, which falls
                // to the default Quad case.
                if (m_data.SafeGet<IIntParameter>("CurrentWindow") != null)
                {
                    curWindow = m_data.SafeGet<IIntParameter>("CurrentWindow").Value;
                }
                else
                {
                    curWindow = (int)ADemodViews.RFSpectrum;
                }               
                // The trace depends on layout and window: in Quad, window 2 gives WaveformA, 3
                // gives AFSpectrumA and any other gives RFSpectrumA.
                switch ((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value)
                {
                    case ADemodViews_Stereo.Quad:
                        switch (curWindow)
                        {
                            case 2:
                                markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.WaveformA;
                                break;
                            case 3:
                                markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.AFSpectrumA;
                                break;
                            default:
                                markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.RFSpectrumA;
                                break;
                        }

                        break;

                    case ADemodViews_Stereo.AMPlusAF:
                        // In the dual views, window 3 selects the waveform trace and any other
                        // selects the AF spectrum trace, each view using its own letter from B to
                        // E.
                        if (curWindow == 3) markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.WaveformB;
                        else markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.AFSpectrumB;
                        break;

                    case ADemodViews_Stereo.FMPlusAF:
                        if (curWindow == 3) markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.WaveformC;
                        else markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.AFSpectrumC;
                        break;

                    case ADemodViews_Stereo.PhaseLockedPlusAF:
                        if (curWindow == 3) markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.WaveformD;
                        else markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.AFSpectrumD;
                        break;

                    case ADemodViews_Stereo.StereoBalance:
                        if (curWindow == 3) markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.WaveformE;
                        else markerTraceNumArr[selectedMarkerNumber].Value = MarkerTrace_Stereo.AFSpectrumE;
                        break;
                    // RDS and summary views assign no trace, though the marker has already been
                    // switched to Position.
                    default:
                        break;
                }
            }

            // Base marker handling runs after the trace is set, so it sees the new mode and trace.
            base.ProcessMarkerKey();
            SetContext(typeof(MarkerPanel));
        }


        protected override void ProcessMarkerFunctionKey()
        {
            base.ProcessMarkerFunctionKey();
            SetContext(typeof(MarkerFunctionPanel));
        }

        protected override void ProcessNextMarkerKey()
        {
            base.ProcessNextMarkerKey();
            SetContext(typeof(MarkerToPanel));
        }

        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();
            SetContext(typeof(MeasSetupPanel));
        }

        protected override void ProcessPeakSearchKey()
        {
            base.ProcessPeakSearchKey();
            SetContext(typeof(PeakSearchPanel));
            // After the panel switch, a peak search is run at once on the selected marker, which
            // defaults to 1 when no selection parameter exists.
            ExecutePeakSearch execPeakSearch = new ExecutePeakSearch(m_data);
            execPeakSearch.ExecuteMaxMinSearchFixed(GetSelectedMarkerNum(), true, false);
        }

        protected override void ProcessFrequencyKey()
        {
            base.ProcessFrequencyKey();
            SetContext(typeof(FrequencyPanel));
        }

        protected override void ProcessSourceKey()
        {
            base.ProcessSourceKey();
            SetContext(typeof(SourcePanel));
        }

        protected override void ProcessSpanKey()
        {
            base.ProcessSpanKey();
            SetContext(typeof(XScalePanelInfo));
        }

        protected override void ProcessSweepKey()
        {
            base.ProcessSweepKey();
            SetContext(typeof(SweepControlPanel));
        }

        protected override void ProcessTraceKey()
        {
            base.ProcessTraceKey();
            SetContext(typeof(TraceDetPanel));
        }

        /// <summary>
        /// Unlike the other keys, this skips the base handler and builds the trigger panel from the
        /// data dictionary and false instead of from this container.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // Assigning a TriggerPanelInfo to the context will persist so return back to this page
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.TriggerPanelInfoEx), new object[] { m_data, false }));
        }

        protected override void ProcessZoomKey()
        {
            base.ProcessZoomKey();

            ChpGraph rfGraph = ((RFSpectrumControl)m_rfSpectrumControl).ADemodGraph;
            ChpGraph dwGraph = ((DemodWaveformControl)m_demodWaveformControl).ADemodGraph;
            ChpGraph afGraph = ((AFSpectrumControl)m_afSpectrumControl).ADemodGraph;
            // Window state is read after base.ProcessZoomKey has run.
            var windowState = (WindowState)_windowState.Value;
            var currentView = (ADemodViews)this.m_data.SafeGet<IEnumParameter>("View").Value;
            // Maximizing a window enlarges the annotation. At normal size, only the Quad
            // layout's small windows use the smaller annotation.
            if (windowState != WindowState.Normal)
            {
                rfGraph.IncreaseMarkerAnnotation();
                dwGraph.IncreaseMarkerAnnotation();
                afGraph.IncreaseMarkerAnnotation();
            }
            else
            {
                // Only reduce it for the Quad view at normal size because its windows are small.
                if (currentView == ADemodViews.Quad)
                {
                    rfGraph.DecreaseMarkerAnnotation();
                    dwGraph.DecreaseMarkerAnnotation();
                    afGraph.DecreaseMarkerAnnotation();
                }
                else
                {
                    rfGraph.IncreaseMarkerAnnotation();
                    dwGraph.IncreaseMarkerAnnotation();
                    afGraph.IncreaseMarkerAnnotation();
                }
            }
        }

        /// <summary>
        /// Skips the base handler and opens the stereo view display panel directly.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            SetContext(typeof(ViewDisplayPanel_Stereo));
        }

        #endregion

        #region --- Operational Code ---

        /// <summary>
        /// Callback when an active result window's selected window is changed
        /// </summary>
        /// <param name="sender">Event sender the control</param>
        /// <param name="e">Event arguments</param>
        private void WindowChanged(object sender, EventArgs e)
        {
            // Snapshot taken so the event fires only on a real change.
            int originalVal = m_currentWindow.Value;
            // The active layout's selected pane; for single views it matches none of the controls
            // below.
            IResultControl theWin = _activeView.CurrentWindow;

            // Need to set the base's current window so it knows who in responsible for drawing the traces
            if (theWin == (IResultControl)m_rfSpectrumControl)
            {
                // Writing CurrentWindow tells the base which control draws the traces.
                m_currentWindow.Value = (int)ADemodViews.RFSpectrum;
            }
            else if (theWin == (IResultControl)m_demodWaveformControl)
            {
                m_currentWindow.Value = (int)ADemodViews.DemodWaveform;
            }
            else if (theWin == (IResultControl)m_afSpectrumControl)
            {
                m_currentWindow.Value = (int)ADemodViews.AFSpectrum;
            }

            else if (theWin == (IResultControl)m_metricsControl)
            {
                // The metrics control and the summary control both map to the Metric window.
                m_currentWindow.Value = (int)ADemodViews.Metric;
            }
            else if (theWin == m_resultSummary)
            {             
                m_currentWindow.Value = (int)ADemodViews.Metric;
            }
            else
            {
                // An unrecognised pane leaves CurrentWindow alone, raises no event and skips the
                // soft panel refresh.
                return;
            }

            // Only call when the current window actually changes
            if (originalVal != m_currentWindow.Value && ResultWindowChanged != null)
            {
                // Listeners only hear of real changes, e.g. RF spectrum to AF spectrum, not
                // reselection of the same pane.
                ResultWindowChanged(this, EventArgs.Empty);
            }

            // Only Update the softpanel controls
            PanelBase.SetContext(PanelBase.CurrentContext);
        }


        /// <summary>
        /// Callback when the view parameter changes.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void ViewChanged(object sender, EventArgs e)
        {
       
            ((Control)this).SafeBeginInvoke(new MethodInvoker(() =>
            {
                // Runs later on the UI thread, since the parameter change may be raised from
                // another thread; the view is read again at that point.
                ChangeView((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value);
                // Reselects window 2 then 1, as Initialize does, then syncs CurrentWindow with the
                // new selection.
                _activeView.SelectedWindow = 2;
                _activeView.SelectedWindow = 1;
                WindowChanged(null, null);
                return;
            }));
         }


        /// <summary>
        /// Context switcher - changes the soft panel context
        /// </summary>
        /// <param name="type">Panel to set</param>
        public void SetContext(Type type)
        {
            // Stored before the panel is shown, so it records every request, including the preamp
            // panel.
            m_context = type;
            if (type == typeof(InternalPreampPanel))
            {
                // Reuses the single preamp panel instance rather than creating a new one.
                PanelBase.SetContext(m_internalPreampPanel);
            }
            else
            {
                // Other panels are created from their type on each call, with this container as
                // the constructor argument.
                PanelBase.SetContext(new SoftPanelActivationInfo(type, new object[] { this }));
            }
        }

        /// <summary>
        /// Gets the currently selected marker number, or 1 when no marker selection is available.
        /// </summary>
        /// <returns>Selected marker number</returns>
        private int GetSelectedMarkerNum()
        {
            // Falls back to marker 1 when the dictionary has no SelectedMarker parameter;
            // otherwise returns its one-based value unchanged.
            int markerNumber = 0;
            IIntParameter selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            if (selectedMarker == null)
            {
                markerNumber = 1;
            }
            else
            {
                markerNumber = selectedMarker.Value;
            }
            return markerNumber;
        }
        #endregion

        #region --- Query Callbacks ---

        /// <summary>
        /// Help context used for auto couple
        /// </summary>
        public override int AutoCoupleHelpContext
        {
            get
            {
                // Fixed help context number returned for auto couple.
                return 27135;
            }
        }

        /// <summary>
        /// Override so that we can add our own calls
        /// </summary>
        protected override void DrawResults()
        {
            // Holds the data object's sync lock for the whole redraw, so code locking the same
            // object waits until the base and all four controls have drawn.
            lock (DataObject.SyncRoot)
            {
                base.DrawResults();
                ((RFSpectrumControl)m_rfSpectrumControl).DrawResults();
                ((DemodWaveformControl)m_demodWaveformControl).DrawResults();
                ((AFSpectrumControl)m_afSpectrumControl).DrawResults();
                ((MetricsControl)m_metricsControl).DrawResults();
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing; handlers are removed before each layout is
            // disposed.
            if (disposing)
            {
                if (m_quadResultsView != null)
                {
                    m_quadResultsView.ActiveResultWindowChanged -= WindowChanged;
                    m_quadResultsView.Dispose();
                }
                if (m_dualVertHorzResultView != null)
                {
                    m_dualVertHorzResultView.ActiveResultWindowChanged -= WindowChanged;
                    m_dualVertHorzResultView.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class cleans up after this class's own resources.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        /// <summary>
        /// Delegate type with the same signature as ChangeView.
        /// </summary>
        private delegate void delegate_ADemodViewsStereo(ADemodViews_Stereo view);
    }
}
