/*
 * Builds the Meas Setup soft-key panel for MSR channel power. InitializeSoftKeyInfos creates the
 * extra Carrier Result key, BindData ties each key to its entry in the data dictionary, and
 * AddSoftkeys lays the keys out in order. A handler registered in the constructor enables or
 * disables the Carrier Result key whenever NumOfCarriers changes.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Xsa.Presentation.Common.TouchGesture;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Meas setup panel for MSR Channel Power
    /// </summary>
    public class MsrChpMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        private IActiveFunctionSoftKeyInfo _carrierResult;

        /// <summary>
        ///  MeasSetupPanelInfo constructor
        /// </summary>
        public MsrChpMeasSetupPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // Registers OnNumberOfCarriersChanged on the AfterValueChanged event of NumOfCarriers,
            // so the Carrier Result key's enabled state follows the carrier count.
            AddEventInfo(_dataDictionary.SafeGet<IIntParameter>("NumOfCarriers"), OnNumberOfCarriersChanged, "AfterValueChanged", true);
        }

        protected override void BindData()
        {
            AverageNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            AverageNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            AverageModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            AverageModeButton.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
            AverageModeButton.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
            // Dereferences _carrierResult, so this relies on InitializeSoftKeyInfos having created
            // it before BindData runs.
            _carrierResult.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("CarrierResult");
            PhaseNoiseOptionButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");

            // Opening the IF Gain panel passes OnIfGainPanel_Activated to it as its only argument.
            IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new object[] { new EventHandler(OnIfGainPanel_Activated) });
            MeasPresetButton.Click = OnMeasPreset;
            PsdUnitButton.BranchContext = new SoftPanelActivationInfo(typeof(PsdUnitPanelInfo)); 
        }

        protected override void InitializeSoftKeyInfos()
        {
            base.InitializeSoftKeyInfos();

            //Add CarrierResult Button
            _carrierResult = SoftKeyInfoFactory.CreateInstance(_carrierResult);
            _carrierResult.HelpContext = 6035;
            _carrierResult.KeyState = SoftKeyStates.NoChange;
            _carrierResult.LabelText1 = "Carrier Result";
            _carrierResult.Name = "CarrierResult";
            _carrierResult.SelectedKeyState = false;
            _carrierResult.UserEnabled = true;
        }

        protected override void AddSoftkeys()
        {
            // Keys are placed in call order, so the blank keys fix where each later key lands;
            // reordering or removing a blank shifts every key after it.
            Add(AverageNumberButton);
            Add(AverageModeButton);            
            Add(_carrierResult);
            AddBlankKey();
            AddBlankKey();
            Add(PhaseNoiseOptionButton);
            Add(IfGainButton);
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            Add(PsdUnitButton);
            Add(MeasPresetButton);
        }

        /// <summary>
        /// Handler of change of number of carrriers
        /// update the enable status of carrier result soft-key
        /// </summary>
        private void OnNumberOfCarriersChanged(object sender, EventArgs e)
        {
            IIntParameter numberOfCarriers = _dataDictionary.SafeGet<IIntParameter>("NumOfCarriers");
            // Exactly one carrier disables the key; any other count, including zero, enables it.
            if (numberOfCarriers.Value == 1)
            {
                _carrierResult.Enabled = false;
            }
            else
            {
                _carrierResult.Enabled = true;
            }
        }
    }
}
