/*
 * Keeps the base IF gain panel's keys and only assigns help contexts: the panel reuses the
 * Advanced IF Gain key's context, and High and Low gain share one.
 */
using Agilent.SA.Measurements;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WcdmaRho
{
    internal class RhoIfGainPanelInfo : IfGainPanelInfo
    {
        public RhoIfGainPanelInfo(IDataDictionary data) : base(data)
        {
            this.HelpContext = 0x42F8; // _advanced IFGain help ctx
            this.IfGainAuto.HelpContext = 0x42C7;
            this.HighGain.HelpContext = 0x42C8;
            this.LowGain.HelpContext = 0x42C8;
        }
    }
}
