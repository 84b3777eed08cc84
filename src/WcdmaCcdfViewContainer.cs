using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.Ccdf;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// WcdmaCcdfViewContainer
    /// </summary>
    public class WcdmaCcdfViewContainer : CcdfViewContainer
    {
        /// <summary>
        /// Constructs a WcdmaCcdfViewContainer
        /// </summary>
        /// <param name="theMeas">The measurement this view represents.</param>
        /// <param name="parentView">The parent app view.</param>
        public WcdmaCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        /// <summary>
        /// The WCDMA trigger panel also gets the data dictionary, unlike the multi-carrier
        /// container's trigger panel.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // Set Trigger context
            PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(TriggerPanelInfoEx),
                                       _dataDictionary, true, true, true));
        }
    }
}
