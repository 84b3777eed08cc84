/*
 * Builds the soft-key panel for the PUCCH CQI/PMI information size of the component carrier chosen
 * by the LteAdvEvmSelectedComponentCarrier selector. The constructor finds that carrier's
 * parameter dictionary and adds one auto-detect/manual info-size key through the base helper.
 * While events are connected, a change of selection loads the new carrier's dictionary and rebinds
 * the same key to that carrier's parameters.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Measurements.LteAdvEvm;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	class PucchCqiPmiPanel: UlDecodePatametersPanel
    {
        private IEnumParameter _SelectedCC;
        /// <summary>
        /// Dictionary of the currently selected carrier. Every parameter lookup in this panel goes
        /// through it, so it must be replaced before any key is rebound.
        /// </summary>
        private IDataDictionary _dataDictionaryCC;
        private IActiveFunctionSoftKeyInfo _infoSize;

        public PucchCqiPmiPanel(IDataDictionary data)
            : base(data)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The selector's value is cast to int and used as an index into LteAdvParamSet, so it
            // must lie within that array's bounds.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            _infoSize = AddInfoSizeAutoDetManSoftKey(
                            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPucchCqiPmiInfoSize"),
                            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPucchCqiPmiInfoSizeAuto"),
                            940812);

            HelpContext = 940811;
            Title = LteResources.CqiPmi;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The base wiring runs first. This handler is added here and removed in
            // DisconnectEvents, so each connect needs exactly one matching disconnect, or a change
            // would run the handler twice.
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // Reads the new index from the sender; since only _SelectedCC is subscribed, this is
            // the same selector as the field.
            int idx = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[idx]);
            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            // Only the key's bound parameters change. Its label, style and help context from the
            // constructor stay as they were.
            _infoSize.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPucchCqiPmiInfoSize");
            _infoSize.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPucchCqiPmiInfoSizeAuto");
        }
    }
}
