using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// This class defines the DTMB Spectrum Emission Mask (SEM) measurement view.  
    /// It is similar to LTE sem measurement view 
    /// </summary>
    public class DTMBSemViewContainer : SemMeasurementViewContainer
    {
        #region Constructor & Destructor

        /// <summary>
        /// Constructor for DTMBSemViewContainer.
        /// </summary>
        /// <param name="theMeas">IMeasurement</param>
        /// <param name="parentView">IApplicationMeasurementView</param>
        /// <param name="measMode">MeasMode</param>
        public DTMBSemViewContainer(IMeasurement theMeas, IApplicationView parentView,
            MeasMode measMode)
            : base(theMeas, parentView, measMode)
        {

            // Set Default SoftPanel to Freq Panel
            DefaultPanel = typeof(DVBFreqPanelInfo);
        } // constructor

        /// <summary>
        /// DTMB SEM Dispose function
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        } // Dispose()

        #endregion Constructor & Destructor

        /// <summary>
        /// The flags are positional and must follow the order of the measurement bar constructor;
        /// unlike ISDB-T, DTMB shows video device type info and no radio standard.
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            // Create measurement dashboard
            // DTMB sem measurement bar
            // use enable the cell A[Avg|Norm]
            m_measBar = new DTMBSemMeasBar(m_SemMeas,
                "DTMB",
                false,  // no radio standard
                false,  // no SAN measurement extensions
                true,   // has channel frequency info 
                false,  // no radio device type info            			
                true,   // has IF Gain info 
                true    // has video device type info           	
                );


            // We need to add the Measurement Bar to the ApplicationMeasurementView Control (Windows Forms).
            Controls.Add(m_measBar);

            // use yes or no to enable the cell ab
            m_measBar.UseCellAB = true;
            // Assigned only after the bar is in Controls, so the base class sees a bar that is
            // already parented to this view.
            MeasurementBar = m_measBar;
        } // CreateMeasurementBar()
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        } // ConnectEvents()

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        } // DisconnectEvents()

        protected override void BindDataObjects()
        {
            base.BindDataObjects();
        }

        protected override void AddDisplays()
        {
            base.AddDisplays();
        }
        /// <summary>
        /// Frequency goes to the shared DVB frequency panel rather than the base SEM frequency
        /// panel, matching the default panel set in the constructor.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(DVBFreqPanelInfo)));
        }
        /// <summary>
        /// Update here when there are more display addeds in the spectrum area to hide main display. 
        /// </summary>
        protected override void DrawResults()
        {
            base.DrawResults();
        }
        /// <summary>
        /// Left empty so that no amplitude correction trace is drawn for DTMB.
        /// </summary>
        protected override void UpdateAmpcorTrace()
        {
        }
        #region Help Setup
        /// <summary>
        /// Assign Help IDs to the Controls in this class.
        /// </summary>
        protected override void AssignHelpMapIds()
        {

            base.AssignHelpMapIds();
        } // AssignHelpMapIds()
        #endregion

    } // DTMBSemViewContainer
} // namespace
