/*
 * Builds a decode-type panel with six one-of-N menu keys, one per channel: PBCH, PCFICH, PDCCH,
 * PDSCH, PUSCH and PUCCH. Each key selects a value of that channel's BitVectorSelect enum
 * parameter in the selected component carrier's dictionary. The top-level DemodLTELinkType
 * parameter decides enablement: the four downlink channel keys for Downlink, and the two uplink
 * keys otherwise. ConnectEvents watches both the direction and the carrier selection, and a
 * carrier change rebinds all six keys to the new carrier's dictionary and re-applies enablement.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.LteAdvEvm
{
    class DecodeTypePanel : SoftPanelInfo
    {
        private IOneOfNMenuSoftKeyInfo _pbch;
        private IOneOfNMenuSoftKeyInfo _pcfich;
        private IOneOfNMenuSoftKeyInfo _pdcch;
        private IOneOfNMenuSoftKeyInfo _pdsch;
        private IOneOfNMenuSoftKeyInfo _pusch;
        private IOneOfNMenuSoftKeyInfo _pucch;
        /// <summary>
        /// The direction is read from the top-level dictionary, not the per-carrier one, so it is
        /// never rebound on a carrier change.
        /// </summary>
        IEnumParameter _direction;
        IEnumParameter _SelectedCC;
        IDataDictionary _dataDictionaryCC;

        public DecodeTypePanel(IDataDictionary data) : base(data)
        {
            _direction = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The selection value, cast to int, indexes LteAdvParamSet to find the key of the
            // current carrier's dictionary.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            _pbch = SoftKeyInfoFactory.CreateInstance(_pbch);
            _pbch.ButtonStyle = OneOfNBranchStyle.Normal;
            _pbch.LabelText1 = LteResources.Pbch;
            _pbch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPBCHBitVectorSelect");
            _pbch.MenuTitle = LteResources.Pbch;
            // The menu choices are the enum values added here. PBCH has four, and Mib appears only
            // in its list.
            _pbch.Add(LtePBCHDecodeType.BitVector);
            _pbch.Add(LtePBCHDecodeType.SymbolSource);
            _pbch.Add(LtePBCHDecodeType.SymbolDecode);
            _pbch.Add(LtePBCHDecodeType.Mib);
            _pbch.HelpContext = 929307;
            Add(_pbch);

            _pcfich = SoftKeyInfoFactory.CreateInstance(_pcfich);
            _pcfich.ButtonStyle = OneOfNBranchStyle.Normal;
            _pcfich.LabelText1 = LteResources.Pcfich;
            _pcfich.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPCFICHBitVectorSelect");
            _pcfich.MenuTitle = LteResources.Pcfich;
            // PCFICH offers only the three choices that every channel key shares: BitVector,
            // SymbolSource and SymbolDecode.
            _pcfich.Add(LtePCFICHDecodeType.BitVector);
            _pcfich.Add(LtePCFICHDecodeType.SymbolSource);
            _pcfich.Add(LtePCFICHDecodeType.SymbolDecode);
            _pcfich.HelpContext = 929308;
            Add(_pcfich);

            _pdcch = SoftKeyInfoFactory.CreateInstance(_pdcch);
            _pdcch.ButtonStyle = OneOfNBranchStyle.Normal;
            _pdcch.LabelText1 = LteResources.Pdcch;
            _pdcch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPDCCHBitVectorSelect");
            _pdcch.MenuTitle = LteResources.Pdcch;
            _pdcch.Add(LtePDCCHDecodeType.BitVector);
            _pdcch.Add(LtePDCCHDecodeType.SymbolSource);
            _pdcch.Add(LtePDCCHDecodeType.SymbolDecode);
            // PDCCH has the longest list, six entries, adding CandidateSource, CandidateDecode and
            // DciMessage to the three shared choices.
            _pdcch.Add(LtePDCCHDecodeType.CandidateSource);
            _pdcch.Add(LtePDCCHDecodeType.CandidateDecode);
            _pdcch.Add(LtePDCCHDecodeType.DciMessage);
            _pdcch.HelpContext = 929309;
            Add(_pdcch);

            _pdsch = SoftKeyInfoFactory.CreateInstance(_pdsch);
            _pdsch.ButtonStyle = OneOfNBranchStyle.Normal;
            _pdsch.LabelText1 = LteResources.Pdsch;
            _pdsch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPDSCHBitVectorSelect");
            _pdsch.MenuTitle = LteResources.Pdsch;
            _pdsch.Add(LtePDSCHDecodeType.BitVector);
            // PDSCH, and likewise PUSCH below, adds BitVectorHarq and a channel-specific message
            // choice for five entries in total.
            _pdsch.Add(LtePDSCHDecodeType.BitVectorHarq);
            _pdsch.Add(LtePDSCHDecodeType.SymbolSource);
            _pdsch.Add(LtePDSCHDecodeType.SymbolDecode);
            _pdsch.Add(LtePDSCHDecodeType.PdschMessage);
            _pdsch.HelpContext = 929310;
            Add(_pdsch);

            _pusch = SoftKeyInfoFactory.CreateInstance(_pusch);
            _pusch.ButtonStyle = OneOfNBranchStyle.Normal;
            _pusch.LabelText1 = LteResources.Pusch;
            _pusch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPUSCHBitVectorSelect");
            _pusch.MenuTitle = LteResources.Pusch;
            _pusch.Add(LtePUSCHDecodeType.BitVector);
            _pusch.Add(LtePUSCHDecodeType.BitVectorHarq);
            _pusch.Add(LtePUSCHDecodeType.SymbolSource);
            _pusch.Add(LtePUSCHDecodeType.SymbolDecode);
            _pusch.Add(LtePUSCHDecodeType.PuschMessage);
            _pusch.HelpContext = 929311;
            Add(_pusch);

            _pucch = SoftKeyInfoFactory.CreateInstance(_pucch);
            _pucch.ButtonStyle = OneOfNBranchStyle.Normal;
            _pucch.LabelText1 = LteResources.Pucch;
            _pucch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPUCCHBitVectorSelect");
            _pucch.MenuTitle = LteResources.Pucch;
            // PUCCH has only the three shared choices.
            _pucch.Add(LtePUCCHDecodeType.BitVector);
            _pucch.Add(LtePUCCHDecodeType.SymbolSource);
            _pucch.Add(LtePUCCHDecodeType.SymbolDecode);
            _pucch.HelpContext = 940772;
            Add(_pucch);

            HelpContext = 929293;
            Title = LteResources.DecodeType;

            // Direction-based enablement is applied once at construction, before any event handler
            // is connected.
            UpdatePanel();
        }
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The direction is null-checked on subscribe and unsubscribe, so a missing
            // DemodLTELinkType parameter only skips its wiring here.
            if (_direction != null)
            {
                _direction.AfterValueChanged += OnDirection_ValueChanged;
            }
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_direction != null)
            {
                _direction.AfterValueChanged -= OnDirection_ValueChanged;
            }
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        void OnDirection_ValueChanged(object sender, System.EventArgs e)
        {
            // UpdatePanel is queued through ControlsHelper.SafeBeginInvoke on SoftPanel instead of
            // running inside the handler, whereas the carrier handler below calls its update
            // directly.
            ControlsHelper.SafeBeginInvoke(SoftPanel, UpdatePanel);
        }

        private void UpdatePanel()
        {
            // Downlink enables PBCH, PCFICH, PDCCH and PDSCH and disables PUSCH and PUCCH. Any
            // other link type does the reverse, so the two groups are never enabled together.
            var dl = LteLinkType.Downlink == (LteLinkType)_direction.Value;
            _pbch.Enabled = dl;
            _pcfich.Enabled = dl;
            _pdcch.Enabled = dl;
            _pdsch.Enabled = dl;
            _pusch.Enabled = !dl;
            _pucch.Enabled = !dl;
        }

        void SelectedCC_ValueChanged(object sender, System.EventArgs e)
        {
            int selectedCC = (int)_SelectedCC.Value;
            // Only the dictionary reference changes here; the keys are rebound in
            // UpdatePanelContextParams.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[selectedCC]);
            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            // Each key's Param is swapped to the same-named parameter of the new carrier, so
            // selections apply to that carrier.
            _pbch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPBCHBitVectorSelect");
            _pcfich.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPCFICHBitVectorSelect");
            _pdcch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPDCCHBitVectorSelect");
            _pdsch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPDSCHBitVectorSelect");
            _pusch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPUSCHBitVectorSelect");
            _pucch.Param = _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPUCCHBitVectorSelect");
            // Because the direction is not per-carrier, this re-applies the same enablement to the
            // freshly bound keys.
            UpdatePanel();
        }
    }
}
