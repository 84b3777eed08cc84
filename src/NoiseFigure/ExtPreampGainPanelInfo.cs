/*
 * Builds the one-key panel for external preamp gain. The key is linked to the matching
 * relative-amplitude entry in the data dictionary and is then made the panel's active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class ExtPreampGainPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_GainKey;
        public ExtPreampGainPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Ext PA Gain";
            HelpContext = 57059;//Help Topic for External Preamp Gain

            // create softkeys
            m_GainKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_GainKey);
            m_GainKey.ButtonStyle = ActiveFunctionStyle.VarDisplay;
            m_GainKey.Name = "m_GainKey";
            m_GainKey.Position = 0;
            m_GainKey.SetMultilineLabels("Ext Preamp\nGain");
            // The key is bound to the entry under NameStrings.UncertaintyCalcExtPreampGain. The
            // panel title shortens this setting, while the key label writes it out on two lines.
            m_GainKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcExtPreampGain);
            m_GainKey.HelpContext = 57020;//External Preamp Gain Proliferated Key Help
            Add(m_GainKey);

            this.ActiveFunction = m_GainKey;
        }
    }
}
