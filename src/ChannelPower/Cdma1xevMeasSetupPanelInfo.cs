/*
 * Builds the Meas Setup soft panel for the Cdma1xev channel power measurement. BindData ties each
 * inherited button to a parameter looked up by name in the data dictionary, or to a child panel or
 * click handler. AddSoftkeys then places those buttons in fixed slots. The bindings and layout
 * match Cdma2kMeasSetupPanelInfo key for key.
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
    public class Cdma1xevMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        public Cdma1xevMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        protected override void BindData()
        {
            // A single button carries both the average count and the averaging on/off state.
            AverageNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            AverageNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");

            AverageModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            // Only the Exp and Repeat values of the Average Mode enum are offered, each shown with
            // the given label.
            AverageModeButton.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
            AverageModeButton.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);

            IntegBWButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Integ BW");

            PhaseNoiseOptionButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");

            // The IF Gain branch opens IfGainPanelInfo and calls the inherited
            // OnIfGainPanel_Activated when that panel is activated.
            IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new EventHandler(OnIfGainPanel_Activated));
            MeasPresetButton.Click = new EventHandler(OnMeasPreset);

            // PSD Unit and Limits each open their own sub panel with no extra arguments.
            PsdUnitButton.BranchContext = new SoftPanelActivationInfo(typeof(PsdUnitPanelInfo));
            LimitsButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitPanelInfo));
        }

        /// <summary>
        /// Keys take slots in call order, so the AddBlankKey calls keep slots 3, 4, 7 and 9 empty,
        /// and adding or removing any call shifts every later key.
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
