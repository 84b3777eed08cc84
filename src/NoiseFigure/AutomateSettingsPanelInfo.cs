/*
 * Builds a one-key "Automate Settings" soft panel. The key is a rotary On/Off switch that is bound
 * to the uncertainty-calculation automate-settings boolean when the data dictionary holds that
 * parameter. The constructor sets the title and help context, then InitAutomateSettings configures
 * the key and adds it to the panel.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.Sa.System;
    using Agilent.SA.Graph;
    using Keysight.SA.Data;

    class AutomateSettingsPanelInfo: SoftPanelInfo
    {
        IRotarySoftKeyInfo m_AutomateSettingsKey;
        public AutomateSettingsPanelInfo(IDataDictionary dic)
            :base(dic)
        {
            this.Title = "Automate Settings";
            this.HelpContext = 57000;

            InitAutomateSettings();
        }

        #region components

        private void InitAutomateSettings()
        {
            // The field is passed in while still unassigned, and the instance the factory returns
            // replaces it.
            m_AutomateSettingsKey = SoftKeyInfoFactory.CreateInstance(m_AutomateSettingsKey);
            m_AutomateSettingsKey.ButtonStyle = RotaryStyle.On; 
            m_AutomateSettingsKey.KeyState = SoftKeyStates.Normal;
            m_AutomateSettingsKey.SetMultilineLabels("Automate\nSettings");
            m_AutomateSettingsKey.Name = "m_AutomateSettingsKey";
            m_AutomateSettingsKey.Position = 0;
            m_AutomateSettingsKey.UserEnabled = false;
            m_AutomateSettingsKey.HelpContext = 57000;
            var autoSetting = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcAutomateSettings);
            // When the parameter is missing, the key is still added, but it has no On/Off elements
            // and no binding.
            if(autoSetting != null)
            {
                // Each element pairs a label with the boolean it stands for: On maps to true, Off
                // to false.
                m_AutomateSettingsKey.AddElement(ResourceCatalog.SoftpanelResources.On, true);
                m_AutomateSettingsKey.AddElement(ResourceCatalog.SoftpanelResources.Off , false);
                m_AutomateSettingsKey.SelectedBooleanParameter = autoSetting;
            }
            Add(m_AutomateSettingsKey);
        }

        #endregion

    }
}
