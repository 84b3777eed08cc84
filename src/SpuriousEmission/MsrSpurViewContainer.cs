using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Keysight.SA.Graphics;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// MSR spurious emission measurement view container.
    /// </summary>
    public class MsrSpurViewContainer : SpuriousEmissionViewContainer
    {
        #region Properties

        /// <summary>
        /// Activation info of the Frequency panel. 
        /// </summary>
        private SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="theMeas">The measurement.</param>
        /// <param name="parentView">The parent view for the container.</param>
        public MsrSpurViewContainer(IMeasurement theMeas, IApplicationView parentView) :
            base(theMeas, parentView)
        {
            // One activation info is created up front and reused both as the default panel and by
            // the Freq key.
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(MsrFreqPanelInfo),false);

            DefaultPanel = FreqPanelActiveInfo;
        }
        #endregion

        #region Base Class Protected Methods

        /// <summary>
        /// Method to process the 'Trigger' key.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
           // The trigger panel comes from its extended variant. The three flags are passed to the
           // activation info unchanged.
           PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }

        /// <summary>
        /// Method to process the 'Freq' key.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(FreqPanelActiveInfo);
        }

        /// <summary>
        /// Method to process the 'Meas Setup' key.
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            // Passing this container gives the Meas Setup panel its owning view.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrSpurMeasSetupPanelInfo), this));
        }
        #endregion
    }
}
