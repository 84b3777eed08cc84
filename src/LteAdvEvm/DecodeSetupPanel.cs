/*
 * Builds the decode-settings soft-key panel for one LTE-Advanced component carrier. The
 * constructor reads the selected-carrier enum and uses its value as an index into LteAdvParamSet
 * to find that carrier's data dictionary. Three menu keys are bound to enum parameters in that
 * dictionary; the branch keys open other panels. Changes to the link direction enable or disable
 * keys, and changes to the selected carrier rebind the keys to the new carrier's dictionary and
 * retitle the page. Both handlers are attached in ConnectEvents and removed in DisconnectEvents.
 * The Ack/Nack key is created only if the duplex mode is TDD when the panel is built.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Lte;
using Keysight.SA.Data;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Keys are added in constructor order, and a page break splits them into two pages, so page
    /// titles are kept up to date by NextPage and the carrier-change handler as well as by the
    /// Title set at construction.
    /// </summary>
    class DecodeSetupPanel : SoftPanelInfo
    {
        IBranchSoftKeyInfo _decodeType;
        //----Consolidated Decode settings soft keys
        IOneOfNMenuSoftKeyInfo _dciFormat1AInclude;                     //Include DCI Format1A.
        IBranchSoftKeyInfo _includeTransmissionModes;
        IOneOfNMenuSoftKeyInfo _uplinkBandwidthSoftkey;                 //Selected transmission bandwidth for DCI Decoding.
        IBranchSoftKeyInfo _rntiRange;                                  //RNTI Range for Periodic & Aperiodic SRS
        IBranchSoftKeyInfo _dciFmt2PmiConf;                             //Precoding Matrix Indicator Configuartion for DCI format 2/2A.
        IBranchSoftKeyInfo _puschDecodeParams;                          //PUSCH Decoder Configuration
        IBranchSoftKeyInfo _pucchDecodeParams;                          //PUCCH Decoder Configuration
        /// <summary>
        /// Stays null unless the duplex mode was TDD during construction, which is why every later
        /// use first checks it for null.
        /// </summary>
        IOneOfNMenuSoftKeyInfo _ackNackFeedBack;                        // TDD ackNack feedback
            
        IEnumParameter _direction;
        /// <summary>
        /// Read in the constructor and in UpdatePanelContextParams only; no handler is attached to
        /// it, so a later duplex change does not add or remove the Ack/Nack key.
        /// </summary>
        IEnumParameter _duplexMode;

        IEnumParameter _SelectedCC;
        /// <summary>
        /// Replaced whenever the selected carrier changes; every Param binding in this class reads
        /// from whichever dictionary is held here at that moment.
        /// </summary>
        IDataDictionary _dataDictionaryCC;
        public DecodeSetupPanel(IDataDictionary data)
            : base(data)
        {
            // Must be read first, because its numeric value picks the dictionary on the next line;
            // for example, a value of 1 selects LteAdvParamSet[1].
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // All three Param bindings below read from this per-carrier dictionary, so it has to
            // be assigned before them.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            _direction = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
            _duplexMode = _dataDictionary.SafeGet<IEnumParameter>("DemodLTEDuplexMode");


            // The field is still null at this point; the factory's return value replaces it.
            _decodeType = SoftKeyInfoFactory.CreateInstance(_decodeType);
            _decodeType.ButtonStyle = BranchStyle.SingleLabelLeftArrow;
            _decodeType.BranchContext = new SoftPanelActivationInfo(typeof(DecodeTypePanel));
            _decodeType.HelpContext = 929295;
            _decodeType.LabelText1 = LteResources.DecodeType;

            Add(_decodeType);

            _dciFormat1AInclude = SoftKeyInfoFactory.CreateInstance(_dciFormat1AInclude);
            _dciFormat1AInclude.ButtonStyle = OneOfNBranchStyle.MenuList;
            _dciFormat1AInclude.SetMultilineLabels(LteResources.DCIFormat1AInclude);
            // Bound to the parameter of the current carrier only, so a menu choice changes that
            // carrier's setting and not the other carriers' settings.
            _dciFormat1AInclude.Param = (IParameter)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEDciFormat1Format1ADetect");
            _dciFormat1AInclude.MenuTitle = LteResources.DciFormatInc;
            _dciFormat1AInclude.UserEnabled = true;
            // Each entry links an enum value to its label and readback text; the menu lists only
            // these two values.
            _dciFormat1AInclude.Add(LteDciFmt1Fmt1ADetect.Format1, LteResources.Format1, null, LteResources.Format1, -1, null);
            _dciFormat1AInclude.Add(LteDciFmt1Fmt1ADetect.Format1A, LteResources.Format1A, null, LteResources.Format1A, -1, null);
            _dciFormat1AInclude.HelpContext = 55045;
            
           

            Add(_dciFormat1AInclude);

            _includeTransmissionModes = SoftKeyInfoFactory.CreateInstance(_includeTransmissionModes);
            _includeTransmissionModes.ButtonStyle = BranchStyle.SingleLabelLeftArrow;
            _includeTransmissionModes.SetMultilineLabels(LteResources.TransmissionInclude);
            _includeTransmissionModes.BranchContext = new SoftPanelActivationInfo(typeof(TransmissionModeIncludePanel));
            _includeTransmissionModes.HelpContext = 55044;
            _includeTransmissionModes.UserEnabled = true;

            Add(_includeTransmissionModes);

            _uplinkBandwidthSoftkey = SoftKeyInfoFactory.CreateInstance(_uplinkBandwidthSoftkey);
            _uplinkBandwidthSoftkey.ButtonStyle = OneOfNBranchStyle.MenuList;
            _uplinkBandwidthSoftkey.SetMultilineLabels(LteResources.UplinkBandwidth);
            _uplinkBandwidthSoftkey.Param = (IParameter)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEULBWForDciDecoding");
            _uplinkBandwidthSoftkey.MenuTitle = LteResources.UplinkBandwidth_Title;
            _uplinkBandwidthSoftkey.UserEnabled = true;
            // This branch opens the generic one-of-N menu panel and passes this key to it, so the
            // panel shows the bandwidth entries added below.
            _uplinkBandwidthSoftkey.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), _uplinkBandwidthSoftkey);

            // Six choices from 1.4 MHz to 20 MHz. Each entry uses the same help context as the key
            // itself.
            _uplinkBandwidthSoftkey.Add(LteBWType.Width1_4MHz, LteAdvResources.B1M4
                                      , LteAdvResources.B1M4_Sup, LteAdvResources.B1M4_Readback, 55046, null);
            _uplinkBandwidthSoftkey.Add(LteBWType.Width3MHz, LteAdvResources.B3M
                                      , LteAdvResources.B3M_Sup, LteAdvResources.B3M_Readback, 55046, null);
            _uplinkBandwidthSoftkey.Add(LteBWType.Width5MHz, LteAdvResources.B5M
                                      , LteAdvResources.B5M_Sup, LteAdvResources.B5M_Readback, 55046, null);
            _uplinkBandwidthSoftkey.Add(LteBWType.Width10MHz, LteAdvResources.B10M
                                      , LteAdvResources.B10M_Sup, LteAdvResources.B10M_Readback, 55046, null);
            _uplinkBandwidthSoftkey.Add(LteBWType.Width15MHz, LteAdvResources.B15M
                                      , LteAdvResources.B15M_Sup, LteAdvResources.B15M_Readback, 55046, null);
            _uplinkBandwidthSoftkey.Add(LteBWType.Width20MHz, LteAdvResources.B20M
                                      , LteAdvResources.B20M_Sup, LteAdvResources.B20M_Readback, 55046, null);
            
            _uplinkBandwidthSoftkey.HelpContext = 55046;

            Add(_uplinkBandwidthSoftkey);

            _rntiRange = SoftKeyInfoFactory.CreateInstance(_rntiRange);
            _rntiRange.ButtonStyle = BranchStyle.SingleLabelLeftArrow;
            _rntiRange.LabelText1 = LteResources.RntiRange;
            _rntiRange.BranchContext = new SoftPanelActivationInfo(typeof(RntiRangePanel));
            _rntiRange.HelpContext = 929515;
            _rntiRange.UserEnabled = true;

            Add(_rntiRange);
            
            _dciFmt2PmiConf = SoftKeyInfoFactory.CreateInstance(_dciFmt2PmiConf);
            _dciFmt2PmiConf.ButtonStyle = BranchStyle.DoubleLabelLeftArrow;
            _dciFmt2PmiConf.LabelText1 = LteResources.DciFormat2;
            _dciFmt2PmiConf.LabelText2 = LteResources.PmiConfig;
            _dciFmt2PmiConf.BranchContext = new SoftPanelActivationInfo(typeof(DciFormat2PmiConfigPanel));
            _dciFmt2PmiConf.HelpContext = 940775;
            _dciFmt2PmiConf.UserEnabled = true;

            Add(_dciFmt2PmiConf);

            // Keys added after this line appear on the second page.
            AddPageBreak();

            _puschDecodeParams = SoftKeyInfoFactory.CreateInstance(_puschDecodeParams);
            _puschDecodeParams.ButtonStyle = BranchStyle.MultiLabelLeftArrow;
            _puschDecodeParams.BranchContext = new SoftPanelActivationInfo(typeof(PuschDecodeParametersPanel));
            _puschDecodeParams.HelpContext = 940781;
            _puschDecodeParams.LabelText1 = LteResources.Pusch;
            _puschDecodeParams.LabelText2 = LteResources.Decode;
            _puschDecodeParams.LabelText3 = LteResources.Parameters;
            _puschDecodeParams.UserEnabled = true;

            Add(_puschDecodeParams);

            _pucchDecodeParams = SoftKeyInfoFactory.CreateInstance(_pucchDecodeParams);
            _pucchDecodeParams.ButtonStyle = BranchStyle.MultiLabelLeftArrow;
            _pucchDecodeParams.BranchContext = new SoftPanelActivationInfo(typeof(PucchDecodeParametersPanel));
            _pucchDecodeParams.HelpContext = 940808;
            _pucchDecodeParams.LabelText1 = LteResources.Pucch;
            _pucchDecodeParams.LabelText2 = LteResources.Decode;
            _pucchDecodeParams.LabelText3 = LteResources.Parameters;
            _pucchDecodeParams.UserEnabled = true;

            Add(_pucchDecodeParams);

            // Checked only once, so the key exists only if the duplex mode was TDD when the panel
            // was created.
            if ((LteDuplexMode)_duplexMode.Value == LteDuplexMode.TDD)
            {
                _ackNackFeedBack = SoftKeyInfoFactory.CreateInstance(_ackNackFeedBack);
                _ackNackFeedBack.ButtonStyle = OneOfNBranchStyle.MenuList;
                _ackNackFeedBack.LabelText1 = LteResources.AckNack;
                _ackNackFeedBack.LabelText2 = LteResources.Feedback;
                _ackNackFeedBack.Param = (IParameter)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPUXCHTddAckNackFbackMode");
                _ackNackFeedBack.MenuTitle = LteResources.AckNackTitle;
                _ackNackFeedBack.UserEnabled = true;
                // Two feedback modes are offered: bundling and multiplexing.
                _ackNackFeedBack.Add(LteTddAckNackFeedbackModeType.Bundling, 40815);
                _ackNackFeedBack.Add(LteTddAckNackFeedbackModeType.Multiplexing, 40815);
                _ackNackFeedBack.HelpContext = 940815;
                _ackNackFeedBack.UserEnabled = true;
                _ackNackFeedBack.Enabled = false;
                Add(_ackNackFeedBack);
            }
            HelpContext = 929249;
            // For example, the carrier enum's name followed by a space and the Decode text.
            // UpdatePageTitle builds the same format for individual pages.
            Title = ((LteAdvEvmSelectedComponentCarrier)_SelectedCC.Value).ToString() + " " + LteResources.Decode;

            // Called directly so the enabled states match the current direction before any change
            // event fires.
            OnDirection_ValueChanged(_direction, EventArgs.Empty);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Each handler added here is removed in DisconnectEvents. Without that, the parameters
            // would keep references to this panel and call stale handlers.
            _direction.AfterValueChanged += OnDirection_ValueChanged;
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _direction.AfterValueChanged -= OnDirection_ValueChanged;
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        /// <summary>
        /// Link Type Parameter Value Change Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnDirection_ValueChanged(object sender, EventArgs e)
        {
            // For Downlink, the DCI Format 1/1A key, the RNTI range, the format 2 PMI key and the
            // uplink bandwidth key are enabled, while the PUSCH, PUCCH and Ack/Nack keys are
            // disabled. Any other link type reverses this.
            bool linkIsDownlink = ((LteLinkType)_direction.Value == LteLinkType.Downlink);

            _dciFormat1AInclude.Enabled = linkIsDownlink;
            _rntiRange.Enabled = linkIsDownlink;
            _dciFmt2PmiConf.Enabled = linkIsDownlink;
            _puschDecodeParams.Enabled = !linkIsDownlink;
            _pucchDecodeParams.Enabled = !linkIsDownlink;
            _uplinkBandwidthSoftkey.Enabled = linkIsDownlink;
            // The null check covers FDD panels, where the key was never created.
            if (_ackNackFeedBack != null)
            {
                _ackNackFeedBack.Enabled = !linkIsDownlink;
            }
        }

        void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The cast relies on the sender being the selected-carrier parameter, which is the
            // only source this handler is attached to.
            int CCSelected = (int)((IEnumParameter)sender).Value;
            // The dictionary is swapped before UpdatePanelContextParams runs, because that method
            // reads its parameters from this field.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[CCSelected]);
            UpdatePanelContextParams();
            // Retitles only the page now shown; NextPage retitles the page it moves to.
            UpdatePageTitle(CurrentPage);
        }

        /// <summary>
        /// Next Page
        /// </summary>
        public override void NextPage()
        {
            // The destination page's title is updated before the base class moves there, so it
            // shows the current carrier as soon as it appears.
            SoftPanelInfo.PageInfo _currentPageInfo = PageInfoList(CurrentPage);
            UpdatePageTitle(_currentPageInfo.NextPage);
            base.NextPage();
        }

        private void UpdatePageTitle(int pageNumber)
        {
            // Only the given page's title changes here; the panel-level Title set in the
            // constructor is left as it is.
            SoftPanelInfo.PageInfo pageInfo = PageInfoList(pageNumber);
            pageInfo.Title = ((LteAdvEvmSelectedComponentCarrier)_SelectedCC.Value).ToString() + " " + LteResources.Decode;
            ApplyProperties();
        }

        private void UpdatePanelContextParams()
        {
            // Only the menu keys carry a Param, so they are the only keys rebound; the branch keys
            // open panels that read their own settings.
            _dciFormat1AInclude.Param = (IParameter)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEDciFormat1Format1ADetect");
            _uplinkBandwidthSoftkey.Param = (IParameter)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEULBWForDciDecoding");
            // The duplex mode is checked again alongside the null check, so the key is rebound
            // only while the mode is still TDD.
            if (_ackNackFeedBack != null && (LteDuplexMode)_duplexMode.Value == LteDuplexMode.TDD)
            {
                _ackNackFeedBack.Param = (IParameter)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPUXCHTddAckNackFbackMode");
            }
        }
    }
}
