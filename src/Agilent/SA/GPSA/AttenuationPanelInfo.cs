/*
 * Keeps the attenuation soft panel's keys in step with the electronic attenuator, mechanical step
 * and max mixer level rule parameters. Handlers hooked in ConnectEvents on the
 * electronic-attenuation boolean set the key info objects first. They then queue the matching soft
 * key control update onto ParentControl through ControlsHelper.SafeBeginInvoke. The disabled-key
 * click handlers post advisory messages through IMessageService explaining why electronic
 * attenuation is not available. The max mixer level rule handler copies the current rule's display
 * name into the branch key's indirect text.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;

namespace Agilent.SA.GPSA
{
    public partial class AttenuationPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_maxMixerLvlBtn;
        private IBranchSoftKeyInfo _maxMixerLvlRuleBtn;
        protected IActiveFunctionSoftKeyInfo m_mechAttenBtn;
        private IActiveFunctionSoftKeyInfo m_elecAttenBtn;
        private IRotarySoftKeyInfo m_enableElecAttenBtn;
        private IRotarySoftKeyInfo m_mechAttenStepBtn;
        private IBooleanParameter m_elecAttenOn;
        private IBooleanParameter m_isBandZero;
        public AttenuationPanelInfo(DataDictionary data)
            : base(data)
        {
            InitializeComponent();
        }
       
        /// <summary>
        /// Subscribes only when the electronic-attenuation parameter exists; DisconnectEvents
        /// removes the same two handlers under the same null guard.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (m_elecAttenOn != null)
            {
                m_elecAttenOn.AfterValueChanged += new EventHandler(ElecAttenTransition);
                m_elecAttenOn.EnabledChanged += OnElecAttenOnEnabledChanged;
            }
           
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (m_elecAttenOn != null)
            {
                // Removing a newly built EventHandler still detaches the one added in
                // ConnectEvents, because delegates compare equal by target and method.
                m_elecAttenOn.AfterValueChanged -= new EventHandler(ElecAttenTransition);
                m_elecAttenOn.EnabledChanged -= OnElecAttenOnEnabledChanged;
            }
           

        }

        private void ElecAttenTransition(object sender, EventArgs e)
        {
            // Electronic and mechanical attenuation act as alternatives. With electronic on, the
            // mechanical key hides its value and the electronic key becomes enabled. With it off,
            // the reverse happens.
            if (m_elecAttenOn.Value)
            {
                m_mechAttenBtn.BinaryVisible = false;
                m_elecAttenBtn.Enabled = true;
            }
            else
            {
                m_mechAttenBtn.BinaryVisible = true;
                m_elecAttenBtn.Enabled = false;
            }

            // The info objects are updated on the calling thread, but the soft key controls change
            // only through SafeBeginInvoke on ParentControl. The queued lambdas read the info
            // values when they run, not when they are queued.
            if (m_mechAttenBtn.SoftKey != null)
            {
                MethodInvoker updateMechAtt = () =>
                {
                    ActiveFunctionButton mechAttenBtn = m_mechAttenBtn.SoftKey as ActiveFunctionButton;
                    if (mechAttenBtn != null)
                    {
                        mechAttenBtn.BinaryDataVisible = m_mechAttenBtn.BinaryVisible;
                    }
                };

                ControlsHelper.SafeBeginInvoke(ParentControl, updateMechAtt);
            }

            if (m_elecAttenBtn.SoftKey != null)
            {
                MethodInvoker updateElecAttenBtnEnabled = () =>
                {
                    // Checked again inside the lambda because it runs later, and the soft key may
                    // have been cleared by then.
                    if (m_elecAttenBtn.SoftKey != null)
                    {
                        m_elecAttenBtn.SoftKey.Enabled = m_elecAttenBtn.Enabled;
                    }
                };
                ControlsHelper.SafeBeginInvoke(ParentControl, updateElecAttenBtnEnabled);
            }
        }

        private void OnElecAttenOnEnabledChanged(object sender, EventArgs e)
        {
            // Both the info object and its control are updated inside the queued call, so the
            // toggle key follows the parameter's enabled state in one step.
            MethodInvoker updateEnabled = () =>
            {
                m_enableElecAttenBtn.Enabled = m_elecAttenOn.Enabled;
                if (m_enableElecAttenBtn.SoftKey != null)
                {
                    m_enableElecAttenBtn.SoftKey.Enabled = m_enableElecAttenBtn.Enabled;
                }
            };
            ControlsHelper.SafeBeginInvoke(ParentControl, updateEnabled);
        }

        private void OnElecAttenOnBtnDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // In band zero a message is posted only when the internal preamp is not Off, so a
            // click with the preamp off stays silent. Outside band zero the generic disabled
            // message is always posted.
            if (m_isBandZero.Value)
            {
                PreampModeEnumParam preampMode = _dataDictionary["Internal Preamp Mode"] as PreampModeEnumParam;
                if (preampMode.Value != PreampMode.Off)
                {
                    messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ElecAttenDisable_InternalPreamp));
                }
            }
            else
            {
                messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ElecAttenDisable));
            }

        }

        private void OnElecAttenBtnDisabledClick(object sender, EventArgs e)
        {   
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ElecAttenNoneAvailable)); 
        }

        private void OnMechAttenStepValueChanged(object sender, EventArgs e)
        {
            // Acts only for single-limited attenuators whose step key is visible; otherwise the
            // step key's enabled state is left as it was.
            if (InputOutputUtility.IsSingleLimitedAttenuator(this._dataDictionary) && m_mechAttenStepBtn.Visible)
            {
                // Read now and captured by the lambda, so the queued update uses the value at the
                // time of the change; true disables the step key.
                bool is10dbonly = _dataDictionary.SafeGet<IBooleanParameter>("TenDbStepOnly").Value;
                MethodInvoker updateMechAttenStepEnabled = () =>
                {
                    if (is10dbonly)
                    {
                        m_mechAttenStepBtn.Enabled = false;
                    }
                    else
                    {
                        m_mechAttenStepBtn.Enabled = true;
                    }
                };
                ControlsHelper.SafeBeginInvoke(ParentControl, updateMechAttenStepEnabled);
            }
        }

        private void OnMaxMixerLevelRuleValueChanged(object sender, EventArgs e)
        {
            IEnumParameter maxMixerLvlRuleParam = _dataDictionary["Max Mixer Level Rule"] as IEnumParameter;

            if (maxMixerLvlRuleParam != null)
            {
                string maxMixerLvlRuleText = "";
                // Unknown rule values fall back to the Normal label. If the parameter is missing
                // or is not an IEnumParameter, the key text is left unchanged.
                switch ((MaxMixerLevelRule)maxMixerLvlRuleParam.Value)
                {
                    case MaxMixerLevelRule.Normal:
                        maxMixerLvlRuleText = ResourceCatalog.SoftpanelResources.Normal;
                        break;
                    case MaxMixerLevelRule.TOI:
                        maxMixerLvlRuleText = ResourceCatalog.SoftpanelResources.TOI;
                        break;
                    case MaxMixerLevelRule.Compression:
                        maxMixerLvlRuleText = ResourceCatalog.SoftpanelResources.Compression;
                        break;
                    default:
                        maxMixerLvlRuleText = ResourceCatalog.SoftpanelResources.Normal;
                        break;
                }
                _maxMixerLvlRuleBtn.IndirectText = maxMixerLvlRuleText;
            }
        }

    }
}
