/*
 * Builds the radio-format chooser for the Parameter Set branch. It has one fan-out key for each of
 * seven radio formats, and each key holds that format's three format/parameter-set values.
 * Pressing a key opens the parameter-set panel with those values. All keys are bound to the shared
 * selection parameter. On each activation, the key for the currently selected format shows the
 * chosen parameter set as its readback.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using System;
using Keysight.SA.Data;
using Agilent.SA.Msr;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    internal class MsrImportExportDataRadioFormatPanelInfo : SoftPanelInfo
    {
        private IOneOfNFanoutSoftKeyInfo _lteFddKey;
        private IOneOfNFanoutSoftKeyInfo _wcdmaKey;
        private IOneOfNFanoutSoftKeyInfo _gsmKey;
        private IOneOfNFanoutSoftKeyInfo _cdma2kKey;
        private IOneOfNFanoutSoftKeyInfo _evdoKey;
        private IOneOfNFanoutSoftKeyInfo _lteTddKey;
        private IOneOfNFanoutSoftKeyInfo _tdscdmaKey;

        public MsrImportExportDataRadioFormatPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        public MsrImportExportDataRadioFormatPanelInfo(IDataDictionary dic, object[] args) : base (dic, args)
        {
            // This defaults to -1 when no int is passed as the first argument.
            int helpContext = -1;
            if (args != null && args.Length > 0 && args[0] is int)
            {
                helpContext = (int)args[0];
            }

            //LTE FDD panel
            _lteFddKey = CreateOneOfNFanoutKeyInfo(helpContext, MsrRadioFormatAndPSet.LteFdd_ParamSet1, MsrRadioFormatAndPSet.LteFdd_ParamSet2_paired, MsrRadioFormatAndPSet.LteFdd_ParamSet3);
            _lteFddKey.HelpContext = helpContext;
            Add(_lteFddKey);
            // An unlicensed format's key is hidden but still added and kept in the one-of-N list
            // below.
            if (MsrLicenseUtil.IsLteFddLicensed == false)
            {
                _lteFddKey.Visible = false;
            }

            //WCDMA panel
            _wcdmaKey = CreateOneOfNFanoutKeyInfo(helpContext, MsrRadioFormatAndPSet.Wcdma_ParamSet1, MsrRadioFormatAndPSet.Wcdma_ParamSet2, MsrRadioFormatAndPSet.Wcdma_ParamSet3);
            _wcdmaKey.HelpContext = helpContext;
            Add(_wcdmaKey);
            if (MsrLicenseUtil.IsWcdmaLicensed == false)
            {
                _wcdmaKey.Visible = false;
            }
            
            //GSM panel
            _gsmKey = CreateOneOfNFanoutKeyInfo(helpContext, MsrRadioFormatAndPSet.Gsm_ParamSet1, MsrRadioFormatAndPSet.Gsm_ParamSet2, MsrRadioFormatAndPSet.Gsm_ParamSet3);
            _gsmKey.HelpContext = helpContext;
            Add(_gsmKey);
            if (MsrLicenseUtil.IsGsmLicensed == false)
            {
                _gsmKey.Visible = false;
            }

            //cdma2000 panel
            _cdma2kKey = CreateOneOfNFanoutKeyInfo(helpContext, MsrRadioFormatAndPSet.Cdma2k_Paramset1, MsrRadioFormatAndPSet.Cdma2k_Paramset2, MsrRadioFormatAndPSet.Cdma2k_Paramset3);
            _cdma2kKey.HelpContext = helpContext;
            Add(_cdma2kKey);
            if (MsrLicenseUtil.IsCdma2kLicensed == false)
            {
                _cdma2kKey.Visible = false;
            }

            //NxEVDO panel
            _evdoKey = CreateOneOfNFanoutKeyInfo(helpContext, MsrRadioFormatAndPSet.Evdo_Paramset1, MsrRadioFormatAndPSet.Evdo_Paramset2, MsrRadioFormatAndPSet.Evdo_Paramset3);
            _evdoKey.HelpContext = helpContext;
            Add(_evdoKey);
            if (MsrLicenseUtil.IsEvdoLicensed == false)
            {
                _evdoKey.Visible = false;
            }

            //LTE TDD panel
            _lteTddKey = CreateOneOfNFanoutKeyInfo(helpContext, MsrRadioFormatAndPSet.LteTdd_ParamSet1, MsrRadioFormatAndPSet.LteTdd_ParamSet2, MsrRadioFormatAndPSet.LteTdd_ParamSet3);
            _lteTddKey.HelpContext = helpContext;
            Add(_lteTddKey);
            if (MsrLicenseUtil.IsLteTddLicensed == false)
            {
                _lteTddKey.Visible = false;
            }

            //TD-SCDMA panel
            _tdscdmaKey = CreateOneOfNFanoutKeyInfo(helpContext, MsrRadioFormatAndPSet.Tdscdma_Paramset1, MsrRadioFormatAndPSet.Tdscdma_Paramset2, MsrRadioFormatAndPSet.Tdscdma_Paramset3);
            _tdscdmaKey.HelpContext = helpContext;
            Add(_tdscdmaKey);
            if (MsrLicenseUtil.IsTdscdmaLicensed == false)
            {
                _tdscdmaKey.Visible = false;
            }

            // All seven keys go into one list regardless of license state.
            OneOfNInfoList oneOfNInfo = new OneOfNInfoList();
            oneOfNInfo.Add(_lteFddKey);
            oneOfNInfo.Add(_wcdmaKey);
            oneOfNInfo.Add(_gsmKey);
            oneOfNInfo.Add(_cdma2kKey);
            oneOfNInfo.Add(_evdoKey);
            oneOfNInfo.Add(_lteTddKey);
            oneOfNInfo.Add(_tdscdmaKey);
            // Binding to the shared parameter lets the list reflect the stored
            // format/parameter-set choice.
            oneOfNInfo.BindParameter = MsrImportExportDataPanelInfoBase.GetParameterSetSelectionParameter(dic);

            OneOfNInfoListCollection.Add(oneOfNInfo);

            // The readback is refreshed each time the panel is shown, after a parameter-set choice
            // may have changed.
            ActiveContext = OnActiveContext;
            SkipLogging = true;

            Title = "Parameter Set";
            HelpContext = helpContext;
        }

        /// <summary>
        /// The key label and the parameter-set panel title both come from the radio format of the
        /// first entry. The same array is stored as ButtonData and passed on to the parameter-set
        /// panel.
        /// </summary>
        private static IOneOfNFanoutSoftKeyInfo CreateOneOfNFanoutKeyInfo(int helpContext, params MsrRadioFormatAndPSet[] buttonData)
        {
            if (buttonData == null || buttonData.Length < 1)
            {
                // A null or empty array throws. Every call here passes three entries, which is
                // what the parameter-set panel indexes.
                throw new ArgumentException();
            }

            string guiName = buttonData[0].GetRadioFormat().GetGuiName();

            IOneOfNFanoutSoftKeyInfo keyInfo = null;

            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            // The arguments go in the order the parameter-set panel reads them: title, values,
            // help context.
            keyInfo.BranchContext = new SoftPanelActivationInfo(typeof (MsrImportExportDataParameterSetPanelInfo), new object[] {guiName, buttonData, helpContext});
            keyInfo.ButtonData = buttonData;
            keyInfo.ButtonStyle = OneOfNBranchStyle.Normal;
            keyInfo.LabelText1 = guiName;
            keyInfo.HelpContext = helpContext;

            return keyInfo;
        }

        /// <summary>
        /// Puts the chosen parameter set's name on the key of the selected format. Other keys keep
        /// any readback text set earlier; it is not cleared.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            var selection = MsrImportExportDataPanelInfoBase.GetParameterSetSelection(_dataDictionary);


            IOneOfNFanoutSoftKeyInfo keyInfo = null;

            // A format that matches none of these seven cases leaves keyInfo null, so no readback
            // is written.
            switch( selection.GetRadioFormat())
            {
                case MsrRadioFormat.LteFdd:
                    keyInfo = _lteFddKey;
                    break;
                case MsrRadioFormat.Wcdma:
                    keyInfo = _wcdmaKey;
                    break;
                case MsrRadioFormat.Gsm:
                    keyInfo = _gsmKey;
                    break;
                case MsrRadioFormat.Cdma2k:
                    keyInfo = _cdma2kKey;
                    break;
                case MsrRadioFormat.NxEvdo:
                    keyInfo = _evdoKey;
                    break;
                case MsrRadioFormat.LteTdd:
                    keyInfo = _lteTddKey;
                    break;
                case MsrRadioFormat.Tdscdma:
                    keyInfo = _tdscdmaKey;
                    break;
            }

            if( keyInfo != null)
            {
                keyInfo.Readback1 = selection.GetParamSet().GetGuiName();
            }
        }
    }
}
