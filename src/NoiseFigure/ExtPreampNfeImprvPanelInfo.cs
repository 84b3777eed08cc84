/*
 * Reuses the instrument NFE panel but puts in a key bound to the external preamp NFE improvement
 * entry. The base constructor calls the virtual AddNfeKey, which dispatches to the override here.
 * The key therefore exists before this constructor's body replaces the title and help topic.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class ExtPreampNfeImprvPanelInfo : InstNfeImprvPanelInfo
    {
        public ExtPreampNfeImprvPanelInfo(IDataDictionary dic) : base(dic)
        {
            Title = "Ext PA NFE";
            HelpContext = 57061;//Help Topic for External Preamp Noise Figure Enhancement
            ActiveFunction = m_NfeImprvKey;
        }

        /// <summary>
        /// Runs from inside the base constructor, before this class's constructor body, so it can
        /// only rely on state the base class has already set up.
        /// </summary>
        protected override void AddNfeKey()
        {
            m_NfeImprvKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_NfeImprvKey);
            m_NfeImprvKey.Name = "m_ExtPANfeImprvKey";
            m_NfeImprvKey.Position = 0;
            m_NfeImprvKey.SetMultilineLabels("Ext Preamp\nNFE Imprv");
            m_NfeImprvKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcExtPreampNfeImprv);
            m_NfeImprvKey.HelpContext = 57024;//External Preamp NFE Improvement Proliferated Key Help
            Add(m_NfeImprvKey);
        }
    }
}
