/*
 * Builds the WLAN OFDM measurement setup menu on top of the common VSA setup panel and keeps the
 * label of the Subcarriers key current. InitializePanel adds the base's averaging, overlap,
 * phase-noise and preset buttons around branch keys for Demod, Preset-to-Standard, Meas Time,
 * Subcarriers and Advanced. ConnectEvents subscribes OnSubcarrierChanged to both the subcarrier
 * count and the subcarrier set parameters, then calls it once. DisconnectEvents removes both
 * handlers.
 */
using System;
using System.Data;
using System.Resources;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.UI.VSA;
using Agilent.SA.Measurements.VSA;

namespace Agilent.SA.Measurements.WlanOfdm
{
	internal class MeasSetupPanel: Agilent.SA.UI.VSA.Common.MeasSetupPanel
	{
        IBranchSoftKeyInfo _demod;
        IBranchSoftKeyInfo _presetStd;
        IBranchSoftKeyInfo _measTime;
        IBranchSoftKeyInfo _subcarriers;
        IBranchSoftKeyInfo _advanced;

		public MeasSetupPanel(IDataDictionary data, Object[] args)
			:base(data, args)
		{
		}

        protected override void InitializePanel()
        {
            base.InitializePanel(false);  // Do not add Free Run button in common base class.

            // get resource manager
            ResourceManager resMgr = ResourceMgr;

            HelpContext = 27677;

            // Average buttons are added before the branch keys, so they come first in the panel.
            AddAverageButtons();

            _demod.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
            _demod.BranchContext = new SoftPanelActivationInfo(typeof(DemodSetupPanel));
            _demod.HelpContext = 27680;
            Add(_demod);

            // Preset-to-Standard uses the Forward branch style, unlike the other branch keys.
            _presetStd.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Forward;
            _presetStd.BranchContext = new SoftPanelActivationInfo(typeof(PresetToStandardPanel));
            _presetStd.HelpContext = 27688;
            Add(_presetStd);

            _measTime.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
            _measTime.BranchContext = new SoftPanelActivationInfo(typeof(MeasTimePanel));
            _measTime.HelpContext = 27695;
            Add(_measTime);

            AddOverlapButtons();
            AddPhNoiseOptButton();

            _subcarriers.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.BranchedMenuButton;
            _subcarriers.BranchContext = new SoftPanelActivationInfo(typeof(SubcarrierSetupPanel));
            _subcarriers.Position = 3;  // This is required so the Preset button is position 3 and Subcarriers is position 4.
            _subcarriers.HelpContext = 27701;

            Add(_subcarriers);

            _advanced.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
            _advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedSetupPanel));
            _advanced.Position = 4;  // This is required so the Preset button is position 3 and this one is position 4, which will put LoBleed, IQSwap, SAAnalyzer, FreqResp in the left column.
            _advanced.HelpContext = 27706;
            Add(_advanced);

            // The preset button is added last, and its help context is assigned only after it
            // exists.
            AddPresetButton();
            PresetHelpContext = 27725;
        }

        /// <summary>
        /// Each access creates a new ResourceManager, so every OnSubcarrierChanged call builds one.
        /// </summary>
        protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MeasSetupPanel)); } }

        /// <summary>
        /// Subscriptions are added after the base's, and DisconnectEvents mirrors them.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            
            // subcarriers
            IIntParameter numSubcarrier = _dataDictionary[NameStringWlanOfdm.SubCarrierNum] as IIntParameter;
            numSubcarrier.AfterValueChanged += OnSubcarrierChanged;

            IEnumParameter subcarrierSet = _dataDictionary[NameStringWlanOfdm.SubCarrierSet] as IEnumParameter;
            subcarrierSet.AfterValueChanged += OnSubcarrierChanged;
            // Running the handler once fills the Subcarriers label before any value changes; the
            // handler ignores both of its arguments, so nulls are fine here.
            OnSubcarrierChanged(null, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // subcarriers
            IIntParameter numSubcarrier = _dataDictionary[NameStringWlanOfdm.SubCarrierNum] as IIntParameter;
            // The null checks let disconnect proceed when an entry is missing or has a different
            // type.
            if(null != numSubcarrier) numSubcarrier.AfterValueChanged -= OnSubcarrierChanged;

            IEnumParameter subcarrierSet = _dataDictionary[NameStringWlanOfdm.SubCarrierSet] as IEnumParameter;
            if(null != subcarrierSet ) subcarrierSet.AfterValueChanged -= OnSubcarrierChanged;
        }

        /// <summary>
        /// Builds the Subcarriers key label from the current set and count, whichever parameter
        /// fired.
        /// </summary>
        private void OnSubcarrierChanged(object sender, EventArgs e)
        {
            IEnumParameter subCarrierSetting = _dataDictionary[NameStringWlanOfdm.SubCarrierSet] as IEnumParameter;
            IIntParameter userCarrierSetting = _dataDictionary[NameStringWlanOfdm.SubCarrierNum] as IIntParameter;

            // The resource key is "OfdmSubcarrierSet_" followed by the set value's string form.
            string setting = ResourceMgr.GetString("OfdmSubcarrierSet_" + subCarrierSetting.Value.ToString());
            // Only the User set appends the count; for example, User with a count of 52 gives the
            // resource text followed by " (52)".
            if((OfdmSubCarrierSet)subCarrierSetting.Value == OfdmSubCarrierSet.User)
            {
                setting += string.Format(" ({0})", userCarrierSetting.Value.ToString());
            }

            // This text replaces the key's indirect label on every change.
            _subcarriers.IndirectText = setting;
        }
    }
}
