using System;
using System.Collections;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;

namespace Agilent.SA.GPSA
{
    public partial class AttenuationPanelInfo
    {
        /// <summary>
        /// Builds the keys. The electronic attenuator keys show only when the platform has a
        /// second attenuator; the step key and the rule key's text follow their parameters while
        /// the panel is current.
        /// </summary>
        private void InitializeComponent()
        {
            Name = "Attenuation";
            Title = SoftpanelResources.AttenuationTitle;
            HelpContext = 3003;

            Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool singleAtten = (bool)platformDB["SingleAttenuator"];
            bool elecAttenVisible = !singleAtten && (bool)platformDB["Electrical Atten"];
            m_elecAttenOn = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_isBandZero = _dataDictionary.SafeGet<IBooleanParameter>("IsBandZero");

            m_mechAttenBtn = SoftKeyInfoFactory.CreateInstance(m_mechAttenBtn);
            m_mechAttenBtn.Name = "m_mechAttenBtn";
            m_mechAttenBtn.ButtonStyle = ActiveFunctionStyle.LedAuto;
            m_mechAttenBtn.SetMultilineLabels(singleAtten ? SoftpanelResources.SingleAttenuation : SoftpanelResources.MechanicalAttenuation);
            m_mechAttenBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            m_mechAttenBtn.BinaryLeftText = SoftpanelResources.Auto;
            m_mechAttenBtn.BinaryRightText = SoftpanelResources.Man;
            m_mechAttenBtn.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            // Electronic attenuation on hides the Auto/Man half, as ElecAttenTransition does later.
            m_mechAttenBtn.BinaryVisible = !m_elecAttenOn.Value;
            m_mechAttenBtn.HelpContext = 3004;
            Add(m_mechAttenBtn);

            m_enableElecAttenBtn = SoftKeyInfoFactory.CreateInstance(m_enableElecAttenBtn);
            m_enableElecAttenBtn.Name = "m_enableElecAttenBtn";
            m_enableElecAttenBtn.ButtonStyle = RotaryStyle.DoNotCloseMenu;
            m_enableElecAttenBtn.SetMultilineLabels(SoftpanelResources.EnableElecAtten);
            m_enableElecAttenBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_enableElecAttenBtn.SelectedBooleanParameter = m_elecAttenOn;
            m_enableElecAttenBtn.DisabledClick = OnElecAttenOnBtnDisabledClick;
            m_enableElecAttenBtn.UserEnabled = true;
            m_enableElecAttenBtn.Enabled = m_elecAttenOn.Enabled;
            m_enableElecAttenBtn.Visible = elecAttenVisible;
            m_enableElecAttenBtn.HelpContext = 3005;
            Add(m_enableElecAttenBtn);

            m_elecAttenBtn = SoftKeyInfoFactory.CreateInstance(m_elecAttenBtn);
            m_elecAttenBtn.Name = "m_elecAttenBtn";
            m_elecAttenBtn.SetMultilineLabels(SoftpanelResources.ElectricalAttenuation);
            m_elecAttenBtn.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_elecAttenBtn.DisabledClick = OnElecAttenBtnDisabledClick;
            m_elecAttenBtn.UserEnabled = true;
            m_elecAttenBtn.Enabled = m_elecAttenOn.Value;
            m_elecAttenBtn.Visible = elecAttenVisible;
            m_elecAttenBtn.HelpContext = 3006;
            Add(m_elecAttenBtn);

            m_mechAttenStepBtn = SoftKeyInfoFactory.CreateInstance(m_mechAttenStepBtn);
            m_mechAttenStepBtn.Name = "m_mechAttenStepBtn";
            m_mechAttenStepBtn.SetMultilineLabels(singleAtten ? SoftpanelResources.SingleAttenuationStep : SoftpanelResources.MechanicalAttenunationStep);
            m_mechAttenStepBtn.AddElement("2 dB", MechAttenStep.Two);
            m_mechAttenStepBtn.AddElement("10 dB", MechAttenStep.Ten);
            m_mechAttenStepBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");
            m_mechAttenStepBtn.UserEnabled = true;
            m_mechAttenStepBtn.HelpContext = 3013;
            Add(m_mechAttenStepBtn);
            AddEventInfo(m_mechAttenStepBtn.SelectedEnumParameter, new EventHandler(OnMechAttenStepValueChanged), "AfterValueChanged", true);

            m_maxMixerLvlBtn = SoftKeyInfoFactory.CreateInstance(m_maxMixerLvlBtn);
            m_maxMixerLvlBtn.Name = "m_maxMixerLvlBtn";
            m_maxMixerLvlBtn.SetMultilineLabels(SoftpanelResources.MaxMixerLevel);
            m_maxMixerLvlBtn.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            m_maxMixerLvlBtn.HelpContext = 3014;
            Add(m_maxMixerLvlBtn);

            _maxMixerLvlRuleBtn = SoftKeyInfoFactory.CreateInstance(_maxMixerLvlRuleBtn);
            _maxMixerLvlRuleBtn.Name = "_maxMixerLvlRuleBtn";
            _maxMixerLvlRuleBtn.ButtonStyle = BranchStyle.IndirectDisplay;
            _maxMixerLvlRuleBtn.SetMultilineLabels(SoftpanelResources.MixerLvlRule);
            _maxMixerLvlRuleBtn.BranchContext = new SoftPanelActivationInfo(typeof(MaxMixerLevelRulePanelInfo));
            Add(_maxMixerLvlRuleBtn);
            AddEventInfo(_dataDictionary["Max Mixer Level Rule"], new EventHandler(OnMaxMixerLevelRuleValueChanged), "AfterValueChanged", true);

            ActiveFunction = m_mechAttenBtn;
        }
    }
}
