/*
 * Builds a soft-key panel titled "Std Setup" for picking a WLAN radio standard, tied to the
 * RadioStandard enum parameter in the data dictionary it is given. The constructor first calls
 * InitializeWlanPanel to create seven softkeys. It then groups them in a one-of-N list bound to
 * that parameter and subscribes to two parameter change events. The 802.11n and 802.11ac keys open
 * popup submenus of bandwidth variants, and OnRadioStandardChanged keeps their button data and
 * supplemental text matched to the chosen variant. OnEnableNonStdMeasChanged passes
 * UpdateRadioStandardSoftkeysForWlan to the panel control, and that method sets which keys are
 * enabled from the non-standard measurement setting and the dictionary's name.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
	public class RadioStandardForWlanPanelInfo: SoftPanelInfo
	{		
		/// <summary>
		/// Five of these fields are plain selection keys, and two (11n and 11ac) are branch keys
		/// whose popup menus hold bandwidth variants; InitializeWlanPanel creates and configures
		/// all seven.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo _wl802_11aSoftKeyInfo;
		private IOneOfNSelectionSoftKeyInfo _wl802_11bSoftKeyInfo;
		private IOneOfNSelectionSoftKeyInfo _wl802_11gSoftKeyInfo;
		private IOneOfNSelectionBranchSoftKeyInfo _wl802_11nSoftKeyInfo;
		private IOneOfNSelectionBranchSoftKeyInfo _wl802_11acSoftKeyInfo;
		private IOneOfNSelectionSoftKeyInfo _wl802_11adSoftKeyInfo;
		private IOneOfNSelectionSoftKeyInfo _wlHiperlan2SoftKeyInfo;
        
		/// <summary>
		/// Convenience constructor that forwards to the full one with null args.
		/// </summary>
		public RadioStandardForWlanPanelInfo(IDataDictionary dic) : this(dic, null)
		{
		}

		public RadioStandardForWlanPanelInfo(IDataDictionary data, object[] args): base(data, args)
        {
            // Must run before the list below is built, because that list captures the current
            // field values; called later, the list would hold seven nulls.
            InitializeWlanPanel();
            Title = "Std Setup";
			Name = Title;
			// 4002 is also the help context given to every key and every submenu entry in this
			// panel.
			HelpContext = 4002;

			// The key order here matches the order in which InitializeWlanPanel adds the keys to
			// the panel.
			OneOfNInfoList oneOfNListRadioStd = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
			this._wl802_11aSoftKeyInfo,
			this._wl802_11bSoftKeyInfo,
			this._wl802_11gSoftKeyInfo,
			this._wl802_11nSoftKeyInfo,
			this._wl802_11acSoftKeyInfo,
			this._wl802_11adSoftKeyInfo,
			this._wlHiperlan2SoftKeyInfo});

			// The `as` cast gives null if the entry is not an IEnumParameter. This is the same
			// parameter that the 11n and 11ac submenus use as their StateObject, so all three
			// selectors share one value.
			oneOfNListRadioStd.BindParameter = _dataDictionary[Names.RadioStandard] as IEnumParameter;
			this.OneOfNInfoListCollection.Add(oneOfNListRadioStd);

			// Need to monitor EnableNonStdMeasurements to change enable state of softkeys
			AddEventInfo(_dataDictionary[Names.EnableNonStdMeasurements], OnEnableNonStdMeasChanged, "AfterValueChanged", true);
			// OnRadioStandardChanged reads the new value from the sender, so it depends on this
			// parameter being the event source.
			AddEventInfo(_dataDictionary[Names.RadioStandard], OnRadioStandardChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// Configures the five plain keys with fixed ButtonData, and the two branch keys with popup
        /// menus, then adds all seven to the panel.
        /// </summary>
        private void InitializeWlanPanel()
        {
			// The field is still null here, so the argument passes only its type to the factory.
			this._wl802_11aSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(this._wl802_11aSoftKeyInfo);
            this._wl802_11aSoftKeyInfo.ButtonData = RadioStandard.Wlan802_11a;
            this._wl802_11aSoftKeyInfo.KeyState = SoftKeyStates.Available;
			this._wl802_11aSoftKeyInfo.LabelText1 = SoftpanelResources.Wlan_802_11a;
            this._wl802_11aSoftKeyInfo.Name = "_wl802_11aSoftKeyInfo";
			this._wl802_11aSoftKeyInfo.Visible = true;
            this._wl802_11aSoftKeyInfo.UserEnabled = true;
			// Plain keys return to the previous panel after a press; the two branch keys do not
			// set BranchContext and use a popup instead.
			this._wl802_11aSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this._wl802_11aSoftKeyInfo.HelpContext = 4002;
			this._wl802_11bSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(this._wl802_11bSoftKeyInfo);
            this._wl802_11bSoftKeyInfo.ButtonData = RadioStandard.Wlan802_11b;
            this._wl802_11bSoftKeyInfo.KeyState = SoftKeyStates.Available;
			this._wl802_11bSoftKeyInfo.LabelText1 = SoftpanelResources.Wlan_802_11b;
            this._wl802_11bSoftKeyInfo.Name = "_wl802_11bSoftKeyInfo";
			this._wl802_11bSoftKeyInfo.Visible = true;
            this._wl802_11bSoftKeyInfo.UserEnabled = true;
			this._wl802_11bSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this._wl802_11bSoftKeyInfo.HelpContext = 4002;
			this._wl802_11gSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(this._wl802_11gSoftKeyInfo);
			this._wl802_11gSoftKeyInfo.ButtonData = RadioStandard.Wlan802_11g;
			this._wl802_11gSoftKeyInfo.KeyState = SoftKeyStates.Available;
			this._wl802_11gSoftKeyInfo.LabelText1 = SoftpanelResources.Wlan_802_11g;
			this._wl802_11gSoftKeyInfo.Name = "_wl802_11gSoftKeyInfo";
			this._wl802_11gSoftKeyInfo.Visible = true;
            this._wl802_11gSoftKeyInfo.UserEnabled = true;
			this._wl802_11gSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this._wl802_11gSoftKeyInfo.HelpContext = 4002;
			this._wl802_11nSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(this._wl802_11nSoftKeyInfo);
			// Unlike the plain keys, this branch key does not set Visible, UserEnabled,
			// BranchContext or HelpContext.
			this._wl802_11nSoftKeyInfo.ButtonStyle = BranchStyle.Popup;
			this._wl802_11nSoftKeyInfo.KeyState = SoftKeyStates.Available;
			this._wl802_11nSoftKeyInfo.LabelText1 = SoftpanelResources.Wlan_802_11n;
			this._wl802_11nSoftKeyInfo.Name = "_wl802_11nSoftKeyInfo";
			this._wl802_11nSoftKeyInfo.Enabled = true;
            // The key starts out showing the B20M variant; OnRadioStandardChanged replaces both
            // the data and the text once the parameter takes another 11n value.
            this._wl802_11nSoftKeyInfo.ButtonData = RadioStandard.Wlan802_11n_B20M;
            this._wl802_11nSoftKeyInfo.SupplementalText = SoftpanelResources.Wlan_802_11_B20M;

            OneOfNMenuInfo oneOf11nMenu = new OneOfNMenuInfo();
            oneOf11nMenu.HelpContext = 4002;
            oneOf11nMenu.Title = "802.11n";
            // Each entry pairs a RadioStandard value with its label and help context 4002.
            oneOf11nMenu.Add(RadioStandard.Wlan802_11n_B20M, SoftpanelResources.Wlan_802_11_B20M, null, null, 4002, null);
            oneOf11nMenu.Add(RadioStandard.Wlan802_11n_B40M, SoftpanelResources.Wlan_802_11_B40M, null, null, 4002, null);
            // This parameter is determine which 11n option is active 
            oneOf11nMenu.StateObject = _dataDictionary[Names.RadioStandard] as IEnumParameter;

            this._wl802_11nSoftKeyInfo.OneOfNMenuInfo = oneOf11nMenu;
            // The 11ac key below gets the same popup and auto-expand setup, with four variants
            // instead of two.
            this._wl802_11nSoftKeyInfo.AutoExpandOneOfNMenu = true;

			this._wl802_11acSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(this._wl802_11acSoftKeyInfo);
            this._wl802_11acSoftKeyInfo.ButtonStyle = BranchStyle.Popup;
            this._wl802_11acSoftKeyInfo.KeyState = SoftKeyStates.Available;
            this._wl802_11acSoftKeyInfo.LabelText1 = SoftpanelResources.Wlan_802_11ac;
            this._wl802_11acSoftKeyInfo.Name = "_wl802_11acSoftKeyInfo";
			this._wl802_11acSoftKeyInfo.Enabled = true;
            // As with 11n, B20M is only the initial display; OnRadioStandardChanged updates it.
            this._wl802_11acSoftKeyInfo.ButtonData = RadioStandard.Wlan802_11ac_B20M;
            this._wl802_11acSoftKeyInfo.SupplementalText = SoftpanelResources.Wlan_802_11_B20M;

            OneOfNMenuInfo oneOf11acMenu = new OneOfNMenuInfo();
            oneOf11acMenu.HelpContext = 4002;
            oneOf11acMenu.Title = "802.11ac";
            oneOf11acMenu.Add(RadioStandard.Wlan802_11ac_B20M, SoftpanelResources.Wlan_802_11_B20M, null, null, 4002, null);
            oneOf11acMenu.Add(RadioStandard.Wlan802_11ac_B40M, SoftpanelResources.Wlan_802_11_B40M, null, null, 4002, null);
            oneOf11acMenu.Add(RadioStandard.Wlan802_11ac_B80M, SoftpanelResources.Wlan_802_11_B80M, null, null, 4002, null);
            oneOf11acMenu.Add(RadioStandard.Wlan802_11ac_B160M, SoftpanelResources.Wlan_802_11_B160M, null, null, 4002, null);
            // This parameter is determine which 11ac option is active 
            oneOf11acMenu.StateObject = _dataDictionary[Names.RadioStandard] as IEnumParameter;

            this._wl802_11acSoftKeyInfo.OneOfNMenuInfo = oneOf11acMenu;
            this._wl802_11acSoftKeyInfo.AutoExpandOneOfNMenu = true;

			this._wl802_11adSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(this._wl802_11adSoftKeyInfo);
            this._wl802_11adSoftKeyInfo.ButtonData = RadioStandard.Wlan802_11ad;
            this._wl802_11adSoftKeyInfo.KeyState = SoftKeyStates.Available;
            this._wl802_11adSoftKeyInfo.LabelText1 = SoftpanelResources.Wlan_802_11ad;
            this._wl802_11adSoftKeyInfo.Name = "_wl802_11adSoftKeyInfo";
            this._wl802_11adSoftKeyInfo.Visible = true;
            this._wl802_11adSoftKeyInfo.UserEnabled = true;
            this._wl802_11adSoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this._wl802_11adSoftKeyInfo.HelpContext = 4002;

			this._wlHiperlan2SoftKeyInfo = SoftKeyInfoFactory.CreateInstance(this._wlHiperlan2SoftKeyInfo);
            this._wlHiperlan2SoftKeyInfo.ButtonData = RadioStandard.WlanHiperlan2;
            this._wlHiperlan2SoftKeyInfo.KeyState = SoftKeyStates.Available;
            this._wlHiperlan2SoftKeyInfo.LabelText1 = SoftpanelResources.Wlan_HiperLan;
            this._wlHiperlan2SoftKeyInfo.Name = "_wlHiperlan2SoftKeyInfo";
            this._wlHiperlan2SoftKeyInfo.Visible = true;
            this._wlHiperlan2SoftKeyInfo.UserEnabled = true;
			this._wlHiperlan2SoftKeyInfo.BranchContext = SoftPanelInfo.ReturnToPrevious;
            this._wlHiperlan2SoftKeyInfo.HelpContext = 4002;
			
			// The keys are added in the same order as the one-of-N list in the constructor.
			this.Add(_wl802_11aSoftKeyInfo);
			this.Add(_wl802_11bSoftKeyInfo);
			this.Add(_wl802_11gSoftKeyInfo);
			this.Add(_wl802_11nSoftKeyInfo);
			this.Add(_wl802_11acSoftKeyInfo);
			this.Add(_wl802_11adSoftKeyInfo);
			this.Add(_wlHiperlan2SoftKeyInfo);
        }

        #region Event handlers

        private void OnEnableNonStdMeasChanged(object sender, EventArgs e)
        {
            // If the panel has no control yet, no update runs, and the keys keep whatever Enabled
            // states they already had.
            if(SoftPanel != null)
            {
                // The update is handed to the panel control through the helper rather than run
                // directly on the event's thread.
                ControlsHelper.SafeBeginInvoke((Control)SoftPanel, UpdateRadioStandardSoftkeysForWlan);
            }
        }

        /// <summary>
        /// Recomputes the Enabled state of every key from scratch each time it runs.
        /// </summary>
        private void UpdateRadioStandardSoftkeysForWlan()
        {
            IEnumParameter enableNonStdMeasParam = _dataDictionary.SafeGet<IEnumParameter>(Names.EnableNonStdMeasurements);

            // By default, enable all the WLAN standards.
            this._wl802_11aSoftKeyInfo.Enabled = true;
            // Resetting all keys first means a key disabled by an earlier call becomes enabled
            // again once the setting returns to Off.
            this._wl802_11bSoftKeyInfo.Enabled = true;
            this._wl802_11gSoftKeyInfo.Enabled = true;
            _wlHiperlan2SoftKeyInfo.Enabled = true;
            _wl802_11nSoftKeyInfo.Enabled = true;
            _wl802_11acSoftKeyInfo.Enabled = true;
            _wl802_11adSoftKeyInfo.Enabled = true;            

            // If Enable NS Meas is chosen, wlan a, b, g and hiperlan
            // are disabled in the CHP, OBW and PST modes.
            if((EnableNonStdMeasurements)enableNonStdMeasParam.Value != EnableNonStdMeasurements.Off)
            {
                // When the dictionary name is none of CHP, OBW or PST, all seven keys stay enabled
                // even with the setting on. The 11n, 11ac and 11ad keys are never disabled by this
                // method.
                if(this._dataDictionary.Name == "CHP")
                {
                    this._wl802_11aSoftKeyInfo.Enabled = false;
                    this._wl802_11bSoftKeyInfo.Enabled = false;
                    this._wl802_11gSoftKeyInfo.Enabled = false;
                    this._wlHiperlan2SoftKeyInfo.Enabled = false;
                }
                // The three name checks are identical, and a name can match only one of them, so
                // at most one block runs.
                if(this._dataDictionary.Name == "OBW")
                {
                    this._wl802_11aSoftKeyInfo.Enabled = false;
                    this._wl802_11bSoftKeyInfo.Enabled = false;
                    this._wl802_11gSoftKeyInfo.Enabled = false;
                    this._wlHiperlan2SoftKeyInfo.Enabled = false;
                }
                if(this._dataDictionary.Name == "PST")
                {
                    this._wl802_11aSoftKeyInfo.Enabled = false;
                    this._wl802_11bSoftKeyInfo.Enabled = false;
                    this._wl802_11gSoftKeyInfo.Enabled = false;
                    this._wlHiperlan2SoftKeyInfo.Enabled = false;
                }
            }
        }

        private void OnRadioStandardChanged(object sender, EventArgs ea)
        {
            // If the sender is not an IEnumParameter, the handler does nothing.
            IEnumParameter enumParam = sender as IEnumParameter;
            if(enumParam != null)
            {
                RadioStandard newValue = (RadioStandard)enumParam.Value;
                // For example, choosing Wlan802_11ac_B80M sets the 11ac key's data to that value
                // and its text to the B80M label, while the 11n key keeps its last variant. Values
                // with no case here, such as Wlan802_11a or WlanHiperlan2, leave both branch keys
                // unchanged.
                switch(newValue)
                {
                    case RadioStandard.Wlan802_11n_B20M:
                        this._wl802_11nSoftKeyInfo.SupplementalText = SoftpanelResources.Wlan_802_11_B20M;
                        // Storing the chosen variant as ButtonData keeps the branch key's value
                        // equal to the parameter, so pressing it reselects the variant last
                        // picked.
                        this._wl802_11nSoftKeyInfo.ButtonData = newValue;
                        break;
					 case RadioStandard.Wlan802_11n_B40M:
                        this._wl802_11nSoftKeyInfo.SupplementalText = SoftpanelResources.Wlan_802_11_B40M;
                        this._wl802_11nSoftKeyInfo.ButtonData = newValue;
                        break;
                    case RadioStandard.Wlan802_11ac_B20M:
                        this._wl802_11acSoftKeyInfo.SupplementalText = SoftpanelResources.Wlan_802_11_B20M;
                        this._wl802_11acSoftKeyInfo.ButtonData = newValue;
                        break;
                    case RadioStandard.Wlan802_11ac_B40M:
                        this._wl802_11acSoftKeyInfo.SupplementalText = SoftpanelResources.Wlan_802_11_B40M;
                        this._wl802_11acSoftKeyInfo.ButtonData = newValue;
                        break;
                    case RadioStandard.Wlan802_11ac_B80M:
                        this._wl802_11acSoftKeyInfo.SupplementalText = SoftpanelResources.Wlan_802_11_B80M;
                        this._wl802_11acSoftKeyInfo.ButtonData = newValue;
                        break;
                    case RadioStandard.Wlan802_11ac_B160M:
                        this._wl802_11acSoftKeyInfo.SupplementalText = SoftpanelResources.Wlan_802_11_B160M;
                        this._wl802_11acSoftKeyInfo.ButtonData = newValue;
                        break;
                }
            }
        }
        #endregion
    }
}
