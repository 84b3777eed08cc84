/*
 * Extends the multi-carrier SEM carrier info table for MSR. UpdateTable fills each row's frequency
 * text, measure flag and parameter set name from MsrEntireCarrierInfo, and sets which reference
 * labels show for the power reference type. UpdatePowerResults writes the reference power and
 * carrier number text once results are ready. A change of MsrCarrierFreqType switches the table's
 * annotation type through SafeBeginInvoke. Both update methods call the base first and then
 * overwrite the fields they change.
 */
namespace Agilent.SA.Measurements.Sem
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.Msr;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using PowerRefType = Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType;

    /// <summary>
    /// Carrier Info table of the multi-standard radio SEM: the multi-carrier table with each MSR
    /// carrier's offset (or absolute frequency, as MsrCarrierFreqType says), measure flag and
    /// parameter set, and the reference powers of the MSR power reference choices: the SMART ones
    /// show a left and a right reference carrier, displayed peak and custom carrier one carrier,
    /// total and absolute power the power alone.
    /// </summary>
    [DesignerCategory("")]
    public class MsrSemCarrierInfoResultControl : McSemCarrierInfoResultControl
    {
        public MsrSemCarrierInfoResultControl(IDataDictionary data)
            : base(data)
        {
            // Subscribed through the base EventConnectionManager.
            base.EventConnectionManager.Add(_data.SafeGet<IEnumParameter>("MsrCarrierFreqType"), new EventHandler(this.MsrCarrierFreqType_ValueChanged));
        }

        private void MsrCarrierFreqType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // The enum value is cast by number to CarrierFreqAnnotType, so the two enums'
                // numeric values must line up.
                _carrInfoView.CarrierInfoTable.CarrierFreqType = (CarrierInfoTable.CarrierFreqAnnotType)((IEnumParameter)sender).Value;
            }));
        }

        internal override void UpdateTable()
        {
            base.UpdateTable();
            // The carrier data is read under DataObject.SyncRoot.
            lock (DataObject.SyncRoot)
            {
                IEnumParameter freqType = _data.SafeGet<IEnumParameter>("MsrCarrierFreqType");
                IFrequencyParameterArray offsets = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
                // Rows are limited by the smaller of the two counts; for example, 6 configured
                // carriers but 4 MSR entries update 4 rows and leave the rest as the base set
                // them.
                int count = Math.Min(_paramsAdapter.NumOfCarriers.Value, MsrEntireCarrierInfo.MsrCarrierInfoList.Count);
                for (int i = 0; i < count; i++)
                {
                    MsrCarrierInfo carrier = MsrEntireCarrierInfo.MsrCarrierInfoList[i];
                    // Shows the offset value when the type is Offset, otherwise the carrier's
                    // absolute frequency text.
                    _carrInfoView.CarrierInfoTable[i].OffsetFreq = freqType.Value.Equals(CarrierFreqType.Offset) ? offsets[i].FormattedValue : carrier.CarrierAbsFreqFormattedValue;
                    _carrInfoView.CarrierInfoTable[i].PowerPresent = carrier.MeasureCarrierText;
                    _carrInfoView.CarrierInfoTable[i].ParamSetName = carrier.ParamSetName;
                }

                // The SMART choices show both reference carriers, the others the left one only.
                PowerRefType refType = (PowerRefType)_data.SafeGet<IEnumParameter>("PowerReferenceType").Value;
                bool smart = refType == PowerRefType.SMART_Average || refType == PowerRefType.SMART_Sweep;
                bool oneCarrier = refType == PowerRefType.DisplayedPeak || refType == PowerRefType.CustomCarrier;
                // The total PSD pair is always hidden for MSR.
                _carrInfoView.TotalPsdLabel.Visible = _carrInfoView.TotalPsdValue.Visible = false;
                _carrInfoView.RefPowLeftValue.Visible = true;
                _carrInfoView.CarrierNumLeftLabel.Visible = smart || oneCarrier;
                _carrInfoView.RefPowRightValue.Visible = _carrInfoView.CarrierNumRightLabel.Visible = smart;
                if (!smart)
                {
                    // The right PSD pair is hidden for the non-SMART types; for SMART types it
                    // keeps the state the base set.
                    _carrInfoView.RefPsdRightLabel.Visible = _carrInfoView.RefPsdPowRightValue.Visible = false;
                }
            }
        }

        internal override void UpdatePowerResults()
        {
            base.UpdatePowerResults();
            // Until results are ready, the base values are left in place.
            if (!_data.SafeGet<IBooleanParameter>("MeasResultsReady").Value)
            {
                return;
            }

            // Index 0 is the left (or only) reference power, index 1 the right one.
            IDoubleParameterArray offIntegLevel = _data.SafeGet<IDoubleParameterArray>("OffsetIntegLevel");
            PowerRefType refType = (PowerRefType)_data.SafeGet<IEnumParameter>("PowerReferenceType").Value;
            switch (refType)
            {
                case PowerRefType.SMART_Average:
                case PowerRefType.SMART_Sweep:
                    // SMART_Sweep adds the "SB " prefix; for example, the label becomes "(Carrier
                    // #3: SB Left)".
                    string sb = refType == PowerRefType.SMART_Sweep ? "SB " : "";
                    ReferenceRow(_carrInfoView.RefPowLeftValue, _carrInfoView.CarrierNumLeftLabel, offIntegLevel[0].FormattedValue, _data.SafeGet<IIntParameter>("MaxCarrierPowerIndex").Value, ": " + sb + "Left)");
                    ReferenceRow(_carrInfoView.RefPowRightValue, _carrInfoView.CarrierNumRightLabel, offIntegLevel[1].FormattedValue, _data.SafeGet<IIntParameter>("MaxCarrierPowerIndexSB2").Value, ": " + sb + "Right)");
                    break;
                case PowerRefType.DisplayedPeak:
                    ReferenceRow(_carrInfoView.RefPowLeftValue, _carrInfoView.CarrierNumLeftLabel, offIntegLevel[0].FormattedValue, _data.SafeGet<IIntParameter>("MaxCarrierPowerIndex").Value, ")");
                    break;
                case PowerRefType.CustomCarrier:
                    // CarrierIndex counts from 1.
                    ReferenceRow(_carrInfoView.RefPowLeftValue, _carrInfoView.CarrierNumLeftLabel, offIntegLevel[0].FormattedValue, _data.SafeGet<IIntParameter>("CarrierIndex").Value - 1, ")");
                    break;
                case PowerRefType.AbsolutePower:
                    _carrInfoView.RefPowLeftValue.FormatedString = _data.SafeGet<IAmplitudeParameter>("PowerReference").FormattedValue;
                    break;
                // Other reference types show the power alone, with no carrier number.
                default:
                    _carrInfoView.RefPowLeftValue.FormatedString = offIntegLevel[0].FormattedValue + " dBm";
                    break;
            }

            // Invalidate(true) also repaints the child controls.
            _carrInfoView.Invalidate(true);
        }

        /// <summary>
        /// One reference carrier's power over its SEM integration bandwidth and its number (from
        /// 1); a negative index means no carrier was found and shows "---".
        /// </summary>
        private void ReferenceRow(TextDisplay value, Label carrierLabel, string power, int carrierIndex, string labelEnd)
        {
            // Both bounds are checked; for example, index 2 with 4 carriers is found and shows
            // "#3" with CarrierSEMIntegBWText(2).
            bool found = carrierIndex >= 0 && carrierIndex < _paramsAdapter.NumOfCarriers.Value;
            value.FormatedString = power + " dBm / " + (found ? _paramsAdapter.CarrierSEMIntegBWText(carrierIndex) : InvalidValueTextString);
            // labelEnd supplies the closing parenthesis, with or without a side suffix.
            carrierLabel.Text = "(Carrier " + (found ? "#" + (carrierIndex + 1) : InvalidValueTextString) + labelEnd;
        }
    }
}
