/*
 * Adapts the offset-limits soft panel for TD-SCDMA SEM. It points the limits branch key at the
 * TD-SCDMA limits key panel. It also grays out eight offset setup keys whenever the radio device
 * is BS and the limit state is STD. That grayout is recomputed when events are connected, whenever
 * LimitState changes, and after the base class switches the panel context to BS or MS.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.MAC.Sem;

namespace Agilent.SA.Measurements.Sem
{
    public class TdscdmaOffsetLimitsPanelInfo : OffsetLimitsPanelInfo
    {
        public TdscdmaOffsetLimitsPanelInfo(IDataDictionary dict) : base(dict)
        {
            // Redirects the limits branch key so that pressing it opens the TD-SCDMA limits key
            // panel for the same SEM measurement; the other constructor does the same.
            _limitsBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaOffsetLimitsKeyPanelInfo), _semMeas);
        }

        public TdscdmaOffsetLimitsPanelInfo(IDataDictionary dict, object[] args) : base(dict, args)
        {
            _limitsBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(TdscdmaOffsetLimitsKeyPanelInfo), _semMeas);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscription is skipped when LimitState is absent or not an enum parameter.
            IEnumParameter limitState = _dataDictionary.SafeGet("LimitState") as IEnumParameter;

            if (null != limitState)
            {
                limitState.AfterValueChanged += OnLimitStateChanged;
            }
            // Applied once right after wiring, so the keys match the current values before any
            // change event fires.
            UpdateGrayoutKeys();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter limitState = _dataDictionary.SafeGet("LimitState") as IEnumParameter;
            if (null != limitState)
            {
                // Detaches the same handler that ConnectEvents attached, so a disconnected panel
                // stops refreshing its keys.
                limitState.AfterValueChanged -= OnLimitStateChanged;
            }
        }

        private void OnLimitStateChanged(object sender, System.EventArgs e)
        {
            UpdateGrayoutKeys();
        }

        protected override void UpdateContextWithBS()
        {
            base.UpdateContextWithBS();
            // The base call switches the context first, and the grayout is reapplied afterwards so
            // it reflects the new device.
            UpdateGrayoutKeys();
        }

        protected override void UpdateContextWithMS()
        {
            base.UpdateContextWithMS();
            UpdateGrayoutKeys();
        }

        private void UpdateGrayoutKeys()
        {
            IEnumParameter limitState = _dataDictionary.SafeGet("LimitState") as IEnumParameter;
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // Only the combination BS plus STD locks the keys. For example, MS with STD, or BS
            // with MAN, both fall through to the else branch and leave the keys editable.
            if (radioDevice.Value == RadioDevice.BS && (LimitState)limitState.Value == LimitState.STD)
            {
                // UserEnabled stays true in both branches, so only Enabled toggles between grayed
                // out and editable.
                _offsetStartFreq.UserEnabled = true;
                _offsetStartFreq.Enabled = false;

                _offsetStopFreq.UserEnabled = true;
                _offsetStopFreq.Enabled = false;


                _offsetSweepTime.UserEnabled = true;
                _offsetSweepTime.Enabled = false;

                _offsetResBW.UserEnabled = true;
                _offsetResBW.Enabled = false;

                _offsetMeasBW.UserEnabled = true;
                _offsetMeasBW.Enabled = false;

                _offsetVbw.UserEnabled = true;
                _offsetVbw.Enabled = false;

                _offsetVbwRbwRatio.UserEnabled = true;
                _offsetVbwRbwRatio.Enabled = false;

                _offsetFreqDefine.UserEnabled = true;
                _offsetFreqDefine.Enabled = false;
            }
            else
            {
                _offsetStartFreq.UserEnabled = true;
                _offsetStartFreq.Enabled = true;

                _offsetStopFreq.UserEnabled = true;
                _offsetStopFreq.Enabled = true;


                _offsetSweepTime.UserEnabled = true;
                _offsetSweepTime.Enabled = true;

                _offsetResBW.UserEnabled = true;
                _offsetResBW.Enabled = true;

                _offsetMeasBW.UserEnabled = true;
                _offsetMeasBW.Enabled = true;

                _offsetVbw.UserEnabled = true;
                _offsetVbw.Enabled = true;

                _offsetVbwRbwRatio.UserEnabled = true;
                _offsetVbwRbwRatio.Enabled = true;

                _offsetFreqDefine.UserEnabled = true;
                _offsetFreqDefine.Enabled = true;
            }
        }
    }


}
