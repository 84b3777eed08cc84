/*
 * Builds the Meas Setup softkey panel for the multi-carrier channel power measurement. The
 * constructor takes the carrier-count parameter from the shared common-parameters adapter and
 * subscribes to it. InitializeSoftKeyInfos creates the carrier-result key. BindData attaches the
 * averaging, carrier-result and phase-noise keys to dictionary parameters, and connects the
 * IF-gain, preset and PSD-unit keys to sub-panels or handlers. AddSoftkeys lays the keys out,
 * using blank keys as spacers. The carrier-count handler turns the carrier-result key off whenever
 * exactly one carrier is configured.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class McChpMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        private IActiveFunctionSoftKeyInfo _carrierResult;
        private ICommonParametersAdapter _paramsAdapter;
        private IIntParameter _numOfCarriers;

        public McChpMeasSetupPanelInfo(IDataDictionary data, Object[] args) : base(data, args)
        {
            // The cast assumes the stored object implements ICommonParametersAdapter; an object of
            // another type makes it throw InvalidCastException.
            _paramsAdapter = (ICommonParametersAdapter)data.SafeGet("CommonParametersAdapterRef", true);
            _numOfCarriers = _paramsAdapter.NumOfCarriers;
            // Runs OnNumberOfCarriersChanged after each value change, so the carrier-result key
            // follows the carrier count.
            AddEventInfo(_numOfCarriers, this.OnNumberOfCarriersChanged, "AfterValueChanged", true);
        }

        protected override void BindData()
        {
            this.AverageNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");

            this.AverageNumberButton.SelectedBooleanParameter =
                _dataDictionary.SafeGet<IBooleanParameter>("Average State");

            this.AverageModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            // The two elements map the Exp and Repeat labels to the exponential and repeat
            // averaging values of the bound Average Mode parameter.
            AverageModeButton.AddElement(Application.ResourceCatalog.SoftpanelResources.Exp, ExpRepeatParameter.ExpRepeat.Exponential);
            AverageModeButton.AddElement(Application.ResourceCatalog.SoftpanelResources.Repeat, ExpRepeatParameter.ExpRepeat.Repeat);

            // _carrierResult is created in InitializeSoftKeyInfos, so this binding relies on that
            // method having run before BindData.
            this._carrierResult.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("CarrierResult");

            this.PhaseNoiseOptionButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");

            IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new EventHandler(OnIfGainPanel_Activated));

            this.MeasPresetButton.Click = OnMeasPreset;

            this.PsdUnitButton.BranchContext = new SoftPanelActivationInfo(typeof(PsdUnitPanelInfo));
        }

        protected override void InitializeSoftKeyInfos()
        {
            base.InitializeSoftKeyInfos();

            // The factory receives the current field value, and its result replaces the field. The
            // other keys in this panel come from the base class.
            _carrierResult = SoftKeyInfoFactory.CreateInstance(_carrierResult);
            _carrierResult.HelpContext = 6035;
            _carrierResult.KeyState = SoftKeyStates.Enabled;
            _carrierResult.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.CarrierResult);
            _carrierResult.Name = "CarrierResult";
            _carrierResult.SelectedKeyState = false;
            _carrierResult.UserEnabled = true;
        }

        protected override void AddSoftkeys()
        {
            // The order of the Add calls fixes each key's slot. The blank keys keep the
            // phase-noise, IF-gain, PSD-unit and preset keys at fixed positions.
            this.Add(this.AverageNumberButton);
            this.Add(this.AverageModeButton);
            this.Add(this._carrierResult);
            this.AddBlankKey();
            this.AddBlankKey();
            this.Add(this.PhaseNoiseOptionButton);
            this.Add(this.IfGainButton);
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();
            this.Add(this.PsdUnitButton);
            this.Add(this.MeasPresetButton);
        }

        private void OnNumberOfCarriersChanged(object sender, EventArgs e)
        {
            // A carrier count of 1 disables the key. Any other value, including 0, enables it.
            this._carrierResult.Enabled = _numOfCarriers.Value != 1;
        }
    }
}
