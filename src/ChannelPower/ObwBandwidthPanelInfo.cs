/*
 * Reuses the bandwidth soft-key panel for occupied bandwidth and replaces its help contexts with
 * its own.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Summary description for ObwBandwidthPanelInfo.
    /// </summary>
    public class ObwBandwidthPanelInfo : BandwidthPanelInfo
	{
		public ObwBandwidthPanelInfo(IDataDictionary dic)
			: base(dic)
		{

		}

        public override void InitializePanelInfo()
        {
            // The base call must come first so the buttons exist before their help contexts are
            // set.
            base.InitializePanelInfo();
            this.HelpContext = 6550;
            this.ResBWButton.HelpContext = 6509;
            this.VideoBWButton.HelpContext = 6510;
            this.FilterTypeButton.HelpContext = 6511;
        }
    }
}
