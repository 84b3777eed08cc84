/*
 * Builds the MSR test configuration soft panel for the carrier presets Custom_Uplink, NTC2, NTC3a,
 * NTC4a, NTC4b and NTC4c, and does all of its work in the constructor. Each key is created through
 * SoftKeyInfoFactory and reset by InitKey. It is then given its CarrierConfigPreset value and
 * label, and hidden when the licenses it needs are absent. All six keys go into one OneOfNInfoList
 * bound to the CarrierConfigPreset parameter, so they act as a single one-of-N group. The five NTC
 * keys also carry a BranchContext naming a setup panel, while Custom_Uplink is a one-line
 * immediate-action key with no branch.
 */
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// SoftPanelInfo implementation for non-contiguous test configuration panel.
    /// </summary>
    internal class MsrNonContigTestConfSelectionPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Fetched from the data dictionary under "CarrierConfigPreset"; it becomes the bound
        /// parameter of the one-of-N list, which ties the keys' ButtonData values to it.
        /// </summary>
        private IEnumParameter _carrierConfigPreset;

        /// <summary>
        /// Custom_Uplink
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _NTC1aFddKey;

        /// <summary>
        /// TC2
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _NTC2FddKey;

        /// <summary>
        /// TC3a
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _NTC3aFddKey;

        /// <summary>
        /// TC4a
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _NTC4aFddKey;

        /// <summary>
        /// TC4b
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _NTC4bFddKey;

        /// <summary>
        /// TC4c
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _NTC4cFddKey;

        #endregion

        #region Constructors

        public MsrNonContigTestConfSelectionPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public MsrNonContigTestConfSelectionPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "MSR Test Conf";
            // Set before the InitKey calls, which pass this value on, so NTC2 through NTC4c get
            // help id 45015 while Custom_Uplink gets 45020.
            HelpContext = 45015;

            _morePageAuto = true;

            _carrierConfigPreset = dic.SafeGet<IEnumParameter>("CarrierConfigPreset");

            // Each field is still null when passed here, and the factory's return value is what
            // the field holds afterwards, so these calls must precede InitKey and every property
            // set below.
            _NTC1aFddKey = SoftKeyInfoFactory.CreateInstance(_NTC1aFddKey);
            _NTC2FddKey = SoftKeyInfoFactory.CreateInstance(_NTC2FddKey);
            _NTC3aFddKey = SoftKeyInfoFactory.CreateInstance(_NTC3aFddKey);
            _NTC4aFddKey = SoftKeyInfoFactory.CreateInstance(_NTC4aFddKey);
            _NTC4bFddKey = SoftKeyInfoFactory.CreateInstance(_NTC4bFddKey);
            _NTC4cFddKey = SoftKeyInfoFactory.CreateInstance(_NTC4cFddKey);

            // init keys
            InitKey(_NTC1aFddKey, 45020);
            // InitKey sets Visible to true, so these calls must run before the license checks
            // below; run later, they would reveal keys meant to stay hidden.
            InitKey(_NTC2FddKey, HelpContext);
            InitKey(_NTC3aFddKey, HelpContext);
            InitKey(_NTC4aFddKey, HelpContext);
            InitKey(_NTC4bFddKey, HelpContext);
            InitKey(_NTC4cFddKey, HelpContext);

            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            oneOfNList.BindParameter = _carrierConfigPreset;

            // Custom_Uplink

            _NTC1aFddKey.ButtonStyle = ImmediateActionStyle.OneLine;
            _NTC1aFddKey.ButtonData = CarrierConfigPreset.Custom_Uplink;
            _NTC1aFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.Custom_Uplink);
            // Only the Visible flag depends on licenses; a hidden key still stays in the one-of-N
            // list and in the panel layout.
            if (!(MsrLicenseUtil.IsWcdmaLicensed))
            {
                _NTC1aFddKey.Visible = false;
            }
            oneOfNList.Add(_NTC1aFddKey);

            // NTC2

            _NTC2FddKey.ButtonStyle = BranchStyle.Normal;
            _NTC2FddKey.ButtonData = CarrierConfigPreset.NTC2;
            _NTC2FddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.NTC2);
            // Branch key: besides carrying the NTC2 preset, it holds a SoftPanelActivationInfo
            // naming CarrierPresetSetupNTC2PanelInfo as the panel tied to it.
            _NTC2FddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupNTC2PanelInfo));
            if (!(MsrLicenseUtil.IsLteFddLicensed))
            {
                _NTC2FddKey.Visible = false;
            }
            oneOfNList.Add(_NTC2FddKey);

            // NTC3a

            _NTC3aFddKey.ButtonStyle = BranchStyle.Normal;
            _NTC3aFddKey.ButtonData = CarrierConfigPreset.NTC3a;
            _NTC3aFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.NTC3a);
            _NTC3aFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupNTC3aPanelInfo));
            // Needs both WCDMA and LTE FDD licenses; with either one missing the key is hidden.
            if (!(MsrLicenseUtil.IsWcdmaLicensed && MsrLicenseUtil.IsLteFddLicensed))
            {
                _NTC3aFddKey.Visible = false;
            }
            oneOfNList.Add(_NTC3aFddKey);

            // NTC4a

            _NTC4aFddKey.ButtonStyle = BranchStyle.Normal;
            _NTC4aFddKey.ButtonData = CarrierConfigPreset.NTC4a;
            _NTC4aFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.NTC4a);
            _NTC4aFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupNTC4aPanelInfo));
            if (!(MsrLicenseUtil.IsWcdmaLicensed && MsrLicenseUtil.IsGsmLicensed))
            {
                _NTC4aFddKey.Visible = false;
            }
            oneOfNList.Add(_NTC4aFddKey);

            // NTC4b

            _NTC4bFddKey.ButtonStyle = BranchStyle.Normal;
            _NTC4bFddKey.ButtonData = CarrierConfigPreset.NTC4b;
            _NTC4bFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.NTC4b);
            _NTC4bFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupNTC4bPanelInfo));
            if (!(MsrLicenseUtil.IsLteFddLicensed && MsrLicenseUtil.IsGsmLicensed))
            {
                _NTC4bFddKey.Visible = false;
            }
            oneOfNList.Add(_NTC4bFddKey);

            // NTC4c

            _NTC4cFddKey.ButtonStyle = BranchStyle.Normal;
            _NTC4cFddKey.ButtonData = CarrierConfigPreset.NTC4c;
            _NTC4cFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.NTC4c);
            _NTC4cFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupNTC4cPanelInfo));
            // The only key in this panel that needs all three licenses: LTE FDD, WCDMA and GSM.
            if (!(MsrLicenseUtil.IsLteFddLicensed && 
                     MsrLicenseUtil.IsWcdmaLicensed && MsrLicenseUtil.IsGsmLicensed))
            {
                _NTC4cFddKey.Visible = false;
            }
            oneOfNList.Add(_NTC4cFddKey);

            // Registering the list makes the six keys one one-of-N group. The Add calls below fix
            // the on-screen order, ten slots in all: Custom_Uplink, blank, NTC2, blank, NTC3a,
            // blank, NTC4a, NTC4b, NTC4c, blank.
            OneOfNInfoListCollection.Add(oneOfNList);

            // Custom Uplink
            Add(_NTC1aFddKey);

            // Blank Key
            AddBlankKey();

            // NTC2
            Add(_NTC2FddKey);

            // Blank Key
            AddBlankKey();

            // NTC3a
            Add(_NTC3aFddKey);

            // Blank Key
            AddBlankKey();

            // NTC4a
            Add(_NTC4aFddKey);

            // NTC4b
            Add(_NTC4bFddKey);

            // NTC4c
            Add(_NTC4cFddKey);

            // Blank Key
            AddBlankKey();
        }

        /// <summary>
        /// Initializes ISoftKeyInfo objects
        /// </summary>
        private static void InitKey(ISoftKeyInfo key, int helpId)
        {
            // Resets the key to inactive, enabled, visible and unselected with the given help id;
            // the constructor runs this first and then overrides Visible per license.
            key.KeyState = SoftKeyStates.EmInactive;
            key.HelpContext = helpId;
            key.Enabled = true;
            key.Visible = true;
            key.SelectedKeyState = false;
        }

        #endregion
    }

}
