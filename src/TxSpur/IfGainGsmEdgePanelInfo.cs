/*
 * Sets the help contexts of the IF gain panel and of its auto, high-gain and low-gain softkeys. It
 * chooses GSM or EDGE help IDs from the format passed as the first constructor argument, and the
 * softkeys themselves come from the base panel.
 */
using Agilent.SA.App.DrawEngineWrapper;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.Cls;
using Agilent.SA.Vsa.ScpiExecuter;
using Agilent.SA.Vsa.LTE.UI;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.TxSpur
{  
    ///<summary>             
    /// A <see cref="SoftPanelInfo"></see> which describes the IFGain panel (including softkeys
    /// and readouts)
    ///</summary>           
    public class IfGainGsmEdgePanelInfo : IfGainPanelInfo
    {
        public IfGainGsmEdgePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            MeasFormat _measFormat = (MeasFormat)constructorArgs[0];
            // MeasFormat.gsm picks the GSM IDs; any other format value gets the EDGE IDs, both for
            // the panel and for the three softkeys below.
            HelpContext = _measFormat == MeasFormat.gsm ? GsmIfGainHelpIDs.GeneralIfGainView : EdgeIfGainHelpIDs.GeneralIfGain;

            //Setting softkey help context
            IfGainAuto.HelpContext = _measFormat == MeasFormat.gsm ? GsmIfGainHelpIDs.IfGainAuto : EdgeIfGainHelpIDs.IfGainAuto;
            HighGain.HelpContext = _measFormat == MeasFormat.gsm ? GsmIfGainHelpIDs.IfGainHighGain : EdgeIfGainHelpIDs.IfGainHighGain;
            LowGain.HelpContext = _measFormat == MeasFormat.gsm ? GsmIfGainHelpIDs.IfGainLowGain : EdgeIfGainHelpIDs.IfGainLowGain;

        }
    }
}
