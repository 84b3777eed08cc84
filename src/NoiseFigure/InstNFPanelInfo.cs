/*
 * Builds the one-key "Inst NF" panel. Its key is linked to the instrument noise-figure parameter
 * and is made the panel's active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class InstNFPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_InstNFKey;
        public InstNFPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Inst NF";
            HelpContext = 57053;//Help Topic for Instrument Noise Figure

            // create softkeys
            m_InstNFKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_InstNFKey);
            m_InstNFKey.Name = "m_InstNFKey";
            m_InstNFKey.Position = 0;
            m_InstNFKey.SetMultilineLabels("Inst Noise\nFigure");
            // The key refers to the dictionary entry under NameStrings.InstrNoiseFigure, so it
            // works with the same parameter as other code using that name.
            m_InstNFKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.InstrNoiseFigure);
            m_InstNFKey.HelpContext = 57041;//Instrument Noise Figure Proliferated Key Help
            Add(m_InstNFKey);

            this.ActiveFunction = m_InstNFKey;
        }
    }
}
