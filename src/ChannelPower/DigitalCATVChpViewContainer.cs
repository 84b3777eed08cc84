using Agilent.SA.Application;


namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Channel power view container for digital cable TV. It swaps the default and frequency panels
    /// for the DVB frequency panel and uses its own measurement bar.
    /// </summary>
    public class DigitalCATVChpViewContainer : ChpViewContainer
    {
        #region Construction and destruction

        /// <summary>
        /// Constructor
        /// Inputs  : theMeas - the measurement that owns the container
        /// 			parentView - the parent application view
        /// </summary>
        public DigitalCATVChpViewContainer(IMeasurement theMeas, Application.Controls.IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // The DVB frequency panel opens first instead of the base default panel.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }
        #endregion

        #region Initialization methods
        /// <summary>
        /// Deliberately left empty so the base marker binding for video applications does not run.
        /// </summary>
        protected override void BindingMarkerForVideoApps()
        {
            // no markers, skip
        }

        /// <summary>
        /// Constructs the measurement bar child around
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            // Builds the measurement bar with the "DCTV" tag and a fixed set of boolean flags that
            // control what the bar shows.
            m_measBar = new DigitalVideoCommonMeasBar(m_theMeasurement, "DCTV", true, false, true, false, true, false);
        }

        /// <summary>
        /// Performs the initializing of the data object
        /// 
        /// </summary>
        protected override void InitializeDataObject()
        {
            // No cable-specific data setup; this defers to the base.
            base.InitializeDataObject();
        }

        /// <summary>
        /// Uses the base displays unchanged.
        /// </summary>
        protected override void AddDisplays()
        {
            base.AddDisplays();
        }
        #endregion

        #region Operational methods

        /// <summary>
        /// Purpose: This method processes the frequency key and the items under this 
        /// key are bundled here.
        ///          
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Opens the DVB frequency panel instead of the base frequency handling, and does not
            // call the base.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));

        }

        /// <summary>
        /// These key handlers add nothing to the base and only pass through.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();
        }


        /// <summary>
        /// Purpose: This method processes the Peak Search key and the items under this 
        /// key are bundled here
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            base.ProcessPeakSearchKey();
        }

        /// <summary>
        /// Purpose: This method processes the Marker key and the items under this 
        /// key are bundled here
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            base.ProcessMarkerKey();
        }

        /// <summary>
        /// Purpose: This method processes the View/Display key and the items under this 
        /// key are bundled here
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            base.ProcessViewDisplayKey();
        }

        /// <summary>
        /// Purpose: This method processes the Zoom key and the items under this 
        /// key are bundled here
        /// </summary>
        protected override void ProcessZoomKey()
        {
            base.ProcessZoomKey();
        }

        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
        }
        #endregion


        #region Draw Methods

        /// <summary>
        /// Result drawing is left entirely to the base.
        /// </summary>
        protected override void DrawResults()
        {
            base.DrawResults();
        }
        #endregion

        #region Help system methods

        /// <summary>
        /// Help map IDs are the base assignments.
        /// </summary>
        protected override void AssignHelpMapIds()
        {
            base.AssignHelpMapIds();
        }

        #endregion

    }
}
