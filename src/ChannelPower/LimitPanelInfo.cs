/*
 * Builds a Limits soft panel with power and PSD limit keys, each bound to a dictionary value and
 * its on/off state, followed by two blank keys.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class LimitPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo m_PowerLimitButton;
        IActiveFunctionSoftKeyInfo m_PSDLimitButton;

        public LimitPanelInfo(IDataDictionary dic)
            : base(dic, null)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_PowerLimitButton = SoftKeyInfoFactory.CreateInstance(m_PowerLimitButton);
            m_PSDLimitButton = SoftKeyInfoFactory.CreateInstance(m_PSDLimitButton);
            
            m_PowerLimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ActiveFunction;
            ((ISoftKeyInfo)m_PowerLimitButton).Enabled = true;
            ((ISoftKeyInfo)m_PowerLimitButton).HelpContext = 6037;
            ((ISoftKeyInfo)m_PowerLimitButton).KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            ((ISoftKeyInfo)m_PowerLimitButton).Name = "_powerLimit";
            ((ISoftKeyInfo)m_PowerLimitButton).SetMultilineLabels(SoftpanelResources.PowerLimit);
            ((ISoftKeyInfo)m_PowerLimitButton).UserEnabled = false;
            ((ISoftKeyInfo)m_PowerLimitButton).Visible = true;
            m_PowerLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("Power Limit");
            m_PowerLimitButton.SelectedBooleanParameter = 
                _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Power Limit State");
            m_PowerLimitButton.BinaryLeftText = SoftpanelResources.On;
            m_PowerLimitButton.BinaryRightText = SoftpanelResources.Off;
            m_PowerLimitButton.BinaryVisible = true;
            m_PowerLimitButton.BinaryToggle = true;

            m_PSDLimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ActiveFunction;
            ((ISoftKeyInfo)m_PSDLimitButton).Enabled = true;
            ((ISoftKeyInfo)m_PSDLimitButton).HelpContext = 6081;
            ((ISoftKeyInfo)m_PSDLimitButton).KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            ((ISoftKeyInfo)m_PSDLimitButton).Name = "_psdLimit";
            ((ISoftKeyInfo)m_PSDLimitButton).SetMultilineLabels(SoftpanelResources.PsdLimit);
            ((ISoftKeyInfo)m_PSDLimitButton).UserEnabled = false;
            ((ISoftKeyInfo)m_PSDLimitButton).Visible = true;
            m_PSDLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.INumericParameter>("PSD Limit");
            m_PSDLimitButton.SelectedBooleanParameter = 
                _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("PSD Limit State");
            m_PSDLimitButton.BinaryLeftText = SoftpanelResources.On;
            m_PSDLimitButton.BinaryRightText = SoftpanelResources.Off;
            m_PSDLimitButton.BinaryVisible = true;
            m_PSDLimitButton.BinaryToggle = true;

            this.Add((ISoftKeyInfo)m_PowerLimitButton);
            this.Add((ISoftKeyInfo)m_PSDLimitButton);
            this.AddBlankKey(); // Blank
            this.AddBlankKey(); // Blank

            this.Title = SoftpanelResources.LimitsTitle;
            this.Name = "Limits";
            this.HelpContext = 6036;
        }
    }
}
