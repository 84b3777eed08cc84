/*
 * Disables the method key while the WLAN radio standard is one of the two UWB values and enables
 * it otherwise. The constructor makes the key user-enabled and applies this rule once.
 * ConnectEvents attaches the same handler to changes of "WLANRadioStd", and DisconnectEvents
 * removes it.
 */
using System;
using Agilent.SA.Data;
using Agilent.SA.GpsaInstrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower
{
    internal class WlanChpMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        public WlanChpMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            MethodButton.UserEnabled = true;
            // Running the handler directly makes the key state match the current standard before
            // any change event fires.
            UpdateRrcSoftkey(this, EventArgs.Empty);
        }

        protected override void ConnectEvents()
        {
            // Call base class
            base.ConnectEvents();
            // The cast result is not null-checked, so "WLANRadioStd" must exist as an enum
            // parameter.
            IEnumParameter parameter = _dataDictionary.SafeGet("WLANRadioStd") as IEnumParameter;
            parameter.AfterValueChanged += UpdateRrcSoftkey;
        }

        protected override void DisconnectEvents()
        {
            // Call base class
            base.DisconnectEvents();
            IEnumParameter parameter = _dataDictionary.SafeGet("WLANRadioStd") as IEnumParameter;
            parameter.AfterValueChanged -= UpdateRrcSoftkey;
        }

        /// <summary>
        /// Enable or disable the method softkey for the selected radio standard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateRrcSoftkey(object sender, EventArgs e)
        {
            IEnumParameter parameter = _dataDictionary.SafeGet("WLANRadioStd") as IEnumParameter;
            // For example, UwbMobile or UwbFixedInfrastructure sets Enabled to false, and any
            // other standard sets it to true.
            if ((WLANRadioStandard)parameter.Value == WLANRadioStandard.UwbMobile ||
                (WLANRadioStandard)parameter.Value == WLANRadioStandard.UwbFixedInfrastructure)
            {
                MethodButton.Enabled = false;
            }
            else
            {
                MethodButton.Enabled = true;
            }
        }
    }
}
