/*
 * Builds the one-key panel for external preamp noise figure. Unlike the gain panels, it sets no
 * ButtonStyle on its key. The key is linked to the matching dictionary entry and made the active
 * function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class ExtPreampNFPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_NFKey;
        public ExtPreampNFPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Ex PA NF";
            HelpContext = 57058;//Help Topic for External Preamp Noise Figure

            // create softkeys
            m_NFKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_NFKey);
            m_NFKey.Name = "m_NFKey";
            m_NFKey.Position = 0;
            // The "\n" splits the label across two lines of the key.
            m_NFKey.SetMultilineLabels("Ext Preamp\nNF");
            m_NFKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcExtPreampNF);
            m_NFKey.HelpContext = 57019;//External Preamp Noise Figure Proliferated Key Help
            Add(m_NFKey);

            this.ActiveFunction = m_NFKey;
        }
    }
}
