/*
 * Builds the Range Preset soft-key panel for the spurious emission measurement. It has three
 * immediate-action keys (Category A, Category B, Mobile), a blank position, and a branch key that
 * opens the frequency setup panel. The constructor first takes an optional measurement from its
 * argument array, then creates the keys and configures them from resources. The panel's
 * active-context handler and any change to the "Radio Device" parameter both run UpdateAppearance.
 * That method decides which preset keys are enabled for the current device.
 */
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;
using System.Resources;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    internal partial class RangePresetPanelInfo : SoftPanelInfo
    {
        private SpuriousEmissionMeasurement _theMeas;

        private IImmediateActionSoftKeyInfo _categoryA;
        private IImmediateActionSoftKeyInfo _categoryB;
        private IImmediateActionSoftKeyInfo _mobile;
        private IBranchSoftKeyInfo _frequencySetup;


        public RangePresetPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            ExtractArgs(args);
            InitializePanel();
        }


        private void ExtractArgs(object[] args)
        {
            // _theMeas stays null when args is null or empty, or when the first element is not a
            // SpuriousEmissionMeasurement, because the "as" cast yields null rather than throwing.
            if (args != null && args.Length > 0)
            {
                _theMeas = args[0] as SpuriousEmissionMeasurement;
            }
        }


        private void InitializePanel()
        {
            // The labels, Title and HelpContext are read from the resources tied to this type, and
            // each key reads the entries that share its prefix, such as "CategoryA_".
            ResourceManager rm = new ResourceManager(typeof(RangePresetPanelInfo));

            // Each key must be created before any of its properties is assigned, since the fields
            // are still null at this point.
            _categoryA = SoftKeyInfoFactory.CreateInstance(_categoryA);
            _categoryB = SoftKeyInfoFactory.CreateInstance(_categoryB);
            _mobile = SoftKeyInfoFactory.CreateInstance(_mobile);
            _frequencySetup = SoftKeyInfoFactory.CreateInstance(_frequencySetup);

            _categoryA.SetPropertiesFromResource("CategoryA_", rm);
            _categoryA.ButtonStyle = (ImmediateActionStyle)(0);
            // The Category B and Mobile keys follow the same pattern, each wired to its own click
            // handler.
            _categoryA.Click = new EventHandler(OnCategoryAClick);
            _categoryA.Enabled = true;
            _categoryA.KeyState = (SoftKeyStates)(0);
            _categoryA.Name = "_categoryA";
            _categoryA.UserEnabled = true;
            _categoryA.Visible = true;

            _categoryB.SetPropertiesFromResource("CategoryB_", rm);
            _categoryB.ButtonStyle = (ImmediateActionStyle)(0);
            _categoryB.Click = new EventHandler(OnCategoryBClick);
            _categoryB.Enabled = true;
            _categoryB.KeyState = (SoftKeyStates)(0);
            _categoryB.Name = "_categoryB";
            _categoryB.UserEnabled = true;
            _categoryB.Visible = true;

            _mobile.SetPropertiesFromResource("Mobile_", rm);
            _mobile.ButtonStyle = (ImmediateActionStyle)(0);
            _mobile.Click = new EventHandler(OnMobileClick);
            _mobile.Enabled = true;
            _mobile.KeyState = (SoftKeyStates)(0);
            _mobile.Name = "_mobile";
            _mobile.UserEnabled = true;
            _mobile.Visible = true;

            _frequencySetup.SetPropertiesFromResource("FrequencySetup_", rm);
            // Selecting this branch key activates FrequencySetupPanelInfo without passing it any
            // argument array.
            _frequencySetup.BranchContext = new SoftPanelActivationInfo(typeof(FrequencySetupPanelInfo));
            _frequencySetup.ButtonStyle = (BranchStyle)(0);
            _frequencySetup.Enabled = true;
            _frequencySetup.KeyState = (SoftKeyStates)(0);
            _frequencySetup.Name = "_frequencySetup";
            _frequencySetup.UserEnabled = true;
            _frequencySetup.Visible = true;

            // Keys appear in the order they are added, and the blank key separates Frequency Setup
            // from the three preset keys.
            Add(_categoryA);
            Add(_categoryB);
            Add(_mobile);
            AddBlankKey();
            Add(_frequencySetup);

            Name = "RangePresetPanel";
            Title = rm.GetString("Title");
            // Convert.ToInt32 returns 0 if the resource string is null and throws FormatException
            // if the text is not numeric.
            HelpContext = System.Convert.ToInt32(rm.GetString("HelpContext"));

            // Refreshing on activation keeps the enabled states matched to the current radio
            // device, even if the device changed while this panel's events were disconnected.
            ActiveContext = new EventHandler(OnActiveContext);
        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter<RadioDevice> radio = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;

            // DisconnectEvents removes this handler again. Removing it with a new delegate works
            // because delegates compare equal by target and method.
            radio.AfterValueChanged += new EventHandler(OnRadioDeviceChanged);
        }


        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter<RadioDevice> radio = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;

            radio.AfterValueChanged -= new EventHandler(OnRadioDeviceChanged);
        }


        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateAppearance();
        }


        private void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            UpdateAppearance();
        }


        private void UpdateAppearance()
        {
            IEnumParameter<RadioDevice> radio = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            // BTS enables both category keys and disables Mobile, and MS does the reverse. Any
            // other value leaves all three keys as they were.
            switch (radio.Value)
            {
                case RadioDevice.BTS:
                    _categoryA.Enabled = true;
                    _categoryB.Enabled = true;
                    _mobile.Enabled = false;
                    break;
                case RadioDevice.MS:
                    _categoryA.Enabled = false;
                    _categoryB.Enabled = false;
                    _mobile.Enabled = true;
                    break;
            }

        }
    }
}
