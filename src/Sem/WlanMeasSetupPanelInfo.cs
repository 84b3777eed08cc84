/*
 * Extends the generic SEM setup panel for WLAN. The constructor looks up the radio standard, limit
 * state and limit standard parameters. InitializeSoftKeyInfos builds an Auto Leveling key and a
 * Mask Control branch key, and these must exist before InitializePanelInfo puts them in place of
 * the limit state key. After that, radio-standard changes enable or disable the RRC filter and
 * auto-leveling keys, and mask changes rewrite the Mask Control key's supplemental text.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.Utils;
using Agilent.SA.MAC.Sem;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    public class WlanMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        private readonly IEnumParameter m_radioStd;
        private IEnumParameter m_maskState;
        private IEnumParameter m_maskStandard;
        private IImmediateActionSoftKeyInfo m_autoLeveling;
        private IBranchSoftKeyInfo m_maskControlButton;

        public WlanMeasSetupPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // Null when WLANRadioStd is absent or not an enum parameter, a case that
            // OnRadioDeviceChanged guards against.
            m_radioStd =  _dataDictionary.SafeGet("WLANRadioStd") as IEnumParameter; 
            m_maskState = _dataDictionary["LimitState"] as IEnumParameter;
            m_maskStandard = _dataDictionary.SafeGet<IEnumParameter>("LimitStandard");
        }

        public override void InitializePanelInfo()
        {
            base.InitializePanelInfo();
            RrcFilterButton.UserEnabled = true;
            // The Mask Control key takes the place of the removed limit state key at slot 4, and
            // Auto Leveling follows it at slot 5.
            Remove(LimitStateButton);
            Insert(4, m_maskControlButton);
            Insert(5, m_autoLeveling);
            AddEventInfo(m_radioStd, OnRadioDeviceChanged, "AfterValueChanged", true);
            // Limit standard and limit state share one handler, so a change to either one
            // refreshes the Mask Control label.
            AddEventInfo(m_maskStandard, Mask_ValueChanged, "AfterValueChanged", true);
            AddEventInfo(m_maskState, Mask_ValueChanged, "AfterValueChanged", true);
            // Applies the current radio standard once at setup, before any change event.
            OnRadioDeviceChanged(null, null);
        }

        protected override void InitializeSoftKeyInfos()
        {
            base.InitializeSoftKeyInfos();

            Hashtable platformTable = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            m_autoLeveling = SoftKeyInfoFactory.CreateInstance(m_autoLeveling);
            m_autoLeveling.ButtonStyle = ImmediateActionStyle.NORMAL;
            m_autoLeveling.LabelText1 = "Auto Leveling";
            m_autoLeveling.Click = AutoLevelingClicked;
            m_autoLeveling.UserEnabled = true;
            // Auto Leveling is shown only when the platform database reports that RF input power
            // ranging exists.
            m_autoLeveling.Visible = (bool)platformTable["RFInputPowerRangingExists"];

            m_maskControlButton = SoftKeyInfoFactory.CreateInstance(m_maskControlButton);
            m_maskControlButton.HelpContext = 9115;
            m_maskControlButton.Name = "m_maskControlButton";
            m_maskControlButton.ButtonStyle = BranchStyle.BRANCHMANUAL;
            m_maskControlButton.LabelText1 = "Mask Control";
            m_maskControlButton.UserEnabled = true;
            // The branch opens the Mask Control panel with this panel's data dictionary.
            m_maskControlButton.BranchContext = new SoftPanelActivationInfo(typeof(WlanMaskControlPanelInfo),_dataDictionary);

        }

        private void AutoLevelingClicked(object sender, System.EventArgs e)
        {
            //Trigger Auto Leveling
            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            // Nothing happens unless both an application container and a current application are
            // available.
            if (null != appContainer)
            {
                IApplication app = appContainer.CurrentApplication as IApplication;
                if (null != app)
                {
                    // Both flags are set to true before the attenuation adjustment runs on the
                    // current measurement, so the leveling is marked as required and a dialog may
                    // be shown while it runs.
                    IBooleanParameter dataIsAutoLevelingRequired = _dataDictionary.SafeGet<IBooleanParameter>("IsAutoLevelingRequired");
                    dataIsAutoLevelingRequired.Value = true;
                    IBooleanParameter dataIsDialogBoxPopUpDuringLeveling = _dataDictionary.SafeGet<IBooleanParameter>("IsDialogBoxPopUpDuringLeveling");
                    dataIsDialogBoxPopUpDuringLeveling.Value = true;
                    AttenParamFactory.DoAdjustAttenForMinClip(app.CurrentMeasurement);
                }
            }
        }

        protected override void OnRadioDeviceChanged(object sender, EventArgs ea)
        {
            if(null == m_radioStd)
            {
                return;
            }

            // The status is false for 802.11n draft and HT and true for every other standard, and
            // it drives both keys below.
            bool status = ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.P80211_DRAFTN
                 || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.P80211_HT)
                ? false
                : true;

            RrcFilterButton.Enabled = status;
            m_autoLeveling.Enabled = status;
        }

        private void Mask_ValueChanged(object sender, System.EventArgs e)
        {
            // Queued onto the parent control's thread, and the parameters are read when the
            // delegate runs.
            ControlsHelper.SafeBeginInvoke(this.ParentControl,
                new MethodInvoker(
                    delegate
                    {
                        // Manual takes precedence, for example "[Manual]". A disabled standard
                        // parameter shows just "[Standard]". Otherwise the text spans two lines:
                        // "[Standard," and then the formatted standard followed by "]".
                        if ((LimitState)m_maskState.Value == LimitState.MAN)
                        {
                            m_maskControlButton.SupplementalText = "[Manual]";
                        }
                        else if (false == m_maskStandard.Enabled)
                        {
                            m_maskControlButton.SupplementalText = "[Standard]";
                        }
                        else
                        {
                            string cmp = m_maskStandard.FormattedValue;
                            m_maskControlButton.SupplementalText = "[Standard,";
                            m_maskControlButton.SupplementalText2 = cmp + "]";
                        }
                    }
                ));
        }

    }
}
