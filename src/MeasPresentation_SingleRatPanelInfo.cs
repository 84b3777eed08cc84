/*
 * Defines two soft-key panel descriptions. The first lets the user pick a single-RAT carrier
 * configuration preset and then branch to that preset's setup panel. The second shows one editable
 * channel-spacing delta frequency per RAT. Both constructors fetch their parameters from the
 * supplied data dictionary by name, create each key through SoftKeyInfoFactory, reset it with a
 * local InitKey helper, and then configure and license-gate it before adding it to the panel in
 * display order. Order matters: InitKey marks every key visible, so the license checks that hide
 * keys must come after it.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.Measurements.Msr;

namespace Agilent.SA.Measurements
{
    #region MsrSingleRatConfSelectionPanelInfo
    /// <summary>
    /// Panel of one-of-N branch keys bound to the CarrierConfigPreset enum parameter. Pressing a
    /// key selects its preset value and opens the matching setup panel.
    /// </summary>
    class MsrSingleRatConfSelectionPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Convenience overload that passes null constructor arguments to the full constructor.
        /// </summary>
        public MsrSingleRatConfSelectionPanelInfo( IDataDictionary dic ) : this ( dic, null ) { }

        public MsrSingleRatConfSelectionPanelInfo( IDataDictionary dic, object[] constructorArgs )
            : base( dic, constructorArgs )
        {
            this.Title = "Single RAT Conf";
            this.HelpContext = 45072;
            this._morePageAuto = true;
            // Looked up by name, so the key string must match the dictionary entry. This parameter
            // receives the selected key's ButtonData.
            _carrierConfigPreset = dic.SafeGet<IEnumParameter>( "CarrierConfigPreset" );
            _lteFddKey = SoftKeyInfoFactory.CreateInstance( _lteFddKey );
            _wcdmaKey = SoftKeyInfoFactory.CreateInstance( _wcdmaKey );
            _gsmKey = SoftKeyInfoFactory.CreateInstance( _gsmKey );
            _cdma2kKey = SoftKeyInfoFactory.CreateInstance( _cdma2kKey );
            _evdoKey = SoftKeyInfoFactory.CreateInstance( _evdoKey );
            // Every preset key gets help context 0, unlike the per-key help ids on the spacing
            // panel.
            InitKey( _lteFddKey, 0 );
            InitKey( _wcdmaKey, 0 );
            InitKey( _gsmKey, 0 );
            InitKey( _cdma2kKey, 0 );
            InitKey( _evdoKey, 0 );
            // Grouping the five keys in one list bound to the preset parameter lets them act as a
            // one-of-N selection for that single enum.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
            oneOfNInfoList.BindParameter = _carrierConfigPreset;
            _lteFddKey.ButtonStyle = BranchStyle.Regular;
            // ButtonData is the enum value written to the bound parameter when this key is chosen.
            // The label comes from the same value's GUI name, so both stay consistent.
            _lteFddKey.ButtonData = CarrierConfigPreset.LteFddPreset;
            _lteFddKey.LabelText1 = EnumUtils.GetGuiName( CarrierConfigPreset.LteFddPreset );
            // The branch target is given as a panel type, one setup panel per preset.
            _lteFddKey.BranchContext = new SoftPanelActivationInfo( typeof( Measurements.CarrierPresetSetupLteFddPanelInfo ) );
            // Hiding happens after InitKey set Visible to true, so an unlicensed RAT's key is
            // hidden while the others stay visible.
            if ( !Msr.MsrLicenseUtil.IsLteFddLicensed ) _lteFddKey.Visible = false;
            oneOfNInfoList.Add( _lteFddKey );

            _wcdmaKey.ButtonStyle = BranchStyle.Regular;
            _wcdmaKey.ButtonData = CarrierConfigPreset.WcdmaPreset;
            _wcdmaKey.LabelText1 = EnumUtils.GetGuiName( CarrierConfigPreset.WcdmaPreset );
            _wcdmaKey.BranchContext = new SoftPanelActivationInfo( typeof( Measurements.CarrierPresetSetupWcdmaPanelInfo ) );
            if ( !Msr.MsrLicenseUtil.IsWcdmaLicensed ) _wcdmaKey.Visible = false;
            oneOfNInfoList.Add( _wcdmaKey );

            _gsmKey.ButtonStyle = BranchStyle.Regular;
            _gsmKey.ButtonData = CarrierConfigPreset.GsmPreset;
            _gsmKey.LabelText1 = EnumUtils.GetGuiName( CarrierConfigPreset.GsmPreset );
            _gsmKey.BranchContext = new SoftPanelActivationInfo( typeof( Measurements.CarrierPresetSetupGsmPanelInfo ) );
            if ( !Msr.MsrLicenseUtil.IsGsmLicensed ) _gsmKey.Visible = false;
            oneOfNInfoList.Add( _gsmKey );

            _cdma2kKey.ButtonStyle = BranchStyle.Regular;
            _cdma2kKey.ButtonData = CarrierConfigPreset.Cdma2kPreset;
            _cdma2kKey.LabelText1 = EnumUtils.GetGuiName( CarrierConfigPreset.Cdma2kPreset );
            _cdma2kKey.BranchContext = new SoftPanelActivationInfo( typeof( Measurements.CarrierPresetSetupCdma2kPanelInfo ) );
            if ( !Msr.MsrLicenseUtil.IsCdma2kLicensed ) _cdma2kKey.Visible = false;
            oneOfNInfoList.Add( _cdma2kKey );

            _evdoKey.ButtonStyle = BranchStyle.Regular;
            _evdoKey.ButtonData = CarrierConfigPreset.EvdoPreset;
            _evdoKey.LabelText1 = EnumUtils.GetGuiName( CarrierConfigPreset.EvdoPreset );
            _evdoKey.BranchContext = new SoftPanelActivationInfo( typeof( Measurements.CarrierPresetSetupEvdoPanelInfo ) );
            if ( !Msr.MsrLicenseUtil.IsEvdoLicensed ) _evdoKey.Visible = false;
            oneOfNInfoList.Add( _evdoKey );

            // Registers the selection group with the panel. The keys are still added to the panel
            // separately below.
            OneOfNInfoListCollection.Add( oneOfNInfoList );
            // Display order with blank keys: LTE FDD, blank, W-CDMA, blank, GSM, cdma2000,
            // 1xEV-DO. That fills seven slots.
            this.Add( _lteFddKey );
            this.AddBlankKey();
            this.Add( _wcdmaKey );
            this.AddBlankKey();
            this.Add( _gsmKey );
            this.Add( _cdma2kKey );
            this.Add( _evdoKey );
        }

        /// <summary>
        /// Returns a key to a known baseline of regular state, enabled, visible and not selected,
        /// with the given help id. Callers apply license-based hiding afterwards.
        /// </summary>
        private static void InitKey( ISoftKeyInfo key, int helpId )
        {
            key.KeyState = SoftKeyStates.Regular;
            key.HelpContext = helpId;
            key.Enabled = true;
            key.Visible = true;
            key.SelectedKeyState = false;
        }
        
        /// <summary>
        /// Bound enum parameter holding the chosen carrier configuration preset.
        /// </summary>
        private IEnumParameter _carrierConfigPreset;
        private IOneOfNSelectionBranchSoftKeyInfo _lteFddKey;
        private IOneOfNSelectionBranchSoftKeyInfo _wcdmaKey;
        private IOneOfNSelectionBranchSoftKeyInfo _gsmKey;
        private IOneOfNSelectionBranchSoftKeyInfo _cdma2kKey;
        private IOneOfNSelectionBranchSoftKeyInfo _evdoKey;
    }
    #endregion MsrSingleRatConfSelectionPanelInfo

    #region MsrChanSpacingPanelInfo
    /// <summary>
    /// Panel of active-function keys. Each key edits one RAT's channel-spacing delta, which is
    /// stored as a frequency parameter from the data dictionary.
    /// </summary>
    class MsrChanSpacingPanelInfo : SoftPanelInfo
    {
        public MsrChanSpacingPanelInfo( IDataDictionary dic ) : this( dic, null ) { }

        /// <summary>
        /// The parameters and keys are matched by RAT. LTE FDD, W-CDMA, GSM, cdma2000 and 1xEV-DO
        /// show a supplemental line naming the reference each delta is measured from. LTE TDD and
        /// TD-SCDMA show no such line.
        /// </summary>
        public MsrChanSpacingPanelInfo( IDataDictionary dic, object[] constructorArgs ) : base( dic, constructorArgs )
        {
            this.Title = "Spacing Delta";
            this.HelpContext = 45032;
            this._morePageAuto = true;
            // Each key string must match a dictionary entry. Each fetched parameter is later
            // attached to its key as SelectedDataParameter.
            _chSpacingDeltaLteFdd = dic.SafeGet<IFrequencyParameter>( "ChanSpacingDeltaLteFdd" );
            _chSpacingDeltaWcdma = dic.SafeGet<IFrequencyParameter>( "ChanSpacingDeltaWcdma" );
            _chSpacingDeltaLteTdd = dic.SafeGet<IFrequencyParameter>( "ChanSpacingDeltaLteTdd" );
            _chSpacingDeltaTdscdma = dic.SafeGet<IFrequencyParameter>( "ChanSpacingDeltaTdscdma" );
            _chSpacingDeltaGsm = dic.SafeGet<IFrequencyParameter>( "ChanSpacingDeltaGsm" );
            _chSpacingDeltaCdma2k = dic.SafeGet<IFrequencyParameter>( "ChanSpacingDeltaCdma2k" );
            _chSpacingDeltaEvdo = dic.SafeGet<IFrequencyParameter>( "ChanSpacingDeltaEvdo" );
            _lteFddKey = SoftKeyInfoFactory.CreateInstance( _lteFddKey );
            _lteTddKey = SoftKeyInfoFactory.CreateInstance( _lteTddKey );
            _wcdmaKey = SoftKeyInfoFactory.CreateInstance( _wcdmaKey );
            _tdscdmaKey = SoftKeyInfoFactory.CreateInstance( _tdscdmaKey );
            _gsmKey = SoftKeyInfoFactory.CreateInstance( _gsmKey );
            _cdma2kKey = SoftKeyInfoFactory.CreateInstance( _cdma2kKey );
            _evdoKey = SoftKeyInfoFactory.CreateInstance( _evdoKey );

            // Each key gets its own help context id, set while resetting it to the baseline state.
            InitKey( _lteFddKey, 45033 );
            InitKey( _lteTddKey, 45034 );
            InitKey( _wcdmaKey, 45035 );
            InitKey( _tdscdmaKey, 45036 );
            InitKey( _gsmKey, 45037 );
            InitKey( _cdma2kKey, 45076 );
            InitKey( _evdoKey, 45077 );

            // Keys that carry SupplementalText use ActiveFunctionStyle.Regular2. The two keys
            // without it use Regular.
            _lteFddKey.ButtonStyle = ActiveFunctionStyle.Regular2;
            _lteFddKey.LabelText1 = "LTE FDD";
            _lteFddKey.SupplementalText = "(from BW_ch edge)";
            // Selecting this key makes the LTE FDD delta the active parameter for editing.
            _lteFddKey.SelectedDataParameter = _chSpacingDeltaLteFdd;
            if ( !Msr.MsrLicenseUtil.IsLteFddLicensed ) _lteFddKey.Visible = false;

            _lteTddKey.ButtonStyle = ActiveFunctionStyle.Regular;
            _lteTddKey.LabelText1 = "LTE TDD";
            _lteTddKey.SelectedDataParameter = _chSpacingDeltaLteTdd;
            if ( !Msr.MsrLicenseUtil.IsLteTddLicensed ) _lteTddKey.Visible = false;
            // This assignment runs after the license check, so the LTE TDD key is hidden whether
            // or not it is licensed. It is still added to the panel below.
            _lteTddKey.Visible = false;

            _wcdmaKey.ButtonStyle = ActiveFunctionStyle.Regular2;
            _wcdmaKey.LabelText1 = "W-CDMA";
            // The supplemental text names the reference the W-CDMA delta is measured from, 5 MHz.
            // A delta entered here is relative to that value.
            _wcdmaKey.SupplementalText = "(from 5 MHz)";
            _wcdmaKey.SelectedDataParameter = _chSpacingDeltaWcdma;
            if ( !Msr.MsrLicenseUtil.IsWcdmaLicensed ) _wcdmaKey.Visible = false;

            _tdscdmaKey.ButtonStyle = ActiveFunctionStyle.Regular;
            _tdscdmaKey.LabelText1 = "TD-SCDMA";
            _tdscdmaKey.SelectedDataParameter = _chSpacingDeltaTdscdma;
            if ( !Msr.MsrLicenseUtil.IsTdscdmaLicensed ) _tdscdmaKey.Visible = false;
            // As with LTE TDD, this unconditional hide overrides the license result, so the
            // TD-SCDMA key is never shown.
            _tdscdmaKey.Visible = false;
            
            _gsmKey.ButtonStyle = ActiveFunctionStyle.Regular2;
            _gsmKey.LabelText1 = "GSM/EDGE";
            _gsmKey.SupplementalText = "(from 600 kHz)";
            _gsmKey.SelectedDataParameter = _chSpacingDeltaGsm;
            if ( !Msr.MsrLicenseUtil.IsGsmLicensed ) _gsmKey.Visible = false;

            _cdma2kKey.ButtonStyle = ActiveFunctionStyle.Regular2;
            _cdma2kKey.LabelText1 = "cdma2000";
            _cdma2kKey.SupplementalText = "(from 1.25 MHz)";
            _cdma2kKey.SelectedDataParameter = _chSpacingDeltaCdma2k;
            if ( !Msr.MsrLicenseUtil.IsCdma2kLicensed ) _cdma2kKey.Visible = false;

            _evdoKey.ButtonStyle = ActiveFunctionStyle.Regular2;
            _evdoKey.LabelText1 = "1xEV-DO";
            _evdoKey.SupplementalText = "(from 1.25 MHz)";
            _evdoKey.SelectedDataParameter = _chSpacingDeltaEvdo;
            if ( !Msr.MsrLicenseUtil.IsEvdoLicensed ) _evdoKey.Visible = false;

            // Keys are added in a fixed order with no blank slots. The two hidden keys still
            // occupy their positions in this list.
            this.Add( _lteFddKey );
            this.Add( _lteTddKey );
            this.Add( _wcdmaKey );
            this.Add( _tdscdmaKey );
            this.Add( _gsmKey );
            this.Add( _cdma2kKey );
            this.Add( _evdoKey );
        }

        /// <summary>
        /// Same reset as the preset panel's helper. The panel-specific help id is the only input
        /// that varies.
        /// </summary>
        private static void InitKey( ISoftKeyInfo key, int helpId )
        {
            key.KeyState = SoftKeyStates.Regular;
            key.HelpContext = helpId;
            key.Enabled = true;
            key.Visible = true;
            key.SelectedKeyState = false;
        }

        /// <summary>
        /// Frequency parameters for the per-RAT spacing deltas, each one edited through the key of
        /// the same RAT below.
        /// </summary>
        private IFrequencyParameter _chSpacingDeltaLteFdd;
        private IFrequencyParameter _chSpacingDeltaLteTdd;
        private IFrequencyParameter _chSpacingDeltaWcdma;
        private IFrequencyParameter _chSpacingDeltaTdscdma;
        private IFrequencyParameter _chSpacingDeltaGsm;
        private IFrequencyParameter _chSpacingDeltaCdma2k;
        private IFrequencyParameter _chSpacingDeltaEvdo;
        /// <summary>
        /// Active-function keys, one per RAT. Each exposes its matching delta parameter for
        /// editing.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _lteFddKey;
        private IActiveFunctionSoftKeyInfo _lteTddKey;
        private IActiveFunctionSoftKeyInfo _wcdmaKey;
        private IActiveFunctionSoftKeyInfo _tdscdmaKey;
        private IActiveFunctionSoftKeyInfo _gsmKey;
        private IActiveFunctionSoftKeyInfo _cdma2kKey;
        private IActiveFunctionSoftKeyInfo _evdoKey;
    }
    #endregion MsrChanSpacingPanelInfo
}
