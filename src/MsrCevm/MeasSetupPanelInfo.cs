/*
 * Builds the Meas Setup soft panel. Seven branch keys, one per radio format, each open an
 * AveragePanelInfo and pass that format as the sole element of its args, so the switch there
 * selects the format's averaging parameters. Each branch key is visible only when MsrLicenseUtil
 * reports its format licensed. A two-state rotary key is bound to the "Spectrum" enum parameter,
 * and the Meas Preset key runs OnRestoreDefaultClick, which asks the state manager for a
 * measurement preset. Initialize creates every key, configures it, then adds all of them in a
 * fixed order with blank spacers.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Serialize;

namespace Agilent.SA.Measurements.MsrCevm
{
    public class MeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each branch key holds a SoftPanelActivationInfo naming AveragePanelInfo and a format.
        /// That format must have a case in AveragePanelInfo's switch, or the opened panel's key is
        /// left unbound.
        /// </summary>
        private IBranchSoftKeyInfo _lteFddBranchBtn;
        private IBranchSoftKeyInfo _wcdmaBranchBtn;
        private IBranchSoftKeyInfo _gsmBranchBtn;
        private IBranchSoftKeyInfo _c2kBranchBtn;
        private IBranchSoftKeyInfo _1xEvdoBranchBtn;
        private IBranchSoftKeyInfo _lteTddBranchBtn;
        private IBranchSoftKeyInfo _tdscdmaBranchBtn;
        private IRotarySoftKeyInfo _spectrumInvertBtn;
        private IGreenSoftKeyInfo _measDefaultsBtn;
        public MeasSetupPanelInfo(IDataDictionary data)
            : base(data)
        {
            Initialize();
        }
        /// <summary>
        /// Handler for the Meas Preset key. While AppHelpProvider.State is true it does nothing.
        /// Otherwise it fetches IStateManager from InstrumentServiceProvider, and a null result
        /// means the click is ignored. A service that does not implement ISaveRecall makes the cast
        /// throw InvalidCastException. Only the measurement preset type is requested.
        /// </summary>
        private void OnRestoreDefaultClick(Object sender, EventArgs e)
        {
            if(!AppHelpProvider.State)
            {
                IStateManager stateManager = InstrumentServiceProvider.GetService<IStateManager>();
                if (stateManager != null)
                    ((ISaveRecall)stateManager).Preset(PresetType.Measurement);
            }
        }

        private void Initialize()
        {         
            // Each field is still null when passed to CreateInstance and is replaced by the
            // returned instance, so no key property can be set before these lines.
            _lteFddBranchBtn = SoftKeyInfoFactory.CreateInstance(_lteFddBranchBtn);
            _wcdmaBranchBtn = SoftKeyInfoFactory.CreateInstance(_wcdmaBranchBtn);
            _gsmBranchBtn = SoftKeyInfoFactory.CreateInstance(_gsmBranchBtn);
            _c2kBranchBtn = SoftKeyInfoFactory.CreateInstance(_c2kBranchBtn);
            _1xEvdoBranchBtn = SoftKeyInfoFactory.CreateInstance(_1xEvdoBranchBtn);
            _lteTddBranchBtn = SoftKeyInfoFactory.CreateInstance(_lteTddBranchBtn);
            _tdscdmaBranchBtn = SoftKeyInfoFactory.CreateInstance(_tdscdmaBranchBtn);
            _spectrumInvertBtn = SoftKeyInfoFactory.CreateInstance(_spectrumInvertBtn);
            _measDefaultsBtn = SoftKeyInfoFactory.CreateInstance(_measDefaultsBtn);

            _lteFddBranchBtn.ButtonStyle = BranchStyle.Normal;
            _lteFddBranchBtn.KeyState = SoftKeyStates.Enabled;
            _lteFddBranchBtn.LabelText1 = "LTE FDD";
            _lteFddBranchBtn.SupplementalText = string.Empty;
            _lteFddBranchBtn.Name = "_lteFddBranchBtn";
            _lteFddBranchBtn.HelpContext = 45305;
            // The one-element array becomes args in AveragePanelInfo's constructor, where args[0]
            // is unboxed to MsrRadioFormat. All seven branches use HelpContext 45305, the same
            // value this panel and AveragePanelInfo use.
            _lteFddBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AveragePanelInfo), new object[] { MsrRadioFormat.EvmLteFdd });
            // The license flag is read once, here, and nothing in this class updates Visible
            // afterwards.
            _lteFddBranchBtn.Visible = MsrLicenseUtil.IsLteFddLicensed;

            _wcdmaBranchBtn.ButtonStyle = BranchStyle.Normal;
            _wcdmaBranchBtn.KeyState = SoftKeyStates.Enabled;
            _wcdmaBranchBtn.LabelText1 = "W-CDMA";
            _wcdmaBranchBtn.SupplementalText = string.Empty;
            _wcdmaBranchBtn.Name = "_wcdmaBranchBtn";
            _wcdmaBranchBtn.HelpContext = 45305;
            _wcdmaBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AveragePanelInfo), new object[] { MsrRadioFormat.EvmWcdma });
            _wcdmaBranchBtn.Visible = MsrLicenseUtil.IsWcdmaLicensed;

            _gsmBranchBtn.ButtonStyle = BranchStyle.Normal;
            _gsmBranchBtn.KeyState = SoftKeyStates.Enabled;
            _gsmBranchBtn.LabelText1 = "GSM/EDGE";
            _gsmBranchBtn.SupplementalText = string.Empty;
            _gsmBranchBtn.Name = "_gsmBranchBtn";
            _gsmBranchBtn.HelpContext = 45305;
            _gsmBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AveragePanelInfo), new object[] { MsrRadioFormat.EvmGsm });
            _gsmBranchBtn.Visible = MsrLicenseUtil.IsGsmLicensed;
            
            _c2kBranchBtn.ButtonStyle = BranchStyle.Normal;
            _c2kBranchBtn.KeyState = SoftKeyStates.Enabled;
            _c2kBranchBtn.LabelText1 = "cdma2000";
            _c2kBranchBtn.SupplementalText = string.Empty;
            _c2kBranchBtn.Name = "_c2kBranchBtn";
            _c2kBranchBtn.HelpContext = 45305;
            _c2kBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AveragePanelInfo), new object[] { MsrRadioFormat.EvmCdma });
            _c2kBranchBtn.Visible = MsrLicenseUtil.IsCdma2kLicensed;

            _1xEvdoBranchBtn.ButtonStyle = BranchStyle.Normal;
            _1xEvdoBranchBtn.KeyState = SoftKeyStates.Enabled;
            _1xEvdoBranchBtn.LabelText1 = "1xEV-DO";            
            _1xEvdoBranchBtn.SupplementalText = string.Empty;
            _1xEvdoBranchBtn.Name = "_1xEvdoBranchBtn";
            _1xEvdoBranchBtn.HelpContext = 45305;
            _1xEvdoBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AveragePanelInfo), new object[] { MsrRadioFormat.EvmEvdo });
            _1xEvdoBranchBtn.Visible = MsrLicenseUtil.IsEvdoLicensed;

            _lteTddBranchBtn.ButtonStyle = BranchStyle.Normal;
            _lteTddBranchBtn.KeyState = SoftKeyStates.Enabled;
            _lteTddBranchBtn.LabelText1 = "LTE TDD";
            _lteTddBranchBtn.SupplementalText = string.Empty;
            _lteTddBranchBtn.Name = "_lteTddBranchBtn";
            _lteTddBranchBtn.HelpContext = 45305;
            _lteTddBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AveragePanelInfo), new object[] { MsrRadioFormat.EvmLteTdd });
            _lteTddBranchBtn.Visible = MsrLicenseUtil.IsLteTddLicensed;

            _tdscdmaBranchBtn.ButtonStyle = BranchStyle.Normal;
            _tdscdmaBranchBtn.KeyState = SoftKeyStates.Enabled;
            _tdscdmaBranchBtn.LabelText1 = "TD-SCDMA";            
            _tdscdmaBranchBtn.SupplementalText = string.Empty;
            _tdscdmaBranchBtn.Name = "_tdscdmaBranchBtn";
            _tdscdmaBranchBtn.HelpContext = 45305;
            _tdscdmaBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(AveragePanelInfo), new object[] { MsrRadioFormat.EvmTdscdma });
            _tdscdmaBranchBtn.Visible = MsrLicenseUtil.IsTdscdmaLicensed;

            _spectrumInvertBtn.ButtonStyle = RotaryStyle.TwoState;
            _spectrumInvertBtn.KeyState = SoftKeyStates.Enabled;
            _spectrumInvertBtn.LabelText1 = "Spectrum";
            _spectrumInvertBtn.Name = "_spectrumInvertBtn";
            _spectrumInvertBtn.HelpContext = 45309;
            // The cast yields null if SafeGet returns null, and throws InvalidCastException if the
            // stored object is not an IEnumParameter.
            _spectrumInvertBtn.SelectedEnumParameter = (IEnumParameter)_dataDictionary.SafeGet("Spectrum");

            _measDefaultsBtn.ButtonStyle = GreenButtonStyle.Normal;
            _measDefaultsBtn.HelpContext = 9530;
            _measDefaultsBtn.KeyState = SoftKeyStates.Enabled;
            _measDefaultsBtn.LabelText1 = "Meas Preset";
            _measDefaultsBtn.Name = "_measDefaultsBtn";
            // The handler is attached once, during construction, and nothing in this class
            // detaches it.
            _measDefaultsBtn.Click += new EventHandler(OnRestoreDefaultClick);
            
            // The add order fixes key positions: seven branch keys, two blank keys, the spectrum
            // key, one blank key, then Meas Preset, for twelve slots in all. Unlicensed branch
            // keys are added too, with Visible set false.
            Add(_lteFddBranchBtn);
            Add(_wcdmaBranchBtn);
            Add(_gsmBranchBtn);
            Add(_c2kBranchBtn);
            Add(_1xEvdoBranchBtn);
            Add(_lteTddBranchBtn);
            Add(_tdscdmaBranchBtn);
            AddBlankKey();
            AddBlankKey();
            Add(_spectrumInvertBtn);
            AddBlankKey();
            Add(_measDefaultsBtn);

            Name = "MeasSetupPanelInfo";
            Title = "Meas Setup";
            HelpContext = 45305;
        }
    }
}
