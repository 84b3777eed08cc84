/*
 * Builds the one-key panel for instrument gain uncertainty. The key is linked to the instrument
 * gain uncertainty entry in the data dictionary and becomes the panel's active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class InstGainUncertaintyPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_InstGainUncertKey;
        public InstGainUncertaintyPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Inst Gain Unc";
            HelpContext = 57055;//Help Topic for Instrument Gain Uncertainty

            // create softkeys
            m_InstGainUncertKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_InstGainUncertKey);
            m_InstGainUncertKey.Name = "m_InstGainUncertKey";
            m_InstGainUncertKey.Position = 0;
            m_InstGainUncertKey.SetMultilineLabels("Inst Gain\nUncertainty");
            // SafeGet fetches the parameter under NameStrings.InstrGainUncertainty. The key shows
            // and refers to that shared entry rather than a copy of it.
            m_InstGainUncertKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.InstrGainUncertainty);
            m_InstGainUncertKey.HelpContext = 57043;//Instrument Gain Uncertainty Proliferated Key Help
            Add(m_InstGainUncertKey);

            this.ActiveFunction = m_InstGainUncertKey;
        }
    }
}
