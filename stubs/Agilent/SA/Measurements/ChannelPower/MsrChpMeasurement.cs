// Stand-in for the host's multi-standard radio channel power measurement: the multi-carrier channel
// power under the MSR mode's names, each carrier with its radio format and parameter set (chosen in
// the MSR carrier setup panels) and its measure flag; the power of the measured carriers of each
// radio format (MsrChpCompletePowerResultPerFormat) comes from the carriers' powers.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Msr;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower {
    public class MsrChpMeasurement : McChpMeasurement {
        public MsrChpMeasurement() : base("MSR") {
            IDataDictionary d = DataDictionary;
            d["CarrierFreqOffset"] = CarrierFreqOffsetArray;
            d["MeasureCarrier"] = CarrierStateArray;
            d["MsrChpCenterFrequency"] = d["McChpCenterFrequency"];
            GpsaParameters.Enum(d, "MsrView", MsrView.PowerResults);
            MsrCarrierParameters.Fill(d, MaxCarriers);
            IIntParameter select = (IIntParameter)d["SelectCarrier"];
            select.AfterValueChanged += (s, e) => SelectedCarrier.Value = select.Value - 1;
            SelectedCarrier.AfterValueChanged += (s, e) => select.Value = SelectedCarrier.Value + 1;
            d["MsrChpCompletePowerResultPerFormat"] = new SAListParameter<float>("MsrChpCompletePowerResultPerFormat");
            ((IParameterArray)d["CarrierRadioFormat"]).AfterValueChanged += (s, e) => Compute();
            MsrEntireCarrierInfo.Carriers = this;
            GpsaParameters.RememberPresets(d);
            Compute();
        }

        protected override void ComputeResults(double[] dbm, double start, double span) {
            base.ComputeResults(dbm, start, span);
            IDataDictionary d = DataDictionary;
            SAListParameter<float> perFormat = d.SafeGet<SAListParameter<float>>("MsrChpCompletePowerResultPerFormat");
            IEnumParameterArray formats = d.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
            if (perFormat == null || formats == null) return;
            float[] power = ((SAListParameterArray<float>)d["MEAS/READ/FETC Results"])[(int)ChannelPowerResult.CarrierPower].Value;
            double[] sum = new double[Enum.GetValues(typeof(MsrRadioFormat)).Length];
            for (int i = 0; i < power.Length; i++)
                if (CarrierState(i)) sum[(int)(MsrRadioFormat)formats[i].Value] += Math.Pow(10, power[i] / 10);
            float[] values = new float[sum.Length];
            for (int f = 0; f < sum.Length; f++) values[f] = sum[f] > 0 ? (float)(10 * Math.Log10(sum[f])) : -200;
            perFormat.Value = values;
        }
    }
}
