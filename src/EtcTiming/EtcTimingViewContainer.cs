/*
 * Hosts the timing measurement's single results view. It routes front-panel keys to the timing
 * soft panels and redraws results when the measurement flags them. The constructor runs a fixed
 * sequence. InitializeComponent builds the measurement bar; then the data dictionary and the
 * view-type and results-updated parameters are fetched. The termination provider, event
 * subscription, soft panels and timing view follow, and the view is activated. View-type changes
 * arrive in ViewType_ValueChanged and are moved onto the UI thread before ChangeView switches
 * views. DrawResults holds the measurement's SyncRoot lock while it checks and clears the
 * results-updated flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Interfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;

using Agilent.SA.Measurements.EtcTiming.ResultsViews;

namespace Agilent.SA.Measurements.EtcTiming
{
    /// <summary>
    /// View container for the timing measurement.
    /// </summary>
    [DesignerCategoryAttribute("")]
    public class EtcTimingViewContainer : MeasurementViewContainer
    {
        private System.ComponentModel.Container components = null;
        IDataDictionary m_data;
        /// <summary>
        /// Built from m_data in the constructor and also installed as the container's
        /// TerminationProvider.
        /// </summary>
        protected SOAppsTerminationProvider m_YUnitTermProvider;
        //////////////////////////////////////////////////////////
        // Data members.
        //////////////////////////////////////////////////////////

        private TimingView _TimingView = null;

        //for accessing the data in the meas. For converting from one object to another
        EtcTimingMeas m_parentMeas;

        /// <summary>
        /// Measurement's media data objects
        /// </summary>
        IEnumParameter m_ViewType = null;
        /// <summary>
        /// DrawResults redraws only while this flag is true and sets it back to false after each
        /// redraw.
        /// </summary>
        protected IBooleanParameter m_ResultsUpdated = null;

        // support views
        protected EtcMeasBar m_measBar;

        // internal preamp softkey
        protected InternalPreampPanel m_InternalPreampPanel;

        //////////////////////////////////////////////////////////
        // Methods.
        //////////////////////////////////////////////////////////
        #region
        // constructor/destructor
        public EtcTimingViewContainer()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        public EtcTimingViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // The cast throws InvalidCastException if the measurement passed in is not an
            // EtcTimingMeas.
            m_parentMeas = (EtcTimingMeas)theMeas;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // m_measBar already exists here because InitializeComponent, called just above,
            // created it through CreateMeasurementBar.
            MeasurementBar = m_measBar;
            UpdateAssociations();
            #region Custom view container setup code

            // This must run before the termination provider and CreateSoftPanels, which take
            // m_data, and before InitializeEventConnectionMgr, which subscribes to m_ViewType.
            InitializeDataObject();
            // Built from m_data, so it must follow InitializeDataObject.
            m_YUnitTermProvider = new SOAppsTerminationProvider(this.m_data);
            TerminationProvider = m_YUnitTermProvider;
            InitializeEventConnectionMgr();
            CreateSoftPanels();
            AddDisplays();

            //
            // This selects the initial screen
            //
            DefaultView = _TimingView;
            // DefaultView is assigned first, then the timing view is made active straight away.
            // The container therefore starts on the timing view whatever the view-type parameter
            // holds.
            InitializeActiveView();
            InitializeHelpID();
            #endregion
        }

        /// <summary>
        /// Bool to tell if the timing view is active
        /// </summary>
        /// <returns>True if the timing view is active</returns>
        private Boolean ActiveViewIsTiming()
        {
            // Checks the view-type parameter, not which view is on screen. The cast assumes the
            // enum parameter's Value holds a ViewType.
            if ((Agilent.SA.Measurements.EtcTiming.Enums.ViewType)this.m_ViewType.Value == Measurements.EtcTiming.Enums.ViewType.Timing)
            {
                return true;
            }

            return false;
        }

        private void AddDisplays()
        {
            _TimingView = new Agilent.SA.Measurements.EtcTiming.ResultsViews.TimingView(m_parentMeas);
            _TimingView.ViewName = "TIM_TimingView";
            AddView(_TimingView);
        }

        private delegate void ChangeViewDelegate();
        /// <summary>
        /// Runs on the UI thread, either called directly or posted there by ViewType_ValueChanged.
        /// </summary>
        private void ChangeView()
        {
            Agilent.SA.Measurements.EtcTiming.Enums.ViewType viewType = (Agilent.SA.Measurements.EtcTiming.Enums.ViewType)m_ViewType.Value;
            // Timing is the only handled value. Any other view type leaves the current view
            // active.
            switch (viewType)
            {
                case Agilent.SA.Measurements.EtcTiming.Enums.ViewType.Timing:
                    this.ActiveView(_TimingView);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Creates all measurement bar
        /// </summary>
        protected virtual void CreateMeasurementBar()
        {
            // InitializeComponent calls this before it uses m_measBar, so an override must assign
            // m_measBar.
            m_measBar = new EtcMeasBar(this.Measurement);
        }


        protected virtual void CreateSoftPanels()
        {
            // Needs m_data, so it can only run after InitializeDataObject.
            this.m_InternalPreampPanel = new InternalPreampPanel(this.m_data);

            SetSoftPanelAutoControl(true);
            // Frequency is the default panel, the same panel that ProcessFrequencyKey opens.
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), Measurement, false, false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected override void Dispose (bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose (disposing);
        }
        /// <summary>
        /// Update the display and draw the results.
        /// </summary>
        protected override void DrawResults()
        {
            // The lock makes the read and the reset of the results-updated flag one step with
            // respect to other code that locks SyncRoot.
            lock (m_parentMeas.SyncRoot)
            {
                // Skips redrawing when no new results are flagged. Clearing the flag afterwards
                // means the next call redraws only if the flag is set again.
                if (m_ResultsUpdated.Value)
                {
                    this._TimingView.UpdateResults();
                    this.m_ResultsUpdated.Value = false;
                }

                // TraceRefreshed is raised on every call, whether or not a redraw happened. Its
                // handlers run while SyncRoot is still held.
                if (this.TraceRefreshed != null)
                {
                    this.TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        private void InitializeActiveView()
        {
            this.ActiveView(_TimingView);
        }

        /// <summary>
        /// Setup the view container.
        /// </summary>
        private void InitializeComponent()
        {
            // initialize the measurement bar
            this.CreateMeasurementBar();
            this.SuspendLayout();

            // Measurement bar
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
            this.Controls.Add(m_measBar);

            // view container
            Name = "TIM_ViewContainer";
            this.Size = new System.Drawing.Size(784, 536);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Get the data objects and bind to local objects.
        /// </summary>
        private void InitializeDataObject()
        {
            // The measurement is read through its IDataContainer interface to reach its data
            // dictionary.
            IDataContainer dc = m_parentMeas;
            this.m_data = dc.DataDictionary;
            this.m_ViewType = this.m_data.SafeGet<IEnumParameter>("TIM_ViewType");
            this.m_ResultsUpdated = this.m_data.SafeGet<IBooleanParameter>("TIM_ResultsUpdated");
        }

        private void InitializeEventConnectionMgr()
        {
            // EventConnectionManager routes value changes of TIM_ViewType to
            // ViewType_ValueChanged.
            this.EventConnectionManager.Add(m_ViewType, new System.EventHandler(this.ViewType_ValueChanged));
        }

        /// <summary>
        /// Empty hook that derived containers can override; the constructor calls it last.
        /// </summary>
        protected virtual void InitializeHelpID() { }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Only hiding triggers anything. The trace result's resources are released through the
            // timing view.
            if (!this.Visible)
            {
                _TimingView.ReleaseResources();
            }
        }

        /// <summary>
        /// Handles the Amplitude key.
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            // Activate the softpanel
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EtcAmplitudeYscalePanelInfo), this.m_data));
        }

        /// <summary>
        /// Uses the base handling.
        /// </summary>
        protected override void ProcessAutoCoupleKey()
        {
            base.ProcessAutoCoupleKey();
        }

        /// <summary>
        /// Handle the Frequency key
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Activate the frequency softpanel
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.FreqPanelInfo), this.Measurement, false, false));
        }

        /// <summary>
        /// do nothing
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {

        }

        /// <summary>
        /// do nothing
        /// </summary>
        protected override void ProcessMarkerKey()
        {

        }

        protected override void ProcessMeasSetupKey()
        {
            // Opens the timing Meas Setup panel without passing a data dictionary argument.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Measurements.EtcTiming.SoftPanelInfos.MeasSetupPanelInfo)));
        }

        /// <summary>
        /// do nothing
        /// </summary>
        protected override void ProcessMeasureKey()
        {

        }

        /// <summary>
        /// do nothing
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {

        }

        protected override void ProcessNextWindowKey()
        {
            // Window cycling is delegated to the timing view only while the view type is Timing.
            if (this.ActiveViewIsTiming())
            {
                _TimingView.NextWindow();
            }
        }

        /// <summary>
        /// do nothing
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {

        }

        /// <summary>
        /// do nothing
        /// </summary>
        protected override void ProcessSourceKey()
        {

        }

        protected override void ProcessTriggerKey()
        {
            // The trigger panel receives the container's DataDictionary, a true flag and the
            // container itself.
            this.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), this.DataDictionary, true, this)
                );
        }

        protected override void ProcessViewDisplayKey()
        {
            // The View/Display panel opens only for the Timing view type; other values do nothing.
            Agilent.SA.Measurements.EtcTiming.Enums.ViewType viewType = (Agilent.SA.Measurements.EtcTiming.Enums.ViewType)m_ViewType.Value;
            switch (viewType)
            {
                case Measurements.EtcTiming.Enums.ViewType.Timing:

                    this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Measurements.EtcTiming.SoftPanelInfos.EtcTimingViewDisplayPanelInfo), this));
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// do nothing
        /// </summary>
        protected override void ProcessZoomKey()
        {

        }

        private void SetPreviousPanel(object sender, EventArgs e)
        {
            PanelBase.Previous();
        }

        private void SetSoftPanelBasedOnViewType(Agilent.SA.AppCommon.SoftPanel TimingPanel)
        {
            PanelBase.SetContext(TimingPanel);
        }

        /// <summary>
        /// The parameter change may be raised off the UI thread. BeginInvoke queues ChangeView onto
        /// the UI thread without waiting, and the early return stops it running twice.
        /// </summary>
        private void ViewType_ValueChanged(object sender, System.EventArgs e)
        {
            // cross thread check
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ChangeViewDelegate(ChangeView));
                return;
            }

            this.ChangeView();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Raised from DrawResults while the measurement's SyncRoot lock is held.
        /// </summary>
        public event System.EventHandler TraceRefreshed;

        /// <summary>
        /// Only the setter is overridden and it forwards to the base. Reads use the inherited
        /// getter.
        /// </summary>
        public override bool MeasBarVisible
        {
            set
            {
                base.MeasBarVisible = value;
            }
        }

        public override bool ScreenAnnotationVisible
        {
            set
            {
                base.ScreenAnnotationVisible = value;
            }
        }

        public override bool TraceAnnotationVisible
        {
            set
            {
                base.TraceAnnotationVisible = value;
            }
        }
        #endregion

    }


}
