/*
 * CCDF view container that opens the extended trigger panel on the trigger key and, on the
 * frequency key, opens whatever activation info a derived class stored in FreqPanelActiveInfo.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.Ccdf;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class McCcdfViewContainer : CcdfViewContainer
    {
        /// <summary>
        /// This stays null unless a derived class sets it, and ProcessFrequencyKey passes it on
        /// unchanged.
        /// </summary>
        protected SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }

        /// <summary>
        /// Constructs a McCcdfViewContainer
        /// </summary>
        /// <param name="theMeas">The measurement this view represents.</param>
        /// <param name="parentView">The parent app view.</param>
        public McCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
        }

        /// <summary>
        /// Each press builds a new activation info with all three flags set to true.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            // Set Trigger context
            PanelBase.SetContext(new SoftPanelActivationInfo(
                                    typeof(TriggerPanelInfoEx),
                                                        true, true, true));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(FreqPanelActiveInfo);
        }
    }
}
