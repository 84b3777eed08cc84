/*
 * Reuses the base IF gain panel unchanged apart from its help contexts, with the high and low gain
 * keys sharing one context.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    class RhoIfGainPanelInfo : IfGainPanelInfo
    {
        public RhoIfGainPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            this.HelpContext = 26386;
            this.IfGainAuto.HelpContext = 26387;
            this.HighGain.HelpContext = 26388;
            this.LowGain.HelpContext = 26388;
        }
    }
}
