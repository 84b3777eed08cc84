/*
 * Builds the Meas Setup soft-key panel for the WLAN MIMO EVM measurement and keeps its keys in
 * step with data-dictionary parameters. The constructor reads the view container from its
 * arguments and looks up the radio standard, subcarrier and MIMO type parameters. It then lays out
 * two pages of keys, and where some of them go depends on the radio standard at that moment. After
 * that, AfterValueChanged and ActiveContext events drive three handlers. The radio-standard
 * handler changes which keys are shown and which panels the Advanced and Limits keys open, and the
 * other two rewrite the supplemental text of the Subcarrier and MIMO Type keys.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Serialize;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
	internal class WlanMimoEvmMeasSetupPanelInfo : SoftPanelInfo
	{
		private IActiveFunctionSoftKeyInfo m_avgHoldNumBtn;
		private IRotarySoftKeyInfo m_avgModeBtn;
		private IBranchSoftKeyInfo m_measTimeBranchBtn;
        private IBranchSoftKeyInfo m_subCarrierBtn;
        private IBranchSoftKeyInfo m_filterBranchBtn;
        private IBranchSoftKeyInfo m_limitBranchBtn;
        private IBranchSoftKeyInfo m_advancedBranchBtn;
		private IGreenSoftKeyInfo m_flexCapMeasPreset;
        private IImmediateActionSoftKeyInfo m_autoLeveling;
		private IImmediateActionSoftKeyInfo m_bestEVM;
        private IRotarySoftKeyInfo m_carrIQBtn;
        private IBranchSoftKeyInfo m_mimoTypeBtn;
        private IBranchSoftKeyInfo  m_11axSpecificSetupBranchBtn;

        /// <summary>
        /// Read both while the keys are built and in OnRadioStdChanged, so it must be looked up
        /// before InitializeSoftkeys runs.
        /// </summary>
        private IEnumParameter m_radioStd;

        // SubCarrier
        private IEnumParameter m_subCarrierSel;
        private IIntParameter m_subCarrierNum;

        private IEnumParameter m_mimoType;

        /// <summary>
        /// Used in this panel only as the activation argument of the Subcarrier panel and the OFDM
        /// Advanced panel.
        /// </summary>
        private WLANEvmMimoViewContainer m_viewContainer;

        /// <summary>
        /// Taken from the data dictionary under "PlatformDatabase"; it is null if that entry is not
        /// a Hashtable.
        /// </summary>
        private readonly Hashtable _platformDatabase;

		public WlanMimoEvmMeasSetupPanelInfo(IDataDictionary dd, object[] args)
			: base(dd, args)
		{
            // Must run first, because m_viewContainer is put into the Subcarrier and Advanced
            // branch contexts that InitializeSoftkeys builds.
            ExtractArgs(args);

            _platformDatabase = dd["PlatformDatabase"] as Hashtable;

            // Parameters are looked up before the keys are built because InitializeSoftkeys reads
            // m_radioStd.Value to decide whether the filter key or the 11ax setup key takes slot
            // 1.
            InitDataObjects();            
			InitializeSoftkeys();

			Name = "MeasSetupPanelInfo";
			Title = SoftpanelResources.MeasSetup;
			HelpContext = 58033;

			// Each handler also runs when ActiveContext is raised, so labels and the key set are
			// refreshed from current values and not only on later parameter changes.
			ActiveContext += OnRadioStdChanged;
            ActiveContext += OnSubCarrierChanged;
            ActiveContext += OnMimoTypeChanged;
		}

        private void ExtractArgs(object[] args)
        {
            // Only the first argument is used. If it is missing or is not a
            // WLANEvmMimoViewContainer, m_viewContainer stays null, and null is then what the
            // branch contexts receive.
            if (args != null && args.Length >= 1)
            {
                m_viewContainer = args[0] as WLANEvmMimoViewContainer;
            }
        }
		
		private void InitializeSoftkeys()
		{
			// create main page keys
			m_avgHoldNumBtn = SoftKeyInfoFactory.CreateInstance(m_avgHoldNumBtn);
			m_avgHoldNumBtn.ButtonStyle = ActiveFunctionStyle.IfActiveFunctionStyle;
			m_avgHoldNumBtn.LabelText1 = "Avg/Burst Num";
			m_avgHoldNumBtn.BinaryLeftText = "On";
			m_avgHoldNumBtn.BinaryRightText = "Off";
			// The key edits the average count through one parameter and switches averaging on or
			// off through a second, separate parameter.
			m_avgHoldNumBtn.SelectedDataParameter = _dataDictionary["Average Number"] as IIntParameter;
			m_avgHoldNumBtn.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
			m_avgHoldNumBtn.Position = 0;
			m_avgHoldNumBtn.HelpContext = 46341;
			this.Add(m_avgHoldNumBtn);

			m_avgModeBtn = SoftKeyInfoFactory.CreateInstance(m_avgModeBtn);
			m_avgModeBtn.ButtonStyle = RotaryStyle.NormalStyle;
			m_avgModeBtn.LabelText1 = "Avg Mode";
			m_avgModeBtn.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
			m_avgModeBtn.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
			m_avgModeBtn.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;
			m_avgModeBtn.Position = 1;
			m_avgModeBtn.HelpContext = 46342;
			this.Add(m_avgModeBtn);

			m_measTimeBranchBtn = SoftKeyInfoFactory.CreateInstance(m_measTimeBranchBtn);
			m_measTimeBranchBtn.ButtonStyle = BranchStyle.NormalStyle;
			m_measTimeBranchBtn.LabelText1 = "Meas Time";
			m_measTimeBranchBtn.Name = "m_MeasTimeBranchBtn";
			m_measTimeBranchBtn.Position = 2;
			m_measTimeBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(MeasTimePanelInfo));
            m_measTimeBranchBtn.HelpContext = 46343;
            this.Add(m_measTimeBranchBtn);

            m_subCarrierBtn = SoftKeyInfoFactory.CreateInstance(m_subCarrierBtn);
            m_subCarrierBtn.Name = "SubCarrierBtn";
            m_subCarrierBtn.ButtonStyle = BranchStyle.OneValueStyle;
            m_subCarrierBtn.LabelText1 = "Subcarrier";
            m_subCarrierBtn.Position = 3;
            // The view container is passed to the subcarrier panel as its only activation
            // argument.
            m_subCarrierBtn.BranchContext = new SoftPanelActivationInfo(typeof(SubCarrierPanelInfo), new object[] { m_viewContainer });
            m_subCarrierBtn.ApplyProperties();
            m_subCarrierBtn.HelpContext = 46350;
            m_subCarrierBtn.UserEnabled = true;
            m_subCarrierBtn.Enabled = true;
            m_subCarrierBtn.Visible = true;
            Add(m_subCarrierBtn);

            m_autoLeveling = SoftKeyInfoFactory.CreateInstance(m_autoLeveling);
            m_autoLeveling.ButtonStyle = ImmediateActionStyle.ImmediateActionNormal;
            m_autoLeveling.LabelText1 = "Auto Leveling";
            m_autoLeveling.Click += AutoLevelingClicked;
            m_autoLeveling.UserEnabled = true;
            
            m_autoLeveling.Position = 4;
            Add(m_autoLeveling);

            // OptimizeEvm soft key
            m_bestEVM = SoftKeyInfoFactory.CreateInstance(m_bestEVM);
            m_bestEVM.ButtonStyle = ImmediateActionStyle.ImmediateActionNormal;
            m_bestEVM.LabelText1 = "Optimize EVM";
            m_bestEVM.Click += BestEVMClicked;
			m_bestEVM.UserEnabled = true;
            m_bestEVM.Position = 5;
            m_bestEVM.HelpContext = 46449;

		    bool showAmplitude = IFPathStateHelpers.IsIFGainOffsetAvailable;

            // Positions start again after the page break: the filter or 11ax key takes 1, Limits
            // 2, Advanced 3, MIMO Type 4 and MeasPreset 5.
            AddPageBreak();
			m_carrIQBtn = SoftKeyInfoFactory.CreateInstance(m_carrIQBtn);
			m_carrIQBtn.ButtonStyle = RotaryStyle.OneLineStyle;
			m_carrIQBtn.LabelText1 = "Subcarrier I/Q";
			m_carrIQBtn.LabelText2 = "Estimation";
			m_carrIQBtn.AddElement("On", true);
			m_carrIQBtn.AddElement("Off", false);
			m_carrIQBtn.Name = "m_carrIQ";
            m_carrIQBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(WlanEvm.NameStrings.CarrIQEstimation);
            m_carrIQBtn.Enabled = true;
            m_carrIQBtn.UserEnabled = false;
            m_carrIQBtn.Visible = true;
			m_carrIQBtn.HelpContext = 46453;
			Add(m_carrIQBtn);

            // This key gets a Position here only when the standard at construction is one of the
            // five 11ax values tested below. OnRadioStdChanged places it later by list index.
            m_11axSpecificSetupBranchBtn = SoftKeyInfoFactory.CreateInstance(m_11axSpecificSetupBranchBtn);
            m_11axSpecificSetupBranchBtn.ButtonStyle = BranchStyle.WrapperStyle;
            m_11axSpecificSetupBranchBtn.LabelText1 = "11ax Specific";
            m_11axSpecificSetupBranchBtn.LabelText2 = "Setup";
            m_11axSpecificSetupBranchBtn.Name = "m_11axSpecificSetupBranchBtn";
            m_11axSpecificSetupBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(HESpecificSeupPanelInfo));
            m_11axSpecificSetupBranchBtn.HelpContext = 46343;

            // Create Filter Panel Button
            m_filterBranchBtn = SoftKeyInfoFactory.CreateInstance(m_filterBranchBtn);
            m_filterBranchBtn.ButtonStyle = BranchStyle.NormalStyle;
            m_filterBranchBtn.LabelText1 = "Filter";
            m_filterBranchBtn.Name = "m_FilterBranchBtn";
            m_filterBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(FilterPanelInfo));
            m_filterBranchBtn.HelpContext = 46352;
            m_filterBranchBtn.UserEnabled = true;
            m_filterBranchBtn.Visible = false;
            Add(m_filterBranchBtn);
            // At construction, 802.11b puts the filter key in slot 1 and the five listed 11ax
            // bandwidths put the 11ax setup key there. For any other standard neither key gets a
            // position in this method.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211b)
            {
                m_filterBranchBtn.Position = 1;
                Add(m_filterBranchBtn);
            }
            else if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211ax20) ||
                     ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211ax40) ||
                     ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211ax80) ||
                     ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211ax160) ||
                     ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211ax80p80))
            {
                // Same slot the filter key uses for 802.11b, so the two keys take turns in one
                // place on the second page.
                m_11axSpecificSetupBranchBtn.Position=1;
                Add(m_11axSpecificSetupBranchBtn);
            }


            // Create the Limits Panel Button
            m_limitBranchBtn = SoftKeyInfoFactory.CreateInstance(m_limitBranchBtn);
            m_limitBranchBtn.ButtonStyle = BranchStyle.NormalStyle;
            m_limitBranchBtn.LabelText1 = "Limits";
            m_limitBranchBtn.Name = "m_LimitBranchBtn";
            m_limitBranchBtn.Position = 2;
            m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(Limits802_11aPanelInfo));
            m_limitBranchBtn.HelpContext = 46375;
            Add(m_limitBranchBtn);

            // Advanced Branch Button
            m_advancedBranchBtn = SoftKeyInfoFactory.CreateInstance(m_advancedBranchBtn);
            m_advancedBranchBtn.ButtonStyle = BranchStyle.NormalStyle;
            m_advancedBranchBtn.LabelText1 = "Advanced";
            m_advancedBranchBtn.Name = "m_AdvancedBranchBtn";
            m_advancedBranchBtn.Position = 3;
            m_advancedBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedOfdmPanelInfo), new object[] { m_viewContainer });
            m_advancedBranchBtn.HelpContext = 46356;
            Add(m_advancedBranchBtn);

            // MiMo Type
            m_mimoTypeBtn = SoftKeyInfoFactory.CreateInstance(m_mimoTypeBtn);
            m_mimoTypeBtn.Name = "MimoTypeBtn";
            m_mimoTypeBtn.ButtonStyle = BranchStyle.OneValueStyle;
            m_mimoTypeBtn.LabelText1 = "MIMO Type";
            m_mimoTypeBtn.Position = 4;
            m_mimoTypeBtn.BranchContext = new SoftPanelActivationInfo(typeof(MimoTypePanelInfo));
            m_mimoTypeBtn.ApplyProperties();
            m_mimoTypeBtn.HelpContext = 58035;
            m_mimoTypeBtn.UserEnabled = true;
            m_mimoTypeBtn.Enabled = true;
            m_mimoTypeBtn.Visible = true;
            Add(m_mimoTypeBtn);

		    m_flexCapMeasPreset = SoftKeyInfoFactory.CreateInstance(m_flexCapMeasPreset);
            m_flexCapMeasPreset.ButtonStyle = GreenButtonStyle.OneLineStyle;
            m_flexCapMeasPreset.LabelText1 = "MeasPreset"; 
            m_flexCapMeasPreset.Position=5;
		    // Runs a FlexCapability preset through the state manager; see OnPresetClicked.
		    m_flexCapMeasPreset.Click += OnPresetClicked;
		    m_flexCapMeasPreset.HelpContext = 46398;
            Add(m_flexCapMeasPreset);

		    // Autolevel/EVM buttons should be disabled in SG mode
			m_autoLeveling.Visible = (bool)_platformDatabase["RFInputPowerRangingExists"];
		}

        private void AutoLevelingClicked(object sender, EventArgs e)
        {
            // Nothing happens if no application container is registered or if its current
            // application is not an IApplication.
            var serviceProvider = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (serviceProvider != null)
            {
                var application = serviceProvider.CurrentApplication as IApplication;
                if (application != null)
                {
                    // Both flags are set before the attenuation call, so they already read true
                    // when DoAdjustAttenForMinClip runs on the current measurement.
                    var requiredParam = _dataDictionary.SafeGet<IBooleanParameter>(WlanEvm.NameStrings.IsAutoLevelingRequired);
                    requiredParam.Value = true;
                    var showPopUpparam = _dataDictionary.SafeGet<IBooleanParameter>(WlanEvm.NameStrings.IsDialogBoxPopUpDuringLeveling);
                    showPopUpparam.Value = true;

                    AttenParamFactory.DoAdjustAttenForMinClip(application.CurrentMeasurement);
                }
            }
        }

        private void BestEVMClicked(object sender, EventArgs e)
        {
            var serviceProvider = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (serviceProvider != null)
            {
                var application = serviceProvider.CurrentApplication as IApplication;
                // The current measurement is cast directly, so it must be a WlanEvmMeasurement or
                // derive from one. Any other measurement type makes this throw
                // InvalidCastException.
                if (application != null)
                {
                    ((WlanEvmMeasurement)application.CurrentMeasurement).DoAutoBestEVM();
                }
            }
        }

        private void InitDataObjects()
        {
            // The radio standard is looked up by a literal key and the rest by name constants. The
            // MIMO type constant comes from this namespace's NameStrings, the subcarrier ones from
            // WlanEvm.NameStrings.
            m_radioStd     = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            m_subCarrierSel = _dataDictionary.SafeGet<IEnumParameter>(WlanEvm.NameStrings.SubCarrierSel);
            m_subCarrierNum = _dataDictionary.SafeGet<IIntParameter>(WlanEvm.NameStrings.SubCarrierNum);
            m_mimoType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MimoType);
        }
        // Returns current application or null ref.
        protected IApplication Application
        {
            get
            {
                // The container is cast and dereferenced with no null check, so a registered
                // IApplicationContainer is a precondition here. Null comes back only when the
                // current application is not an IApplication.
                var container = (IApplicationContainer)InstrumentServiceProvider.GetService(typeof(IApplicationContainer));
                return container.CurrentApplication as IApplication;
            }
        }

        // Returns current measurement or null ref.
        protected MeasurementBase Measurement
        {
            get
            {
                // Each read of Application repeats the service lookup, so this getter performs it
                // twice when an application exists.
                if (Application != null)
                {
                    return Application.CurrentMeasurement as MeasurementBase;
                }

                return null;
            }
        }


		// overridden method to connect event handlers
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// A parameter that was not found is skipped instead of subscribed, so a missing entry
			// leaves its key label unrefreshed.
			if (m_radioStd != null)         // to handle startup
				m_radioStd.AfterValueChanged += OnRadioStdChanged;
            // Selection and number both lead to OnSubCarrierChanged, because the supplemental text
            // shows the number whenever neither All nor Pilot is selected.
            if (m_subCarrierSel != null)
                m_subCarrierSel.AfterValueChanged += OnSubCarrierChanged;
            if (m_subCarrierNum != null)
                m_subCarrierNum.AfterValueChanged += OnSubCarrierChanged;
            if (m_mimoType != null)         // to handle startup
                m_mimoType.AfterValueChanged += OnMimoTypeChanged;
        }


		// overridden method to disconnect event handlers
		protected override void DisconnectEvents()
		{
			// Removes exactly the handlers that ConnectEvents added, behind the same null guards,
			// so a later reconnect does not leave any handler subscribed twice.
			base.DisconnectEvents();
			if (m_radioStd != null)         // to handle startup
				m_radioStd.AfterValueChanged -= OnRadioStdChanged;
            if (m_subCarrierSel != null)
                m_subCarrierSel.AfterValueChanged -= OnSubCarrierChanged;
            if (m_subCarrierNum != null)
                m_subCarrierNum.AfterValueChanged -= OnSubCarrierChanged;
            if (m_mimoType != null)         // to handle startup
                m_mimoType.AfterValueChanged -= OnMimoTypeChanged;
        }


        
		protected void OnPresetClicked(object sender, EventArgs e)
		{
			// The preset is skipped while AppHelpProvider.State is true, and also when no
			// IStateManager service can be found.
			if (AppHelpProvider.State == false)
			{
				IStateManager stateManager = (IStateManager)InstrumentServiceProvider.GetService(typeof(IStateManager));
				if (stateManager != null)
					stateManager.Preset(PresetType.FlexCapability);
			}
		}
		// softkey callback
		protected void OnRadioStdChanged(object sender, EventArgs e)
		{
            // Because removal happens first, switching from 11ax to any other standard drops the
            // setup key, since only the 11ax branch below puts it back.
            this.Remove(m_11axSpecificSetupBranchBtn);
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211b)
            {
                // For 802.11b
                m_subCarrierBtn.Visible = false;
                // An 11ax standard takes the filter key out of the panel, so it is put back here.
                this.Remove(m_filterBranchBtn);
                // Removing before adding avoids a second entry in the list when the key is still
                // in the panel.
                m_filterBranchBtn.Position = 1;
                this.Add(m_filterBranchBtn);
                m_filterBranchBtn.Visible = true;
                m_bestEVM.Visible = false;
                m_carrIQBtn.Visible = false;
                // The DSSS advanced panel gets no view container, unlike the OFDM panel that the
                // other branch restores.
                m_advancedBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedDsssPanelInfo));
                m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(Limits802_11bPanelInfo));
            }
            else
            {
                // Subcarrier I/Q Estimation is hidden for 802.11a and 802.11p and shown for every
                // other standard that is not 802.11b.
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211a || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211p)
                {
                    m_carrIQBtn.Visible = false;
                }
                else
                {
                    m_carrIQBtn.Visible = true;
                }
                m_subCarrierBtn.Visible = true;
                // Outside 11b the filter key is only hidden. It stays in the key list unless the
                // 11ax branch below removes it.
                m_filterBranchBtn.Visible = false;
                m_bestEVM.Visible = true;
                m_advancedBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedOfdmPanelInfo), new object[] { m_viewContainer });

                // IEEE 802.11a or IEEE 802.11p
                if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211a || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211p)
                {
                    // Standards are tested in the order a/p, j, n, ac, ax, ah, and the first match
                    // sets the Limits context. A standard that matches none, such as 802.11ad if
                    // no helper accepts it, keeps whatever context the Limits key had before.
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(Limits802_11aPanelInfo));
                }
                // IEEE 802.11j
                else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211j10 || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.WLAN80211j20)
                {
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitsOfdmPanelInfo), new object[] { false, false, true });//true needed for fixed EVM limits
                }
                // IEEE 802.11n
                else if (Utilities.Is11n(m_radioStd))
                {
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitsOfdmPanelInfo), new object[] { false, false, false });
                }
                // IEEE 802.11ac
                else if (Utilities.Is11ac(m_radioStd))
                {
                    // 802.11ac and 802.11ax pass the same limits arguments, {true, false, false}.
                    // For example, 802.11j10 instead yields LimitsOfdmPanelInfo with {false,
                    // false, true}.
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitsOfdmPanelInfo), new object[] { true, false, false });
                }
                // IEEE 802.11ax
                else if (Utilities.Is11ax(m_radioStd))
                {
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitsOfdmPanelInfo), new object[] { true, false, false });
                }
                // IEEE 802.11ah
                else if (Utilities.Is11ah(m_radioStd))
                {
                    // 11ah passes a two-element argument array, while every other
                    // LimitsOfdmPanelInfo case here passes three.
                    m_limitBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(LimitsOfdmPanelInfo), new object[] { true, true });
                }
                // For 11ax, the filter key is removed and 11ax Specific Setup is inserted at index
                // 2 of the panel's key list. The key was taken out at the top of this handler, so
                // it is held once however often this runs.
                if (Utilities.Is11ax(m_radioStd))
                {
                    this.Remove(m_filterBranchBtn);
                    this.Insert(2, m_11axSpecificSetupBranchBtn);
                }
            }

            // Only 802.11ad disables Auto Leveling and Optimize EVM; every other standard, 11b
            // included, enables both.
            m_autoLeveling.Enabled = (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.WLAN80211ad;
            m_bestEVM.Enabled = (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.WLAN80211ad;
		}

        // softkey callback
        protected void OnSubCarrierChanged(object sender, EventArgs e)
        {
            // The selection picks the text. For example, a selection other than All or Pilot with
            // a subcarrier number of 12 gives "Subcarrier 12".
            var subCarType = (SubCarrier) m_subCarrierSel.Value;

            if (subCarType == SubCarrier.All)
            {
                m_subCarrierBtn.SupplementalText = "All";
            }
            else if (subCarType == SubCarrier.Pilot)
            {
                m_subCarrierBtn.SupplementalText = "Pilot";
            }
            else
            {
                m_subCarrierBtn.SupplementalText = "Subcarrier " + m_subCarrierNum.Value;
            }
        }

        protected void OnMimoTypeChanged(object sender, EventArgs e)
        {
            // Each listed MIMO type maps to its own label, and any value not listed falls back to
            // the "2x2" label.
            switch ((WlanMimoType)m_mimoType.Value)
            {
                case WlanMimoType.Mimo_2x2:
                    m_mimoTypeBtn.SupplementalText = "2x2";
                    break;
                case WlanMimoType.Mimo_3x3:
                    m_mimoTypeBtn.SupplementalText = "3x3";
                    break;
                case WlanMimoType.Mimo_4x4:
                    m_mimoTypeBtn.SupplementalText = "4x4";
                    break;
                case WlanMimoType.Mimo_6x6:
                    m_mimoTypeBtn.SupplementalText = "6x6";
                    break;
                case WlanMimoType.Mimo_8x8:
                    m_mimoTypeBtn.SupplementalText = "8x8";
                    break;
                case WlanMimoType.Mimo_1x1_2seg:
                    m_mimoTypeBtn.SupplementalText = "1x1(2 Segments)";
                    break;
                default:
                    m_mimoTypeBtn.SupplementalText = "2x2";
                    break;
            }
        }
	}
}
