/*
 * Builds the MSR test configuration soft panel for eleven carrier presets: TC1a, TC2, TC3a, TC4a
 * through TC4e, and the FDD "Two Carriers" presets for TC4a, TC4b and TC4c. The constructor
 * creates each key through SoftKeyInfoFactory and resets it with InitKey. It then sets the key's
 * CarrierConfigPreset value and label, and hides it unless every license it needs is present. All
 * eleven keys join one OneOfNInfoList bound to the CarrierConfigPreset parameter, making them a
 * single one-of-N group. Nine keys are branch keys with a BranchContext naming a setup panel; TC4d
 * and the TC4a two-carrier key are immediate-action keys with no branch.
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
    /// SoftPanelInfo implementation for test configuration panel.
    /// </summary>
    internal class MsrTestConfSelectionPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Fetched from the data dictionary under "CarrierConfigPreset" and used as the bound
        /// parameter of the one-of-N list, which ties the keys' ButtonData values to it.
        /// </summary>
        private IEnumParameter _carrierConfigPreset;

        /// <summary>
        /// TC1a
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _TC1aFddKey;

        /// <summary>
        /// TC2
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _TC2FddKey;

        /// <summary>
        /// TC3a
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _TC3aFddKey;

        /// <summary>
        /// TC4a
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _TC4aFddKey;

        /// <summary>
        /// TC4b
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _TC4bFddKey;

        /// <summary>
        /// TC4c
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _TC4cFddKey;

        /// <summary>
        /// TC4d
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _TC4dFddKey;

        /// <summary>
        /// TC4e
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _TC4eFddKey;

        /// <summary>
        /// TC4aTwoCarriers
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _TC4aFddTwoCarriersKey;

        /// <summary>
        /// TC4bTwoCarriers
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _TC4bFddTwoCarriersKey;

        /// <summary>
        /// TC4cTwoCarriers
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo _TC4cFddTwoCarriersKey;
        #endregion

        #region Constructors

        public MsrTestConfSelectionPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public MsrTestConfSelectionPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "MSR Test Conf";
            // Assigned before InitKey runs, so the TC4b and TC4c two-carrier keys, which pass
            // HelpContext, get 45021; the other nine keys get the fixed id 45020.
            HelpContext = 45021;

            _morePageAuto = true;

            _carrierConfigPreset = dic.SafeGet<IEnumParameter>("CarrierConfigPreset");

            // Each field is still null here, and the factory's return value is what the field
            // holds afterwards, so these calls must precede InitKey and every property set below.
            _TC1aFddKey = SoftKeyInfoFactory.CreateInstance(_TC1aFddKey);
            _TC2FddKey = SoftKeyInfoFactory.CreateInstance(_TC2FddKey);
            _TC3aFddKey = SoftKeyInfoFactory.CreateInstance(_TC3aFddKey);
            _TC4aFddKey = SoftKeyInfoFactory.CreateInstance(_TC4aFddKey);
            _TC4bFddKey = SoftKeyInfoFactory.CreateInstance(_TC4bFddKey);
            _TC4cFddKey = SoftKeyInfoFactory.CreateInstance(_TC4cFddKey);
            _TC4dFddKey = SoftKeyInfoFactory.CreateInstance(_TC4dFddKey);
            _TC4eFddKey = SoftKeyInfoFactory.CreateInstance(_TC4eFddKey);

            // TC4a's two-carrier key is a plain selection key, while the TC4b and TC4c ones are
            // branch keys, matching their field types.
            _TC4aFddTwoCarriersKey = SoftKeyInfoFactory.CreateInstance(_TC4aFddTwoCarriersKey);
            _TC4bFddTwoCarriersKey = SoftKeyInfoFactory.CreateInstance(_TC4bFddTwoCarriersKey);
            _TC4cFddTwoCarriersKey = SoftKeyInfoFactory.CreateInstance(_TC4cFddTwoCarriersKey);

            // init keys
            InitKey(_TC1aFddKey, 45020);
            // InitKey makes every key visible, so these calls must come before the license checks;
            // moved after them, they would undo the hiding.
            InitKey(_TC2FddKey, 45020);
            InitKey(_TC3aFddKey, 45020);
            InitKey(_TC4aFddKey, 45020);
            InitKey(_TC4bFddKey, 45020);
            InitKey(_TC4cFddKey, 45020);
            InitKey(_TC4dFddKey, 45020);
            InitKey(_TC4eFddKey, 45020);
            InitKey(_TC4aFddTwoCarriersKey, 45020);
            InitKey(_TC4bFddTwoCarriersKey, HelpContext);
            InitKey(_TC4cFddTwoCarriersKey, HelpContext);

            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            oneOfNList.BindParameter = _carrierConfigPreset;

            // TC1a

            _TC1aFddKey.ButtonStyle = BranchStyle.Normal;
            _TC1aFddKey.ButtonData = CarrierConfigPreset.TC1a;
            _TC1aFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.TC1a);
            _TC1aFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupTC1aPanelInfo));
            // Hiding depends only on licenses; a hidden key still stays in the one-of-N list and
            // in the panel layout.
            if (!MsrLicenseUtil.IsWcdmaLicensed)
            {
                _TC1aFddKey.Visible = false;
            }
            oneOfNList.Add(_TC1aFddKey);

            // TC2

            _TC2FddKey.ButtonStyle = BranchStyle.Normal;
            _TC2FddKey.ButtonData = CarrierConfigPreset.TC2;
            _TC2FddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.TC2);
            _TC2FddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupTC2PanelInfo));
            if (!MsrLicenseUtil.IsLteFddLicensed)
            {
                _TC2FddKey.Visible = false;
            }
            oneOfNList.Add(_TC2FddKey);

            // TC3a

            _TC3aFddKey.ButtonStyle = BranchStyle.Normal;
            _TC3aFddKey.ButtonData = CarrierConfigPreset.TC3a;
            _TC3aFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.TC3a);
            _TC3aFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupTC3aPanelInfo));
            // Hidden unless both WCDMA and LTE FDD are licensed; missing either one hides the key.
            if (!(MsrLicenseUtil.IsWcdmaLicensed && MsrLicenseUtil.IsLteFddLicensed))
            {
                _TC3aFddKey.Visible = false;
            }
            oneOfNList.Add(_TC3aFddKey);

            // TC4a

            _TC4aFddKey.ButtonStyle = BranchStyle.Normal;
            _TC4aFddKey.ButtonData = CarrierConfigPreset.TC4a;
            _TC4aFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.TC4a);
            _TC4aFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupTC4aPanelInfo));
            if (!(MsrLicenseUtil.IsWcdmaLicensed && MsrLicenseUtil.IsGsmLicensed))
            {
                _TC4aFddKey.Visible = false;
            }
            oneOfNList.Add(_TC4aFddKey);

            // TC4b

            _TC4bFddKey.ButtonStyle = BranchStyle.Normal;
            _TC4bFddKey.ButtonData = CarrierConfigPreset.TC4b;
            _TC4bFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.TC4b);
            _TC4bFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupTC4bPanelInfo));
            if (!(MsrLicenseUtil.IsLteFddLicensed && MsrLicenseUtil.IsGsmLicensed))
            {
                _TC4bFddKey.Visible = false;
            }
            oneOfNList.Add(_TC4bFddKey);

            // TC4c

            _TC4cFddKey.ButtonStyle = BranchStyle.Normal;
            _TC4cFddKey.ButtonData = CarrierConfigPreset.TC4c;
            _TC4cFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.TC4c);
            _TC4cFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupTC4cPanelInfo));
            // Requires all three licenses, LTE FDD, WCDMA and GSM; the TC4c two-carrier key uses
            // the same three-way test.
            if (!(MsrLicenseUtil.IsLteFddLicensed &&
                    MsrLicenseUtil.IsWcdmaLicensed && MsrLicenseUtil.IsGsmLicensed))
            {
                _TC4cFddKey.Visible = false;
            }
            oneOfNList.Add(_TC4cFddKey);

            // TC4d

            _TC4dFddKey.ButtonStyle = ImmediateActionStyle.OneLine;
            // TC4d is an immediate-action key with no BranchContext, and its field has the plain
            // selection key type, so no setup panel is tied to it.
            _TC4dFddKey.ButtonData = CarrierConfigPreset.TC4d;
            _TC4dFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.TC4d);
            if (!(MsrLicenseUtil.IsWcdmaLicensed && MsrLicenseUtil.IsGsmLicensed))
            {
                _TC4dFddKey.Visible = false;
            }
            oneOfNList.Add(_TC4dFddKey);

            // TC4e

            _TC4eFddKey.ButtonStyle = BranchStyle.Normal;
            _TC4eFddKey.ButtonData = CarrierConfigPreset.TC4e;
            _TC4eFddKey.LabelText1 = EnumUtils.GetGuiName(CarrierConfigPreset.TC4e);
            _TC4eFddKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupTC4ePanelInfo));
            // Same license pair as TC4b: LTE FDD and GSM.
            if (!(MsrLicenseUtil.IsLteFddLicensed && MsrLicenseUtil.IsGsmLicensed))
            {
                _TC4eFddKey.Visible = false;
            }
            oneOfNList.Add(_TC4eFddKey);

            // TC4a-FddTwoCarriers

            _TC4aFddTwoCarriersKey.ButtonStyle = ImmediateActionStyle.TwoLines;
            // Unlike the single presets, this key takes fixed two-line labels instead of a name
            // from EnumUtils.GetGuiName, and its value is the combined TC4aLte_TC4aWcdma_TC4aEdge
            // preset.
            _TC4aFddTwoCarriersKey.ButtonData = CarrierConfigPreset.TC4aLte_TC4aWcdma_TC4aEdge;
            _TC4aFddTwoCarriersKey.LabelText1 = "TC4a (FDD)";
            _TC4aFddTwoCarriersKey.LabelText2 = "Two Carriers";
            // Needs GSM and WCDMA, the same pair as TC4a and TC4d.
            if (!(MsrLicenseUtil.IsGsmLicensed && MsrLicenseUtil.IsWcdmaLicensed))
            {
                _TC4aFddTwoCarriersKey.Visible = false;
            }
            oneOfNList.Add(_TC4aFddTwoCarriersKey);

            // TC4b-FddTwoCarriers

            _TC4bFddTwoCarriersKey.ButtonStyle = BranchStyle.TwoLines;
            _TC4bFddTwoCarriersKey.ButtonData = CarrierConfigPreset.TC4bLte_TC4bWcdma_TC4bEdge;
            _TC4bFddTwoCarriersKey.LabelText1 = "TC4b (FDD)";
            _TC4bFddTwoCarriersKey.LabelText2 = "Two Carriers";
            // Names CarrierPresetSetupTC4bTwoCarriersPanelInfo as its setup panel; the key is
            // shown only when GSM and LTE FDD are both licensed.
            _TC4bFddTwoCarriersKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupTC4bTwoCarriersPanelInfo));
            if (!(MsrLicenseUtil.IsGsmLicensed && MsrLicenseUtil.IsLteFddLicensed))
            {
                _TC4bFddTwoCarriersKey.Visible = false;
            }
            oneOfNList.Add(_TC4bFddTwoCarriersKey);

            // TC4c-FddTwoCarriers

            _TC4cFddTwoCarriersKey.ButtonStyle = BranchStyle.TwoLines;
            _TC4cFddTwoCarriersKey.ButtonData = CarrierConfigPreset.TC4cLte_TC4cWcdma_TC4cEdge;
            _TC4cFddTwoCarriersKey.LabelText1 = "TC4c (FDD)";
            _TC4cFddTwoCarriersKey.LabelText2 = "Two Carriers";
            _TC4cFddTwoCarriersKey.BranchContext = new SoftPanelActivationInfo(typeof(CarrierPresetSetupTC4cTwoCarriersPanelInfo));
            if (!(MsrLicenseUtil.IsLteFddLicensed &&
                    MsrLicenseUtil.IsWcdmaLicensed && MsrLicenseUtil.IsGsmLicensed))
            {
                _TC4cFddTwoCarriersKey.Visible = false;
            }
            oneOfNList.Add(_TC4cFddTwoCarriersKey);

            // Registering the list makes all eleven keys one one-of-N group. The Add calls below
            // fill fifteen slots: TC1a, blank, TC2, blank, TC3a, blank, TC4a through TC4e, blank,
            // then the three two-carrier keys.
            OneOfNInfoListCollection.Add(oneOfNList);

            // TC1a
            Add(_TC1aFddKey);

            // Blank Key
            AddBlankKey();

            // TC2
            Add(_TC2FddKey);

            // Blank Key
            AddBlankKey();

            // TC3a
            Add(_TC3aFddKey);

            // Blank Key
            AddBlankKey();

            // TC4a
            Add(_TC4aFddKey);

            // TC4b
            Add(_TC4bFddKey);

            // TC4c
            Add(_TC4cFddKey);

            // TC4d
            Add(_TC4dFddKey);

            // TC4e
            Add(_TC4eFddKey);

            // Blank Key
            AddBlankKey();

            // TC4aTwoCarriers
            Add(_TC4aFddTwoCarriersKey);

            // TC4bTwoCarriers
            Add(_TC4bFddTwoCarriersKey);

            // TC4cTwoCarriers
            Add(_TC4cFddTwoCarriersKey);
        }

        /// <summary>
        /// Initializes ISoftKeyInfo objects
        /// </summary>
        private static void InitKey(ISoftKeyInfo key, int helpId)
        {
            // Resets a key to inactive, enabled, visible and unselected with the given help id;
            // the license checks in the constructor later override the visibility set here.
            key.KeyState = SoftKeyStates.EmInactive;
            key.HelpContext = helpId;
            key.Enabled = true;
            key.Visible = true;
            key.SelectedKeyState = false;
        }

        #endregion
    }
}
