/*
 * Defines the "DUT Gain" panel. It has a single variable-display key at position 0, linked to the
 * DUT gain relative-amplitude parameter from the data dictionary, and that key is made the panel's
 * active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class DutGainPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        private Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_DutGainKey;
        public DutGainPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {
            Title = "DUT Gain";
            HelpContext = 57048;//Help Topic for DUT Gain

            // create softkeys
            m_DutGainKey = (Agilent.SA.Application.IActiveFunctionSoftKeyInfo)Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_DutGainKey);
            m_DutGainKey.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.VarDisplay;
            m_DutGainKey.Name = "m_DutGainKey";
            m_DutGainKey.Position = 0;
            m_DutGainKey.SetMultilineLabels("DUT Gain");
            // The key has no value of its own; it refers to the dictionary entry stored under
            // NameStrings.DUTGain.
            m_DutGainKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.DUTGain);
            m_DutGainKey.HelpContext = 57036;//DUT Gain Proliferated Key Help
            Add(m_DutGainKey);

            // This is assigned after Add, so the active function is a key the panel already holds.
            this.ActiveFunction = m_DutGainKey;
        }
    }
}
