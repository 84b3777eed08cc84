/*
 * Builds the one-key panel for instrument noise-figure uncertainty. The key is linked to the
 * matching dictionary entry and then set as the panel's active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class InstNFUncertaintyPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_InstNFUncertKey;
        public InstNFUncertaintyPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Inst NF Unc";
            HelpContext = 57054;//Help Topic for Instrument Noise Figure Uncertainty

            // create softkeys
            m_InstNFUncertKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_InstNFUncertKey);
            m_InstNFUncertKey.Name = "m_InstNFUncertKey";
            m_InstNFUncertKey.Position = 0;
            m_InstNFUncertKey.SetMultilineLabels("Inst NF\nUncertainty");
            // SafeGet fetches the entry under NameStrings.InstrNoiseFigureUncertainty. The key is
            // bound to that entry and does not keep its own value.
            m_InstNFUncertKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.InstrNoiseFigureUncertainty);
            m_InstNFUncertKey.HelpContext = 57042;//Instrument Noise Figure Uncertainty Proliferated Key Help
            Add(m_InstNFUncertKey);

            this.ActiveFunction = m_InstNFUncertKey;
        }
    }
}
