/*
 * Hosts the result views of the modulation analysis measurement, switches between them when the
 * view-type parameter changes, and draws the active view on each refresh. The run-time constructor
 * reads parameters from the measurement's data dictionary, then builds the measurement bar, the
 * default soft panel and the views, in that order. It wires parameter change events through
 * EventConnectionManager. DrawResults draws only when the measurement flags new results, holding
 * the measurement's SyncRoot lock. After drawing it sets the pass/fail cell and retunes the
 * refresh interval from the time the draw took. Hardware keys map to soft panel contexts or to the
 * marker UI handler.
 */
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	#region using

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.OfdmaUtilities;
    using Agilent.SA.Graph.OfdmaUtilities;
    using Agilent.SA.Measurements.SOApps;
    using Agilent.SA.Utils;
    #endregion

    /// <summary>
    /// View container of the modulation analysis measurement.
    /// </summary>
    [DesignerCategory("")]
    public class WimaxOfdmaModAnalysisViewContainer : MeasurementViewContainer
	{
        #region overrides

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
                {
                    if (disposing)
                    {
                        if (null != components)
                        {
                            components.Dispose();
                        }
                    }
                    base.Dispose(disposing);
                }
        #endregion overrides

        #region private & protected members

        private IContainer components;

        // Members of the parent class ApplicationViewContainerCordic
        private IMeasurement m_ParentMeas;
        /// <summary>
        /// The measurement given to the run-time constructor. The designer constructor leaves it
        /// null.
        /// </summary>
        public IMeasurement ParentMeas { get { return m_ParentMeas; } }
        /// <summary>
        /// Filled by CreateGraphTables. It holds the graphs of the polar view only.
        /// </summary>
        private Agilent.SA.Graph.DisplayBase[] m_Graphs;
        private IDataDictionary m_data;
        /// <summary>
        /// Platform database table, read from the data dictionary under "PlatformDatabase" at
        /// construction.
        /// </summary>
        private Hashtable m_Platform;

        /// <summary>
        /// Display names assigned to the matching views in CreateViews.
        /// </summary>
        private const string PolarViewName = "Polar View";
        private const string SpectralFaltnessViewName = "Spectral Flatness";
        private const string SymbolErrorQuadViewName = "Symbol Error";
        private const string SymbolPowerQuadViewName = "Symbol Power";
        private const string ZoneBurstMapViewName = "Zone Map";
        private const string SpectrumViewName = "Power vs. Time/Spectrum";
        private const string PeakAverageViewName = "Peak/Average Metrics";

        private WimaxMeasBar m_MeasurementBar;
        /// <summary>
        /// Read from the dictionary key "m_isPausing". ProcessSweepKey passes the same key string
        /// to the sweep control panel.
        /// </summary>
        private IBooleanParameter m_isPausing;

        /// <summary>
        /// Bound to "DispViewType". Its value is cast to ViewType to choose the active view in
        /// SwitchView and the view drawn in DrawResults.
        /// </summary>
        private IEnumParameter m_ViewType;
        // preamp
        private IBooleanParameter m_EnforceAtten;

        // Measurement Object.
        private InputFreqSetParameter m_centerFrequency;
        /// <summary>
        /// Handles the marker and peak search keys. It is built last in the constructor because it
        /// takes this container and the measurement's marker data handler.
        /// </summary>
        private WimaxOfdmaModAnalysisMarkerUIHandler m_markerUiHandler;

        // Result Views
        private IqMeasuredPolarView m_PolarView;
        private SpectralFlatnessView m_SpectralFlatnessView;
        private SymbolErrorQuadView m_SymbolErrorQuadView;
        private SymbolPowerQuadView m_SymbolPowerQuadView;
        private ZoneBurstMapView m_ZoneBurstMapView;
        private OfdmaSpectrumResultView m_SpectrumView;
        private PeakAverageView m_PeakAverageView;
        /// <summary>
        /// Times each DrawResults call. The elapsed milliseconds set the next refresh interval.
        /// </summary>
        private Stopwatch m_DrawResultSw = new Stopwatch();
        #endregion

        #region public members
        
        /// <summary>
        /// Raised at the end of every DrawResults call that passes the screen capture check,
        /// whether or not any results were drawn.
        /// </summary>
        public event System.EventHandler TraceRefreshed;
        #endregion

        #region constructors

        /// <summary>
        /// Parameterless constructor.  Used by the designer.
        /// </summary>
        public WimaxOfdmaModAnalysisViewContainer()
            : base()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.  Used during run-time to display this measurement.
        /// </summary>
        /// <param name="theMeas">Pointer to the measurement</param>
        /// <param name="parentView">Pointer to the parent view</param>
        public WimaxOfdmaModAnalysisViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // The measurement and its dictionary are stored first, because every later
            // initialisation step reads parameters through m_data.
            m_ParentMeas = theMeas;
            m_data = m_ParentMeas.DataDictionary;
            m_Platform = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            OfdmaColorUtilities colorutility = new OfdmaColorUtilities();  // Necessary for selecting themes (which require theme colors?)... 
            InitializeComponent();

            // Order matters here. Data objects come before the measurement bar. CreateViews must
            // run before CreateGraphTables, which reads m_PolarView.Graphs, and before the marker
            // handler is built.
            InitializeDataObjects();            
            InitializeMBandAF();
            CreateSoftPanels();
            
            CreateViews();

            //TerminationProvider是一个内部属性
            TerminationProvider = new SOAppsTerminationProvider(m_data);

            // Only the polar view is passed, so m_Graphs holds just that view's graphs.
            CreateGraphTables(new IGraphContainer[] { m_PolarView });

            // The cast throws InvalidCastException unless the measurement is a
            // WimaxOfdmaModAnalysisMeasurement.
            m_markerUiHandler = new WimaxOfdmaModAnalysisMarkerUIHandler(m_data, this, ((WimaxOfdmaModAnalysisMeasurement)m_ParentMeas).MarkerDataHandler);
        }
        #endregion

        #region methods

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Base handling runs first. On hiding, six of the views release their subscription
            // resources; the symbol power quad view forwards this to three of its controls.
            base.OnVisibleChanged(e);
            // Release Subscription Resources Manually When This Container 
            // becomes invisible (while switching measurements for example).
            // DisplayBit (see Display.cs) provide a descent event when
            // IsRunning... when ScienceEngine is stopped.
            // It is now a good time to release resources.
            if (!Visible)
            {
                m_PolarView.ReleaseResources();
                m_SpectralFlatnessView.ReleaseResources();
                m_SymbolErrorQuadView.ReleaseResources();
                m_SymbolPowerQuadView.ReleaseResources();
                m_ZoneBurstMapView.ReleaseResources();
                m_SpectrumView.ReleaseResources();
            }
        }
        #endregion

        //*************************************
        #region Initialization methods

        private void InitializeComponent()
        {
            this.Name = "WimaxOfdmaModAnalysisViewContainer";
        }

		/// <summary>
		/// Looks up the view type, pause, attenuation, centre frequency and preamp parameters by
		/// name. It then subscribes to the view type, preamp state and preamp band change events.
		/// The preamp parameters are only used for subscribing and are not kept in fields.
		/// </summary>
		private void InitializeDataObjects()
		{
            // Moved onto "View Type" Softkey Event.
			m_ViewType = m_data.SafeGet<IEnumParameter>("DispViewType");
            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");
            m_EnforceAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_centerFrequency = m_data.SafeGet<InputFreqSetParameter>("Center Frequency");

            EventConnectionManager.Add(m_ViewType, ViewSwitch_ValueChanged);
            IBooleanParameter preampState = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preampBand     = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            EventConnectionManager.Add(preampState, preamp_ValueChanged);
            EventConnectionManager.Add(preampBand, preampBand_ValueChanged);
		}

		private void CreateSoftPanels()
		{
			// The default soft panel is the frequency panel, with the same arguments that
			// ProcessFrequencyKey passes.
			DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[] {Measurement, false, false});			
			SetSoftPanelAutoControl(true);
            SetHelpID();
        }

        private void SetHelpID()
        {
        }
        /// <summary>
        /// Each view gets its display name, fills the container and is registered with AddView. The
        /// peak/average view is the exception and is not passed to AddView.
        /// </summary>
        private void CreateViews()
        {
            m_PolarView = new IqMeasuredPolarView(m_ParentMeas, this);
            m_PolarView.ViewName = PolarViewName;
            m_PolarView.Dock = DockStyle.Fill;
            AddView(m_PolarView);

            m_SpectralFlatnessView = new SpectralFlatnessView(m_ParentMeas, this);
            m_SpectralFlatnessView.ViewName = SpectralFaltnessViewName;
            m_SpectralFlatnessView.Dock = DockStyle.Fill;
            AddView(m_SpectralFlatnessView);

            m_SymbolErrorQuadView = new SymbolErrorQuadView(m_ParentMeas, this);
            m_SymbolErrorQuadView.ViewName = SymbolErrorQuadViewName;
            m_SymbolErrorQuadView.Dock = DockStyle.Fill;
            AddView(m_SymbolErrorQuadView);

            m_SymbolPowerQuadView = new SymbolPowerQuadView(m_ParentMeas, this);
            m_SymbolPowerQuadView.ViewName = SymbolPowerQuadViewName;
            m_SymbolPowerQuadView.Dock = DockStyle.Fill;
            AddView(m_SymbolPowerQuadView);

            m_ZoneBurstMapView = new ZoneBurstMapView(m_ParentMeas, this);
            m_ZoneBurstMapView.ViewName = ZoneBurstMapViewName;
            m_ZoneBurstMapView.Dock = DockStyle.Fill;
            AddView(m_ZoneBurstMapView);

            m_SpectrumView = new OfdmaSpectrumResultView(m_ParentMeas,this);
            m_SpectrumView.ViewName = SpectrumViewName;
            m_SpectrumView.Dock = DockStyle.Fill;
            AddView(m_SpectrumView);

            m_PeakAverageView = new PeakAverageView(m_ParentMeas, this);
            m_PeakAverageView.ViewName = PeakAverageViewName;
            m_PeakAverageView.Dock = DockStyle.Fill;

            // The polar view is active at start, the same view SwitchView picks for an unknown
            // view type.
            ActiveView(m_PolarView);
        }
        /// <summary>
        /// Concatenates the Graphs of each container into one typed array. Example: containers with
        /// 2 and 3 graphs give a 5-element array. ToArray throws InvalidCastException if any entry
        /// is not a DisplayBase.
        /// </summary>
        private void CreateGraphTables(IGraphContainer[] views)
        {
            ArrayList graphList = new ArrayList();
            for (int i = 0; i < views.Length; i++)
            {
                graphList.AddRange(views[i].Graphs);
            }
            
            // Initialize MainGraph for Corcdic transparency support
            m_Graphs = (DisplayBase[])graphList.ToArray(typeof(DisplayBase));
        }
        #endregion
        //*************************************

        #region Event Handlers
        private void BackToPreviousPenel(object sender, System.EventArgs e)
        {
            // Returns the soft panel to the one shown before.
            PanelBase.Previous();
        }
        private void OnSyncSourceOffBtnClick(object sender, System.EventArgs e)
        {
			// recall last panel
			PanelBase.Previous();
        }
        #endregion

        #region Key processing
        protected override void ProcessMarkerKey()
        {
            // Marker key handling is delegated to the marker UI handler.
            m_markerUiHandler.MarkerHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            // Opens a blank panel titled for Marker To, passing its help ID.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.MarkerTo, (int)AgMsaApplicationExtSaId. LTE_MARKER_TO_MENU }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.MarkerFunction, (int)AgMsaApplicationExtSaId.LTE_MARKER_FUNCTION_MENU }));
        }

        protected override void ProcessPeakSearchKey()
        {
            // When help mode is on, the key shows help for the marker menu instead of running a
            // peak search.
            if (AppCommon.AppHelpProvider.State)
            {
                AppCommon.AppHelpProvider.Show((int)AgMsaApplicationExtSaId.LTE_MARKER_MENU);
            }
            else
            {
                m_markerUiHandler.PeakSearchHKeyPressed();
            }
        }

        protected override void ProcessFrequencyKey()
        {
            // These are the same arguments used for the default panel in CreateSoftPanels.
            object[] parameters = new object[] { Measurement, false, false };
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), parameters));
        }

        protected override void ProcessSpanKey()
        {
            // The X scale panel receives this container as its only argument, as does the Y scale
            // panel in ProcessAmplitudeKey.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(XScalePanelInfo),
                new object[] { this }));
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(YScalePanelInfo),
                new object[] { this }));
        }

        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BWPanelInfo)));
        }

        protected override void ProcessTriggerKey()
        {
            // The trigger panel receives the data dictionary and true.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.TriggerPanelInfoEx),
                new object[] { m_data, true }));
        }

        protected override void ProcessSweepKey()
        {
            // The sweep panel is bound to the "m_isPausing" key of the dictionary, the same entry
            // m_isPausing was read from. It also gets two help IDs.
            PanelBase.SetContext(new Agilent.SA.Application.SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo),
                new object[] { _dataDictionary, "m_isPausing", (int)AgMsaApplicationExtSaId.LTE_THREE_PANEL_SWEEP_CONTROL, (int)AgMsaApplicationExtSaId.LTE_SWEEP_CONTROL }));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                new object[] { "Trace/Detector", (int)AgMsaApplicationExtSaId.LTE_TRACE_DETECTOR_MENU }));
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), new object[] { m_ParentMeas }));
        }

        protected override void ProcessViewDisplayKey()
        {
            // The display panel receives this container, two help IDs and the zone burst map view.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo),
                new object[] { this, new int[] { (int)AgMsaApplicationExtSaId.LTE_DISPLAY, (int)AgMsaApplicationExtSaId.LTE_MAIN }, m_ZoneBurstMapView }));
        }
        #endregion

        #region Init MeasBar & AnalogFunction Control
		
        private void InitializeMBandAF()
        {
            // The bar is docked at the top and set both as MeasurementBar and as a child control.
            // Its value-change events go through the same EventConnectionManager as the rest of
            // this container.
            m_MeasurementBar = new WimaxMeasBar(m_ParentMeas, false, true, true);
            m_MeasurementBar.BackColor = SystemColors.Control;
            m_MeasurementBar.Dock = DockStyle.Top;
            m_MeasurementBar.Location = new Point(0, 0);
            m_MeasurementBar.Name = "WimaxMeasBar";

            MeasurementBar = m_MeasurementBar;
            Controls.Add(m_MeasurementBar);

            m_MeasurementBar.InitializeValueChangedEvents(EventConnectionManager);

            // Associations are updated once the bar is wired. The active function is then pointed
            // at Center Frequency, so data entry targets that parameter.
            UpdateAssociations();

            // Add Association to Center Frequency
            ActiveFunction.SelectedObject = m_data.SafeGet<IParameter>("Center Frequency");
        }

        
        #endregion

        private void OnTotalAttenValueChanged(object sender, System.EventArgs e)
        {
            UpdateAllAttenSoftKeys();
        }

        private void UpdateAllAttenSoftKeys()
        {

        }

        #region value changed event handler for Preamp state and band

        /// <summary>
        /// Turning the preamp on reruns the band handler. That handler calls back here only while
        /// the preamp is off, and this method does nothing while the preamp is off, so the two
        /// handlers cannot recurse endlessly.
        /// </summary>
        private void preamp_ValueChanged(object sender, System.EventArgs e)
		{
            IBooleanParameter preampState = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            if (preampState.Value)
            {
                // force the preamp to be Calculated
                IEnumParameter preampBand = m_data["Internal Preamp Band"] as IEnumParameter;
                if (preampBand != null)
                {
                    preampBand_ValueChanged(preampBand, EventArgs.Empty);
                }
            }
		}

		private void preampBand_ValueChanged(object sender, System.EventArgs e)
		{
            IEnumParameter bandType = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            IBooleanParameter preampState = m_data["Internal Preamp"] as IBooleanParameter;
            if (preampState != null)
            {
                if (!preampState.Value)
                {
                    // don't want this turned on for Master
                    preamp_ValueChanged(preampState,EventArgs.Empty);
                }
            }
        }

        #endregion

        #region View Type
        private void ViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            // Switching is queued onto the control's thread through SafeBeginInvoke instead of
            // running inside the change event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(SwitchView));
        }

        private void SwitchView()
        {
             // Switching happens only when the measurement is a WimaxOfdmaModAnalysisMeasurement.
             // Setting IsResultsUpdated makes the next DrawResults draw the newly active view even
             // without new data.
             WimaxOfdmaModAnalysisMeasurement meas = m_ParentMeas as WimaxOfdmaModAnalysisMeasurement;
            if (meas != null)
            {
                // if this is the first time we have opened the view container force
                // the results window to refresh.
                meas.IsResultsUpdated = true;
                switch ((ViewType)m_ViewType.Value)
                {
                    case ViewType.PolarView:
                        ActiveView(m_PolarView);
                        break;

                    case ViewType.SpecFlatness:
                        ActiveView(m_SpectralFlatnessView);
                        break;

                    case ViewType.SymbolErrorQuad:
                        ActiveView(m_SymbolErrorQuadView);
                        break;

                    case ViewType.SymbolPowerQuad:
                        ActiveView(m_SymbolPowerQuadView);
                        break;

                    case ViewType.ZoneBurstMap:
                        ActiveView(m_ZoneBurstMapView);
                        break;

                    case ViewType.SpectrumView:
                        ActiveView(m_SpectrumView);
                        break;
                    case ViewType.Peak2AvgView:
                        ActiveView(m_PeakAverageView);
                        break;
                    // An unknown view type falls back to the polar view.
                    default:
                        // Default
                        ActiveView(m_PolarView);
                        break;
                }
            }
        }

        private void UpdatePassFail(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region DrawResults implementation

        protected override void DrawResults()
        {
            IApplicationView _appView = Parent as IApplicationView;
            // A pending screen capture ends the call early, before any drawing, before
            // TraceRefreshed is raised and before the interval is adjusted.
            if (_appView.IsSaveScreenImageGuideShown()) return; //don't DrawResults before screen capture in mark screen
            

            m_DrawResultSw.Reset();
            m_DrawResultSw.Start();
            WimaxOfdmaModAnalysisMeasurement meas =
                m_ParentMeas as WimaxOfdmaModAnalysisMeasurement;

            // Drawing happens only while the flag is set, and the flag is cleared afterwards, so
            // each update is drawn once. Inside this block the flag is true, so the quad and zone
            // views always get refresh true.
            if (meas != null && meas.IsResultsUpdated)
            {
                lock (meas.SyncRoot)
                {

                    // After drawing, the PASS/FAIL text of the measurement bar follows this
                    // LimitTest boolean.
                    IBooleanParameter limitTestRes = m_data["LimitTest"] as IBooleanParameter; 

                    switch ((ViewType)m_ViewType.Value)
                    {
                        case ViewType.PolarView:
                            {
                                m_PolarView.DrawResults();
                                                               
                            } break;

                        case ViewType.SpecFlatness:
                            {
                                m_SpectralFlatnessView.DrawResults();                               
                                
                            } break;

                        case ViewType.SymbolErrorQuad:
                            {
                                m_SymbolErrorQuadView.DrawResults(meas.IsResultsUpdated);                                
                                
                            } break;

                        case ViewType.SymbolPowerQuad:
                            {
                                m_SymbolPowerQuadView.DrawResults(meas.IsResultsUpdated);
                                
                            } break;
                        case ViewType.ZoneBurstMap:
                            {
                                m_ZoneBurstMapView.DrawResults(meas.IsResultsUpdated);
                            } break;

                        case ViewType.SpectrumView:
                            {
                                m_SpectrumView.DrawResults();
                            }
                            break;
                        case ViewType.Peak2AvgView:
                        {
                            m_PeakAverageView.DrawResults();
                        }
                        break;

                    }
                    // The flag is cleared while the lock is still held, after the active view has
                    // drawn.
                    meas.IsResultsUpdated = false;
                    if (limitTestRes.Value)
                    {
                        m_MeasurementBar.CellAB = "PASS";
                    }
                    else
                    {
                        m_MeasurementBar.CellAB = "FAIL";
                    }

                }

            }
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }

            m_DrawResultSw.Stop();
            long intervalHint = m_DrawResultSw.ElapsedMilliseconds;
            // Converts the draw time into the next refresh interval: 100 ms at minimum, 20% above
            // the draw time otherwise, and at most 1200 ms. Example: 50 ms gives 100, 500 ms gives
            // 600, and 2000 ms gives 2400, which is capped to 1200.
            long adjustedInterval = (intervalHint > 100)
                ? (long)(intervalHint * 1.2) /*20% tolerance*/
                : 100;//lowest possible value

            Interval = (int)Math.Min(1200L, adjustedInterval);
        }
        #endregion

        #region properties
        /// <summary>
        /// Read-only access to the views built in CreateViews. They are null when the designer
        /// constructor was used.
        /// </summary>
        public IqMeasuredPolarView IqMeasuredPolarView
        {
            get { return m_PolarView; }
        }
        public SpectralFlatnessView SpectralFlatnessView
        {
            get { return m_SpectralFlatnessView; }
        }
        public SymbolErrorQuadView SymbolErrorQuadView
        {
            get { return m_SymbolErrorQuadView; }
        }
        public SymbolPowerQuadView SymbolPowerQuadView
        {
            get { return m_SymbolPowerQuadView; }
        }
        public ZoneBurstMapView ZoneBurstMapView
        {
            get { return m_ZoneBurstMapView; }
        }

        public OfdmaSpectrumResultView OfdmaSpectrumResultView
        {
            get { return m_SpectrumView; }
        }
        public PeakAverageView PeakAverageView
        {
            get { return m_PeakAverageView; }
        }
        #endregion
        #region private delegate

        private delegate void VoidArgMethodDel();//wants to avoid Conflict to other MethodDel

	    #endregion
    }
}
