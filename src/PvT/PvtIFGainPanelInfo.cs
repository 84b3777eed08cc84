/*
 * Reuses the shared IF gain panel for PvT, changing only the help context of the panel and of its
 * auto, high gain and low gain keys.
 */
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Agilent.SA.Instrument.Shared;
using Keysight.SA.Instrument.FrontEnd;

namespace Agilent.SA.Measurements.PvT
{
    public class PvtIFGainPanelInfo : IfGainPanelInfo
    {
        public PvtIFGainPanelInfo(IDataDictionary data)
            : base(data)
        {
            this.HelpContext = 20770;
            IfGainAuto.HelpContext = 20746;
            // The high and low gain keys share one help context.
            HighGain.HelpContext = 20747;
            LowGain.HelpContext = 20747;
        }
    }
}
