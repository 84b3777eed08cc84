/*
 * Reuses the base bandwidth soft panel and only replaces the help context IDs for the panel and
 * its resolution bandwidth, video bandwidth and filter type keys.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ChpBandwidthPanelInfo : BandwidthPanelInfo
    {
        #region Constructor
        public ChpBandwidthPanelInfo(IDataDictionary dic)
            : base(dic)
        {
        }
        #endregion

        #region Method
        public override void InitializePanelInfo()
        {
            // Base setup runs first, so the help IDs set below replace any it assigned.
            base.InitializePanelInfo();

            HelpContext = 6049;
            ResBWButton.HelpContext = 6009;
            VideoBWButton.HelpContext = 6010;
            FilterTypeButton.HelpContext = 6011;
        }
        #endregion
    }
}
