/*
 * Builds the one-key panel for noise source ENR uncertainty. The key is linked to the ENR
 * uncertainty entry in the data dictionary and becomes the panel's active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class NSEnrUncertaintyPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_NSEnrUncertKey;
        public NSEnrUncertaintyPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "NS ENR Unc";
            HelpContext = 57051;//Help Topic for Noise Source ENR Uncertainty

            // create softkeys
            m_NSEnrUncertKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_NSEnrUncertKey);
            m_NSEnrUncertKey.Name = "m_NSEnrUncertKey";
            m_NSEnrUncertKey.Position = 0;
            m_NSEnrUncertKey.SetMultilineLabels("NS ENR\nUncertainty");
            // The parameter is fetched under NameStrings.ENRUncertainty, and the key refers to
            // that shared entry.
            m_NSEnrUncertKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ENRUncertainty);
            m_NSEnrUncertKey.HelpContext = 57039;//Noise Source ENR Uncertainty Proliferated Key Help
            Add(m_NSEnrUncertKey);

            this.ActiveFunction = m_NSEnrUncertKey;
        }
    }
}
