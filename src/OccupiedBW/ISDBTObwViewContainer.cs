/*
 * Occupied-bandwidth view container that makes DVBFreqPanelInfo both the default panel and the
 * panel opened by the frequency key.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.OccupiedBW
{
    public class ISDBTObwViewContainer : ObwViewContainer
    {
        public ISDBTObwViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // The default panel is given as a bare type because the panel needs no constructor
            // arguments.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }
    }
}
