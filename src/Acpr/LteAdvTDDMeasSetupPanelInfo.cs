/*
 * Extends the LTE-Advanced measurement setup panel with an "Assumed Adj Channels" key that opens
 * LteAdvTDDAssumedAdjChannelsPanelInfo and shows the current choice as its readback. CreateKeys
 * builds the key after the base keys, and ReplaceKeys adds it and sets the positions of two
 * inherited keys. ConnectEvents subscribes to the "AssumedAdjChannels" parameter and fills the
 * readback at once. DisconnectEvents removes that subscription.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Acpr
{
    public class LteAdvTDDMeasSetupPanelInfo : LteAdvMeasSetupPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo _assumedAdjCh;

        public LteAdvTDDMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        protected override void ReplaceKeys()
        {
            base.ReplaceKeys();
            _phaseNoiseOption.Position = 5;
            _applyCarrierConfig.Position = 0;
            // Relies on CreateKeys having already assigned _assumedAdjCh before this runs.
            Add(_assumedAdjCh);
        }

        protected override void CreateKeys()
        {
            base.CreateKeys();

            _assumedAdjCh = SoftKeyInfoFactory.CreateInstance(_assumedAdjCh);
            // The branch opens the TDD selection panel with this panel's data dictionary as its
            // args, so both panels share one AssumedAdjChannels parameter.
            _assumedAdjCh.BranchContext =
                new SoftPanelActivationInfo(typeof(LteAdvTDDAssumedAdjChannelsPanelInfo), new object[] { _dataDictionary });
            _assumedAdjCh.ButtonStyle = OneOfNBranchStyle.Context;
            _assumedAdjCh.Enabled = true;
            _assumedAdjCh.HelpContext = 7026;
            _assumedAdjCh.KeyState = SoftKeyStates.None;
            _assumedAdjCh.LabelText1 = "Assumed Adj";
            _assumedAdjCh.LabelText2 = "Channels";
            _assumedAdjCh.Name = "_assumedAdjCh";
            _assumedAdjCh.Position = 1;
            _assumedAdjCh.UserEnabled = true;
            _assumedAdjCh.Visible = false;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            var channel = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("AssumedAdjChannels");
            channel.AfterValueChanged += AssumedAdjCh_ValueChanged;
            // Running the handler right after subscribing sets the readback from the current value
            // instead of waiting for a change.
            AssumedAdjCh_ValueChanged(channel, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            var channel = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("AssumedAdjChannels");
            // Uses the same parameter key as ConnectEvents so the handler added there is removed.
            channel.AfterValueChanged -= AssumedAdjCh_ValueChanged;
        }

        private void AssumedAdjCh_ValueChanged(object sender, EventArgs e)
        {
            var channel = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("AssumedAdjChannels");
            switch ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)channel.Value)
            {
                // LTE shares the default branch, so a value matching none of the cases still shows
                // "LTE".
                case LteAdvTDDAcprStateFactory.AssumedAdjChannels.LTE:
                default:
                    _assumedAdjCh.Readback1 = "LTE";
                    break;

                case LteAdvTDDAcprStateFactory.AssumedAdjChannels.TDSCMA_1_28:
                    // Each TD-SCDMA readback names its chip rate in megachips, e.g. TDSCMA_3_84
                    // shows "TD-SCDMA(3.84M)".
                    _assumedAdjCh.Readback1 = "TD-SCDMA(1.28M)";
                    break;

                case LteAdvTDDAcprStateFactory.AssumedAdjChannels.TDSCMA_3_84:
                    _assumedAdjCh.Readback1 = "TD-SCDMA(3.84M)";
                    break;

                case LteAdvTDDAcprStateFactory.AssumedAdjChannels.TDSCMA_7_68:
                    _assumedAdjCh.Readback1 = "TD-SCDMA(7.68M)";
                    break;
            }
        }
    }
}
