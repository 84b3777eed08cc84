/*
 * Extends the LTE-Advanced measurement setup panel with an "Assumed Adj Channels" key that opens
 * LteAdvFDDAssumedAdjChannelsPanelInfo and shows the current choice as its readback. CreateKeys
 * builds the key after the base keys. ReplaceKeys adds it and sets the positions of two inherited
 * keys. ConnectEvents and DisconnectEvents attach and detach a listener on the
 * "AssumedAdjChannels" parameter that rewrites the readback whenever the value changes.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Acpr
{
    public class LteAdvFDDMeasSetupPanelInfo : LteAdvMeasSetupPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo _assumedAdjCh;

        public LteAdvFDDMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        protected override void ReplaceKeys()
        {
            base.ReplaceKeys();
            // Gives _phaseNoiseOption position 5 and _applyCarrierConfig position 0, alongside the
            // new key at position 1.
            _phaseNoiseOption.Position = 5;
            _applyCarrierConfig.Position = 0;
            // Relies on CreateKeys having already assigned _assumedAdjCh before this runs.
            Add(_assumedAdjCh);
        }

        protected override void CreateKeys()
        {
            base.CreateKeys();

            _assumedAdjCh = SoftKeyInfoFactory.CreateInstance(_assumedAdjCh);
            // The branch opens the FDD selection panel and passes this panel's data dictionary as
            // its args, so both panels work on the same AssumedAdjChannels parameter.
            _assumedAdjCh.BranchContext =
                new SoftPanelActivationInfo(typeof(LteAdvFDDAssumedAdjChannelsPanelInfo), new object[] { _dataDictionary });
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
            // Calling the handler once, right after subscribing, fills the readback from the
            // current value instead of leaving it empty until the first change.
            AssumedAdjCh_ValueChanged(channel, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            var channel = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("AssumedAdjChannels");
            // Uses the same parameter key as ConnectEvents so the subscription added there is
            // removed.
            channel.AfterValueChanged -= AssumedAdjCh_ValueChanged;
        }

        private void AssumedAdjCh_ValueChanged(object sender, EventArgs e)
        {
            var channel = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("AssumedAdjChannels");
            switch ((LteAdvFDDAcprStateFactory.AssumedAdjChannels)channel.Value)
            {
                // The LTE case shares the default branch, so any value other than WCDMA shows
                // "LTE" and the readback always gets some text.
                case LteAdvFDDAcprStateFactory.AssumedAdjChannels.LTE:
                default:
                    _assumedAdjCh.Readback1 = "LTE";
                    break;

                case LteAdvFDDAcprStateFactory.AssumedAdjChannels.WCDMA:
                    _assumedAdjCh.Readback1 = "WCDMA";
                    break;
            }
        }
    }
}
