using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// This class defines the ISDB-T Spectrum Emission Mask (SEM) measurement view.  
    /// It is similar to LTE sem measurement view 
    /// </summary>
    public class ISDBTSemViewContainer : SemMeasurementViewContainer
    {
        #region Constructor & Destructor

        /// <summary>
        /// Constructor for ISDBTSemViewContainer.
        /// </summary>
        /// <param name="theMeas">IMeasurement</param>
        /// <param name="parentView">IApplicationMeasurementView</param>
        /// <param name="measMode">MeasMode</param>
        public ISDBTSemViewContainer(IMeasurement theMeas, IApplicationView parentView,
            MeasMode measMode)
            : base(theMeas, parentView, measMode)
        {
            // Set Default SoftPanel to Freq Panel
            DefaultPanel = typeof(DVBFreqPanelInfo);

        } // constructor

        /// <summary>
        /// ISDB-T SEM Dispose function
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        } // Dispose()

        #endregion Constructor & Destructor

        /// <summary>
        /// This function creates the measurement bar for the ISDB-T SEM measurement.
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            // Create ISDB-T SEM measurement bar
            // use enable the cell A[Avg|Norm]
            m_measBar = new ISDBTSemMeasBar(m_SemMeas,
                "ISDB-T",
                true,   // has radio standard 
                false,  // no SAN measurement extensions
                true,   // has channel frequency info
                false,  // no radio device type info            			
                true,   // has IF Gain info 
                false   // no video device type info              	
                );


            // We need to add the Measurement Bar to the ApplicationMeasurementView Control (Windows Forms).
            Controls.Add(m_measBar);

            MeasurementBar = m_measBar;
        } // CreateMeasurementBar()

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(DVBFreqPanelInfo)));
        }

        /// <summary>
        /// The measurement is passed so the ISDB-T setup panel can bind to this SEM instance's
        /// parameters.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(
                    typeof(MeasSetupPanelInfo_ISDBT), new object[] { m_SemMeas }));
        }

        /// <summary>
        /// The limit reference line is drawn by the video-app variant for this view.
        /// </summary>
        protected override void UpdateLimitReferenceLineForVideoApps()
        {
            UpdateLimitReferenceLine_VideoApps();
        }
    } // ISDBTSemViewContainer
} // namespace
