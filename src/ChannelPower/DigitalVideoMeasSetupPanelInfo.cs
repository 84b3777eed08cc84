/*
 * Builds the measurement setup softkey panel for a digital video channel power measurement by
 * adding two shoulder-offset frequency keys to the inherited keys. InitializeSoftKeyInfos creates
 * and labels the two keys. BindData attaches them to the start and stop frequency parameters in
 * the shared data dictionary, and AddSoftkeys fixes where they sit among the inherited keys.
 * ConnectEvents subscribes to changes of the "View Selection" parameter, and on each change both
 * keys are enabled only if the new view is shoulder attenuation. DisconnectEvents removes that
 * subscription.
 */
using System;
using System.Resources;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class DigitalVideoMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        private Agilent.SA.Application.IActiveFunctionSoftKeyInfo ShoulderOffsetStartFreqButton;
        private Agilent.SA.Application.IActiveFunctionSoftKeyInfo ShoulderOffsetStopFreqButton;
        public DigitalVideoMeasSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
        }
        #region Initialization

        protected override void InitializeSoftKeyInfos()
        {
            // Runs the inherited initialization before the two shoulder keys are created and
            // configured.
            base.InitializeSoftKeyInfos();

            // The field is passed in while still unset, and the instance returned replaces it, so
            // every later use of these fields depends on this call running first.
            this.ShoulderOffsetStartFreqButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.ShoulderOffsetStartFreqButton);
            this.ShoulderOffsetStopFreqButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.ShoulderOffsetStopFreqButton);

            this.ShoulderOffsetStartFreqButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ParameterStyle;
            this.ShoulderOffsetStartFreqButton.HelpContext = 6073;
            this.ShoulderOffsetStartFreqButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.ShoulderOffsetStartFreqButton.LabelText1 = "Shoulder Offset";
            this.ShoulderOffsetStartFreqButton.LabelText2 = "Start";
            this.ShoulderOffsetStartFreqButton.Name = "ShoulderOffsetStartFreqButton";
            this.ShoulderOffsetStartFreqButton.UserEnabled = true;

            this.ShoulderOffsetStopFreqButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ParameterStyle;
            this.ShoulderOffsetStopFreqButton.HelpContext = 6074;
            this.ShoulderOffsetStopFreqButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.ShoulderOffsetStopFreqButton.LabelText1 = "Shoulder Offset";
            this.ShoulderOffsetStopFreqButton.LabelText2 = "Stop";
            this.ShoulderOffsetStopFreqButton.Name = "ShoulderOffsetStopFreqButton";
            this.ShoulderOffsetStopFreqButton.UserEnabled = true;
        }
        #endregion

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            Keysight.SA.Data.IEnumParameter dvbthCurrentView = this._dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
            // The handler runs only on later changes, so the Enabled state of the shoulder keys is
            // not set here at connect time.
            dvbthCurrentView.AfterValueChanged += new EventHandler(this.dvbthCurrentView_ValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            Keysight.SA.Data.IEnumParameter dvbthCurrentView = this._dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
            // Removal works with a new delegate because delegates compare equal when they have the
            // same target and method as the one added in ConnectEvents.
            dvbthCurrentView.AfterValueChanged -= new EventHandler(this.dvbthCurrentView_ValueChanged);
        }

        private void dvbthCurrentView_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is fetched again by name rather than taken from sender.
            Keysight.SA.Data.IEnumParameter dvbthViewChar = this._dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
            // Only the ShoulderAtten view enables the key, and every other view value disables it.
            this.ShoulderOffsetStartFreqButton.Enabled = ((enumViewSelectDVBTH)dvbthViewChar.Value) == enumViewSelectDVBTH.ShoulderAtten;

            this.ShoulderOffsetStopFreqButton.Enabled = ((enumViewSelectDVBTH)dvbthViewChar.Value) == enumViewSelectDVBTH.ShoulderAtten;
        }

        protected override void BindData()
        {
            base.BindData();

            // Both keys edit frequency parameters looked up by name, so the names must match the
            // entries in the data dictionary.
            this.ShoulderOffsetStartFreqButton.SelectedDataParameter = this._dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ShoulderOffsetStartFrequency");
            this.ShoulderOffsetStopFreqButton.SelectedDataParameter = this._dataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ShoulderOffsetStopFrequency");
        }

        /// <summary>
        /// Panel order is eight keys, two blank slots, then MeasPresetButton and PsdUnitButton as
        /// the eleventh and twelfth entries; removing a blank key shifts those two.
        /// </summary>
        protected override void AddSoftkeys()
        {
            this.Add(this.AverageNumberButton);
            this.Add(this.AverageModeButton);
            this.Add(this.IntegBWButton);
            this.Add(this.ShoulderOffsetStartFreqButton);
            this.Add(this.ShoulderOffsetStopFreqButton);
            this.Add(this.PhaseNoiseOptionButton);
            this.Add(this.IfGainButton);
            this.Add(this.MethodButton);
            this.AddBlankKey();
            this.AddBlankKey();
            this.Add(this.MeasPresetButton);
            this.Add(this.PsdUnitButton);
        }
    }
}
