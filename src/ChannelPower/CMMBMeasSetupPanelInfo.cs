/*
 * Extends the channel power Meas Setup panel with a Shoulder Offset key. The key edits the
 * ShoulderOffsetFrequency parameter and is enabled only while the View Selection parameter is
 * ShoulderAttenuation. InitializeSoftKeyInfos creates and configures the key, and BindData binds
 * it. An AfterValueChanged handler keeps the key in step with the view; ConnectEvents attaches
 * that handler and DisconnectEvents detaches it.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;

using Agilent.SA.Measurements;

#pragma warning disable 0169, 0414

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// NOTE: This code implements the Meas Setup panel for the Channel Power measurement.
    /// </summary>
    public class CMMBMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        private IActiveFunctionSoftKeyInfo ShoulderOffsetFreqButton;
        
        public CMMBMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }
        
        protected override void InitializeSoftKeyInfos()
        {
            base.InitializeSoftKeyInfos();
            IEnumParameter viewSelectionParam = _dataDictionary.SafeGet<IEnumParameter>("View Selection");

            ShoulderOffsetFreqButton = SoftKeyInfoFactory.CreateInstance(ShoulderOffsetFreqButton);

            ShoulderOffsetFreqButton.HelpContext = 6075; 

            ShoulderOffsetFreqButton.KeyState = SoftKeyStates.Normal;
            ShoulderOffsetFreqButton.ButtonStyle = ActiveFunctionStyle.LabelAndValue;
            ShoulderOffsetFreqButton.LabelText1 = "Shoulder Offset";
            ShoulderOffsetFreqButton.Name = "_ShoulderOffsetFreqButton";
            ShoulderOffsetFreqButton.SelectedKeyState = false;
            ShoulderOffsetFreqButton.UserEnabled = true;
            // Sets the starting enabled state from the view in effect now, because
            // cmmbCurrentView_ValueChanged only runs on later changes; for example, with the RF
            // spectrum view selected the key starts disabled.
            ShoulderOffsetFreqButton.Enabled = (enumViewSelectCMMB)viewSelectionParam.Value == enumViewSelectCMMB.ShoulderAttenuation;
             
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IEnumParameter viewSelectionParam = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
             viewSelectionParam.AfterValueChanged += new EventHandler(cmmbCurrentView_ValueChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter viewSelectionParam = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
            // A new delegate for the same instance method compares equal to the one attached in
            // ConnectEvents, so this removes that subscription.
            viewSelectionParam.AfterValueChanged -= new EventHandler(cmmbCurrentView_ValueChanged);
        }
        
        /// <summary>
        /// Recomputes the same condition used at setup whenever View Selection changes, so
        /// switching to ShoulderAttenuation enables the key and switching away disables it.
        /// </summary>
        private void cmmbCurrentView_ValueChanged(object sender, EventArgs e)
        {
            IEnumParameter viewSelectionParam = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
            ShoulderOffsetFreqButton.Enabled = (enumViewSelectCMMB)viewSelectionParam.Value == enumViewSelectCMMB.ShoulderAttenuation;
        }

        protected override void BindData()
        {
            base.BindData();

            // This assignment dereferences ShoulderOffsetFreqButton, so the key must already have
            // been created by InitializeSoftKeyInfos.
            ShoulderOffsetFreqButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("ShoulderOffsetFrequency");
        }

        protected override void AddSoftkeys()
        {
            Add(AverageNumberButton);
            Add(AverageModeButton);
            Add(IntegBWButton);
            // The shoulder key follows integration bandwidth, and the blank keys added after it
            // hold empty slots between the groups of keys.
            Add(ShoulderOffsetFreqButton);
            AddBlankKey();
            Add(PhaseNoiseOptionButton);
            Add(IfGainButton);
            Add(MethodButton);
            AddBlankKey();
            AddBlankKey();
            Add(PsdUnitButton);
            Add(MeasPresetButton);
        }
    }	
}
