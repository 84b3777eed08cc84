/*
 * Gives the CCDF IF gain panel, its auto key and the shared high and low gain keys their own help
 * contexts.
 */
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.Ccdf
{
    class CcdfIfGainPanelInfo : IfGainPanelInfo
    {
        public CcdfIfGainPanelInfo(IDataDictionary data)
            : base(data)
        {
            HelpContext = 7530;
            _ifGainAuto.HelpContext = 7509;
            _highGain.HelpContext = _lowGain.HelpContext = 7510;
        }
    }
}
