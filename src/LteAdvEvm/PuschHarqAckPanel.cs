/*
 * Builds the soft-key panel for the PUSCH HARQ-ACK settings of the selected component carrier. It
 * has an auto-detect/manual info-size key and an offset-index key, both bound to parameters in the
 * carrier dictionary that the selector's value picks out of LteAdvParamSet. While events are
 * connected, a selector change swaps that dictionary and rebinds both key objects, which keep
 * their labels and help contexts.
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
	class PuschHarqAckPanel: UlDecodePatametersPanel
    {
        private IEnumParameter _SelectedCC;
        private IDataDictionary _dataDictionaryCC;
        private IActiveFunctionSoftKeyInfo _infoSize;
        /// <summary>
        /// Offset-index key. It is kept in a field so it can be rebound later, unlike the return
        /// values the base helper gives back.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _offsetIndex;

        public PuschHarqAckPanel(IDataDictionary data)
            : base(data)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The selector's value is used as an array index, so it has to lie within
            // LteAdvParamSet's range.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            _infoSize = AddInfoSizeAutoDetManSoftKey(
                            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschHarqAckInfoSize"),
                            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPuschHarqAckInfoSizeAuto"),
                            940790);
            // Bound to a single integer parameter, with no auto/manual flag.
            _offsetIndex = AddOffsetIndexSoftKey(
                            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschHarqAckOffsetIndex"),
                            940792);

            HelpContext = 940782;
            Title = LteResources.HarqAck;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Pairs with the removal in DisconnectEvents. Adding the handler again without
            // removing it would make each selection change run it twice.
            _SelectedCC.AfterValueChanged += SelectedCC_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _SelectedCC.AfterValueChanged -= SelectedCC_ValueChanged;
        }

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            // The index is taken from the sender, which is _SelectedCC because that is the only
            // object this handler is attached to.
            int idx = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[idx]);
            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            _infoSize.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschHarqAckInfoSize");
            _infoSize.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPuschHarqAckInfoSizeAuto");
            // Rebinds all three parameters from the new dictionary; each name here must match the
            // one used in the constructor.
            _offsetIndex.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschHarqAckOffsetIndex");
        }
    }
}
