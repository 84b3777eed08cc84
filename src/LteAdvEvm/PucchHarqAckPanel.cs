/*
 * Builds the soft-key panel for the PUCCH HARQ-ACK information size of the selected component
 * carrier. It resolves the carrier dictionary from the selector and binds one auto-detect/manual
 * info-size key to that carrier's HARQ-ACK parameters. When the selection changes while events are
 * connected, it looks up the new dictionary and points the existing key at it.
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
	class PucchHarqAckPanel: UlDecodePatametersPanel
    {
        /// <summary>
        /// The selector whose value chooses the carrier. It is also the event source the panel
        /// watches for changes.
        /// </summary>
        private IEnumParameter _SelectedCC;
        private IDataDictionary _dataDictionaryCC;
        private IActiveFunctionSoftKeyInfo _infoSize;

        public PucchHarqAckPanel(IDataDictionary data)
            : base(data)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The cast enum value indexes LteAdvParamSet directly, so any selector value outside
            // that array's range would fail here.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            // Both parameters come from the carrier dictionary rather than the shared one, so the
            // key edits that carrier's settings.
            _infoSize = AddInfoSizeAutoDetManSoftKey(
                            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPucchHarqAckInfoSize"),
                            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPucchHarqAckInfoSizeAuto"),
                            940810);

            HelpContext = 940809;
            Title = LteResources.HarqAck;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribed only while connected and removed in DisconnectEvents with the same
            // handler, which keeps the subscription from being added twice.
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
            // Fetch first, then rebind. UpdatePanelContextParams reads _dataDictionaryCC, so
            // swapping these two lines would bind the key to the previous carrier.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[idx]);
            UpdatePanelContextParams();
        }

        private void UpdatePanelContextParams()
        {
            _infoSize.SelectedDataParameter = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPucchHarqAckInfoSize");
            _infoSize.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPucchHarqAckInfoSizeAuto");
        }
    }
}
