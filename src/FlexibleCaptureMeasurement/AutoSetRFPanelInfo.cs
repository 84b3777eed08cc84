/*
 * Builds the soft-key panel for automatic RF level setting: an on/off key bound to the "Auto Set
 * RF Levels" boolean, a branch key to AutoParamsPanelInfo that shows the level-rule readback, and
 * two margin keys. When IoUtils.FeGainAvailable() is false, the on/off and rules keys are visible,
 * and the rules and margin keys are enabled only while the boolean is true. Parameter-change and
 * disabled-click handlers keep that enabled state and the rules readback current. When it is true,
 * those two keys are hidden, the margin keys are forced enabled, and no handlers are attached.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System.Windows.Forms;
using System;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    class AutoSetRFPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Strings are read from the resources tied to FlexCapMeasSetupPanelInfo, the same source
        /// every panel in this folder uses.
        /// </summary>
        private ResourceManager m_ResourceManager;
        private IBooleanParameter m_AutoSetRfLevelsParam;
        private IEnumParameter m_AutoRulesParam;
        private IRotarySoftKeyInfo m_AutoSetRfLevels;
        private IOneOfNMenuSoftKeyInfo m_AutoRules;
        private IActiveFunctionSoftKeyInfo m_MinSnrMargin;
        private IActiveFunctionSoftKeyInfo m_PeakPowerMargin;
        public AutoSetRFPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));
            // Both parameters are fetched before InitializeSoftkeys, because the on/off key binds
            // the first one there and the handlers later read both.
            m_AutoSetRfLevelsParam = _dataDictionary.SafeGet<IBooleanParameter>("Auto Set RF Levels");
            m_AutoRulesParam = _dataDictionary.SafeGet<IEnumParameter>("Auto Set Rf Level Rules");
            InitializeSoftkeys();
            Name = "AutoSetRFPanelInfo";
            Title = m_ResourceManager.GetString("AutoSetRFLevels");
            HelpContext = 35196;
        }

        private void InitializeSoftkeys()
        {
            // The field is still null when it is passed in; the created key is stored back into
            // it.
            m_AutoSetRfLevels = SoftKeyInfoFactory.CreateInstance(m_AutoSetRfLevels);
            m_AutoSetRfLevels.ButtonStyle = RotaryStyle.BinaryNcButtons;
            m_AutoSetRfLevels.LabelText1 = m_ResourceManager.GetString("AutoSet");
            m_AutoSetRfLevels.LabelText2 = m_ResourceManager.GetString("RfLevels");
            m_AutoSetRfLevels.AddElement(m_ResourceManager.GetString("On"), m_ResourceManager.GetString("Off"));
            m_AutoSetRfLevels.SelectedBooleanParameter = m_AutoSetRfLevelsParam;
            m_AutoSetRfLevels.Position = 0;
            m_AutoSetRfLevels.HelpContext = 35170;
            
            // The same FeGainAvailable() test also decides, in ConnectEvents and OnActiveContext,
            // whether handlers are attached and how the enabled state is computed.
            m_AutoSetRfLevels.Visible = !IoUtils.FeGainAvailable();

            Add(m_AutoSetRfLevels);

            m_AutoRules = SoftKeyInfoFactory.CreateInstance(m_AutoRules);
            m_AutoRules.ButtonStyle = OneOfNBranchStyle.TextReadBack;
            m_AutoRules.LabelText1 = m_ResourceManager.GetString("AutoRules");
            // Readback2 is a fixed label, while Readback1 is filled with Include or Exclude by
            // OnActiveContext and OnAutoRulesChanged.
            m_AutoRules.Readback2 = m_ResourceManager.GetString("MechAtten");
            m_AutoRules.BranchContext = new SoftPanelActivationInfo(typeof(AutoParamsPanelInfo));
            m_AutoRules.Position = 1;
            m_AutoRules.HelpContext = 35171;

            m_AutoRules.Visible = !IoUtils.FeGainAvailable();

            Add(m_AutoRules);

            m_MinSnrMargin = SoftKeyInfoFactory.CreateInstance(m_MinSnrMargin);
            m_MinSnrMargin.ButtonStyle = ActiveFunctionStyle.FourLineOnOff;
            m_MinSnrMargin.LabelText1 = m_ResourceManager.GetString("MinSnr");
            m_MinSnrMargin.LabelText2 = m_ResourceManager.GetString("Margin");
            m_MinSnrMargin.KeyState = SoftKeyStates.Normal;
            m_MinSnrMargin.Position = 2;
            m_MinSnrMargin.UserEnabled = true;
            m_MinSnrMargin.Visible = true;
            // The margin keys have no visibility test, and the as cast gives null when the entry
            // is not an IParameter.
            m_MinSnrMargin.SelectedDataParameter = _dataDictionary["Min SNR Margin"] as IParameter;
            m_MinSnrMargin.HelpContext = 35178;
            Add(m_MinSnrMargin);

            m_PeakPowerMargin = SoftKeyInfoFactory.CreateInstance(m_PeakPowerMargin);
            m_PeakPowerMargin.ButtonStyle = ActiveFunctionStyle.FourLineOnOff;
            m_PeakPowerMargin.LabelText1 = m_ResourceManager.GetString("PeakPower");
            m_PeakPowerMargin.LabelText2 = m_ResourceManager.GetString("Margin");
            m_PeakPowerMargin.KeyState = SoftKeyStates.Normal;
            m_PeakPowerMargin.Position = 3;
            m_PeakPowerMargin.UserEnabled = true;
            m_PeakPowerMargin.Visible = true;
            m_PeakPowerMargin.SelectedDataParameter = _dataDictionary["Peak Power Margin"] as IParameter;
            m_PeakPowerMargin.HelpContext = 35261;
            Add(m_PeakPowerMargin);

            // Registering this handler makes the enabled states and the rules readback get
            // recomputed from the parameters whenever the panel becomes the active context.
            ActiveContext = OnActiveContext;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // With front-end gain available the rules key is hidden, so only the margin keys are
            // touched, and they are enabled whatever the Auto Set value is.
            if(!IoUtils.FeGainAvailable())
            {
                m_AutoRules.Enabled = EnableAutoKeys();
                m_AutoRules.Readback1 = GetAutoRulesEnumReadBack();
                m_MinSnrMargin.Enabled = EnableAutoKeys();
                m_PeakPowerMargin.Enabled = EnableAutoKeys();
            }
            else
            {
                m_MinSnrMargin.Enabled = true;
                m_PeakPowerMargin.Enabled = true;
            }
        }

        /// <summary>
        /// DisconnectEvents removes this same set of handlers under the same test, so any handler
        /// added here has to be added there as well.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (!IoUtils.FeGainAvailable())
            {
                m_AutoSetRfLevelsParam.AfterValueChanged += UpdateAutoKeysEnabledState;
                m_AutoRulesParam.AfterValueChanged += OnAutoRulesChanged;
                m_AutoRules.DisabledClick += OnAutoParamDisabledClick;
                m_MinSnrMargin.DisabledClick += OnAutoParamDisabledClick;
                m_PeakPowerMargin.DisabledClick += OnAutoParamDisabledClick;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (!IoUtils.FeGainAvailable())
            {
                m_AutoSetRfLevelsParam.AfterValueChanged -= UpdateAutoKeysEnabledState;
                m_AutoRulesParam.AfterValueChanged -= OnAutoRulesChanged;
                m_AutoRules.DisabledClick -= OnAutoParamDisabledClick;
                m_MinSnrMargin.DisabledClick -= OnAutoParamDisabledClick;
                m_PeakPowerMargin.DisabledClick -= OnAutoParamDisabledClick;
            }
        }

        private bool EnableAutoKeys()
        {
            // If Auto setting is enabled, then enable the Auto keys.
            if (m_AutoSetRfLevelsParam.Value)
                return true;

            return false;
        }

        /// <summary>
        /// Runs after the Auto Set RF Levels value changes and applies EnableAutoKeys to all three
        /// dependent keys; the rules readback is left as it is.
        /// </summary>
        private void UpdateAutoKeysEnabledState(object sender, EventArgs e)
        {
            m_AutoRules.Enabled = EnableAutoKeys();
            m_MinSnrMargin.Enabled = EnableAutoKeys();
            m_PeakPowerMargin.Enabled = EnableAutoKeys();
        }

        /// <summary>
        /// This one handler serves all three dependent keys; if no IMessageService is returned, the
        /// null-conditional call posts nothing.
        /// </summary>
        private void OnAutoParamDisabledClick(object sender, EventArgs e)
        {
            IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();
            ims?.PostAdvisoryMsg("Auto Set RF Levels Off. Turn Off to set this parameter");
        }

        /// <summary>
        /// IncludeMechanicalAttens maps to the "Include" string, and every other value maps to
        /// "Exclude".
        /// </summary>
        private string GetAutoRulesEnumReadBack()
        {
            string sTemp = "";
            if ((ListSequencerAutoRfLevelRules)m_AutoRulesParam.Value == ListSequencerAutoRfLevelRules.IncludeMechanicalAttens)
            {
                sTemp = m_ResourceManager.GetString("Include");
            }
            else
            {
                sTemp = m_ResourceManager.GetString("Exclude");
            }

            return sTemp;
        }

        private void OnAutoRulesChanged(object sender, EventArgs e)
        {
            // The readback change is queued through ControlsHelper.SafeBeginInvoke against
            // SoftPanel instead of being set directly on the thread that raised the change.
            ControlsHelper.SafeBeginInvoke(SoftPanel, (MethodInvoker)delegate ()
            {
                m_AutoRules.Readback1 = GetAutoRulesEnumReadBack();
            });
        }
    }
}
