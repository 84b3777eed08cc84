/*
 * Builds the Meas Setup soft panel for the Cdma2k channel power measurement. BindData first
 * connects the inherited buttons to named dictionary parameters, child panels and handlers.
 * AddSoftkeys then lays them out in fixed slots. The setup is identical to
 * Cdma1xevMeasSetupPanelInfo, so a change made to one panel is not reflected in the other.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.CommonInterfaces;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.ChpBase;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class Cdma2kMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        public Cdma2kMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        protected override void BindData()
        {
            // The count parameter and the averaging on/off flag share one button.
            AverageNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            AverageNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");

            AverageModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            // Restricts the Average Mode choices to the Exp and Repeat enum values.
            AverageModeButton.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
            AverageModeButton.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);

            IntegBWButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Integ BW");

            PhaseNoiseOptionButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");

            // Activating the IF Gain sub panel calls the inherited OnIfGainPanel_Activated, and
            // pressing Meas Preset calls OnMeasPreset.
            IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new EventHandler(OnIfGainPanel_Activated));
            MeasPresetButton.Click = new EventHandler(OnMeasPreset);

            PsdUnitButton.BranchContext = new SoftPanelActivationInfo(typeof(PsdUnitPanelInfo));
            LimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitPanelInfo));
        }

        /// <summary>
        /// Slots follow call order, with blank keys holding 3, 4, 7 and 9 open; inserting a call
        /// moves every key after it.
        /// </summary>
        protected override void AddSoftkeys()
        {
            Add(AverageNumberButton);       // 0
            Add(AverageModeButton);         // 1
            Add(IntegBWButton);             // 2
            AddBlankKey();                  // 3
            AddBlankKey();                  // 4
            Add(PhaseNoiseOptionButton);    // 5

            Add(IfGainButton);              // 6
            AddBlankKey();                  // 7
            Add(LimitsButton);              // 8
            AddBlankKey();                  // 9

            Add(MeasPresetButton);          // 10
            Add(PsdUnitButton);             // 11
        }
    }
}
