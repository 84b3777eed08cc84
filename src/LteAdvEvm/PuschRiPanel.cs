/*
 * Builds the soft-key panel for the PUSCH RI settings of the selected component carrier. An
 * auto-detect/manual info-size key and an offset-index key are created through the base helpers
 * and bound to the carrier dictionary chosen by the selector. While events are connected, changing
 * the selector loads that carrier's dictionary and points both existing keys at its RI parameters.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Measurements.LteAdvEvm;
using Keysight.SA.Data;
using Agilent.SA.Vsa;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	class PuschRiPanel: UlDecodePatametersPanel
    {
        private IEnumParameter _SelectedCC;
        private IDataDictionary _dataDictionaryCC;
        private IActiveFunctionSoftKeyInfo _infoSize;
        /// <summary>
        /// Offset-index key. It has no boolean partner, so it only ever has its data parameter
        /// rebound.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _offsetIndex;

        public PuschRiPanel(IDataDictionary data)
            : base(data)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The cast enum value indexes LteAdvParamSet, so it must be within the array's bounds.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            _infoSize = AddInfoSizeAutoDetManSoftKey(
                            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschRiInfoSize"),
                            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPuschRiInfoSizeAuto"),
                            940796);
            // Added after the info-size key, which fixes the order of the two keys on the panel.
            _offsetIndex = AddOffsetIndexSoftKey(
                            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschRiOffsetIndex"),
                            940798);

            HelpContext = 940794;
            Title = LteResources.Ri;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The base events are connected first. This handler is then attached, and it is
            // removed again in DisconnectEvents.
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            int idx = (int)((IEnumParameter)sender).Value;
            // The dictionary must be replaced before UpdatePanelContextParams runs, because that
            // method reads from it.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[idx]);
            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            _infoSize.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschRiInfoSize");
            _infoSize.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPuschRiInfoSizeAuto");
            // Every key created in the constructor is rebound here; leaving one out would leave it
            // editing the previous carrier's parameter.
            _offsetIndex.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschRiOffsetIndex");
        }
    }
}
