/*
 * Builds the soft-key panel for the PUSCH CQI/PMI settings of the selected component carrier. It
 * has two keys: an auto-detect/manual info-size key and a plain offset-index key, both created
 * through the base helpers and bound to the carrier dictionary picked by the selector. A selector
 * change while events are connected replaces that dictionary and rebinds both keys in place.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	class PuschCqiPmiPanel : UlDecodePatametersPanel
    {
        private IEnumParameter _SelectedCC;
        private IDataDictionary _dataDictionaryCC;
        private IActiveFunctionSoftKeyInfo _infoSize;
        /// <summary>
        /// Numeric key for the offset index. Unlike _infoSize, it has no auto/manual boolean.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _offsetIndex;

        public PuschCqiPmiPanel(IDataDictionary data)
            : base(data)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            _infoSize = AddInfoSizeAutoDetManSoftKey(
                            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschCqiPmiInfoSize"),
                            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPuschCqiPmiInfoSizeAuto"),
                            940802);
            // Created after the info-size key; the order of these helper calls is the order in
            // which the keys are added to the panel.
            _offsetIndex = AddOffsetIndexSoftKey(
                            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschCqiPmiOffsetIndex"),
                            940806);

            HelpContext = 940800;
            Title = LteResources.CqiPmi;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The handler is attached after the base connects its own events and is detached in
            // DisconnectEvents, so the two overrides must stay paired.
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
            // Reads the new index from the sender selector, so it must be a valid index into
            // LteAdvParamSet.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[idx]);
            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            _infoSize.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschCqiPmiInfoSize");
            _infoSize.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPuschCqiPmiInfoSizeAuto");
            // All three bindings are refreshed together so that no key keeps pointing at the
            // previous carrier. Any key added in the constructor also needs a rebinding line here.
            _offsetIndex.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPuschCqiPmiOffsetIndex");
        }
    }
}
