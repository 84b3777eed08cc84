/*
 * Builds the Advanced soft panel that the setup panel's Advanced key opens. It holds two value
 * keys, one for the Filter Alpha double parameter and one for the Chip Rate frequency parameter,
 * both looked up by name in the data dictionary. All keys are added once, in the constructor.
 */
using Keysight.SA.Data;
using InstrumentConfiguration;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.PowerStep
{
    internal class AdvancedPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_FilterAlphaBtn;
        private IActiveFunctionSoftKeyInfo m_ChipRateBtn;

        public AdvancedPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
        }

        private void AddKeys()
        {
            Title = "Advanced";
            Name = "_advanced";
            // Same help topic as the Advanced key on the measurement setup panel.
            HelpContext = 16080;

            m_FilterAlphaBtn = SoftKeyInfoFactory.CreateInstance(m_FilterAlphaBtn);
            m_FilterAlphaBtn.Name = "m_FilterAlphaBtn";
            m_FilterAlphaBtn.ButtonStyle = ActiveFunctionStyle.ShowValue;
            m_FilterAlphaBtn.LabelText1 = "Filter Alpha";
            m_FilterAlphaBtn.HelpContext = 16051;
            // The looked-up typed parameter is cast to IParameter so that the key can show its
            // value. Chip Rate below follows the same pattern with a frequency parameter.
            m_FilterAlphaBtn.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("Filter Alpha");
            Add(m_FilterAlphaBtn);

            m_ChipRateBtn = SoftKeyInfoFactory.CreateInstance(m_ChipRateBtn);
            m_ChipRateBtn.Name = "m_ChipRateBtn";
            m_ChipRateBtn.ButtonStyle = ActiveFunctionStyle.ShowValue;
            m_ChipRateBtn.LabelText1 = "Chip Rate";
            m_ChipRateBtn.HelpContext = 16052;
            m_ChipRateBtn.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IFrequencyParameter>("Chip Rate");
            Add(m_ChipRateBtn);

        }
    }
}
