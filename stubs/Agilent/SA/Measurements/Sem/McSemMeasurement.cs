// Stand-in for the host's multi-carrier (LTE-Advanced) spectrum emission mask measurement: the SEM measurement
// with a carrier configuration (count, offsets from the center frequency, bandwidths, integration bandwidths,
// sub-blocks) that it hands to the screen as its parameters adapter (CommonParametersAdapterRef). Each carrier's
// power and PSD are integrated from the swept trace over its integration bandwidth; the power reference type picks
// the reference carrier (left and right, the strongest, the one at Carrier Index, or the manual reference), whose
// power, PSD and peak lead the result arrays. With a non-contiguous setup and the inner region measured, the inner
// offset table is the one measured.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;
using PowerRefType = Agilent.SA.Measurements.PowerRefTypeStateFactory.PowerRefType;

namespace Agilent.SA.Measurements.Sem {
    public class McSemMeasurement : SemMeasurement, ICommonParametersAdapter {
        public const int MaxCarriers = 5;

        public McSemMeasurement() : base(MeasMode.FddLteAdvSem) {
            IDataDictionary d = DataDictionary;
            Enum(d, "CarrierFreqType", McCarrierFreqType.Offset);
            Enum(d, "PowerReferenceType", PowerRefType.MaxPower);
            Enum(d, "NonContiguousMeasRegion", InterferenceRegionType.OuterOnly);
            Enum(d, "CarrierAllocation", Agilent.SA.Measurements.Msr.CarrierAllocationType.Contiguous);
            Int(d, "NumComponentCarriers", 2, 1, MaxCarriers);
            d["NumOfCarriers"] = d["NumComponentCarriers"];
            Put(d, new CarrierSelection(MaxCarriers));
            Int(d, "CarrierIndex", 1, 1, MaxCarriers);
            Bool(d, "MeasAllRefCarriers", false);
            d["SemChanSpanAutoMan"] = new BooleanParameterArray("SemChanSpanAutoMan", 2, true);
            d["CarrierFreqOffsetArray"] = new FrequencyParameterArray("CarrierFreqOffsetArray", MaxCarriers, 0, -1e9, 1e9);
            d["CarrierBWArray"] = new FrequencyParameterArray("CarrierBWArray", MaxCarriers, 20e6, 1e3, 1e9);
            d["CarrierIntegBWArray"] = new FrequencyParameterArray("CarrierIntegBWArray", MaxCarriers, 18e6, 1e3, 1e9);
            d["CarrierSubblockArray"] = new IntParameterArray("CarrierSubblockArray", MaxCarriers, 1, 1, 2);
            d["CarrierStateArray"] = new BooleanParameterArray("CarrierStateArray", MaxCarriers, true);
            for (int i = 0; i < MaxCarriers; i++)
                CarrierFreqOffsetArray[i].Value = (i - 0.5) * 20e6;
            // The carriers' frequencies are offsets from the carrier reference frequency; the markers take the center frequency.
            FillLteAdvCarrier(d);
            d["LteAdvRFBWCenterFrequency"] = d["Center Frequency"];
            d["SemCarrierPowers"] = new AmplitudeParameterArray("SemCarrierPowers", MaxCarriers, double.NaN, -1000, 1000);
            d["SemCarrierPSDs"] = new AmplitudeParameterArray("SemCarrierPSDs", MaxCarriers, double.NaN, -1000, 1000);
            Amp(d, "CarrierTotalPower", double.NaN, -1000, 1000);
            Amp(d, "CarrierTotalPsd", double.NaN, -1000, 1000);
            Freq(d, "CarrierTotalPsdBandwidth", 0, 0, 1e12);
            Int(d, "MaxCarrierPowerIndex", -1, -1, MaxCarriers - 1);
            Int(d, "MaxCarrierPowerIndexSB2", -1, -1, MaxCarriers - 1);
            Bool(d, "MeasResultsReady", false);
            AddOffsetTable(d, DataNames.Inner);
            Enum(d, "InnerOffsetSelection", SemOffset.A);
            d["InnerOffsetFreqDefineArray"] = new EnumParameterArray("InnerOffsetFreqDefineArray", 3, typeof(OffsetFreqDefineType), OffsetFreqDefineType.Center);
            d["InnerCumulateMaskEnable"] = new BooleanParameterArray("InnerCumulateMaskEnable", 2, false);
            d["InnerCumulateMaskStopFreq"] = new FrequencyParameterArray("InnerCumulateMaskStopFreq", 2, 0, 0, 1e9);
            // Copies each carrier's configuration into the offsets: the relative limits follow the reference carrier.
            d[DataNames.ApplyCarrConfToOffsLimitForSem] = new ImmediateAction(DataNames.ApplyCarrConfToOffsLimitForSem, new Action(Compute));
            d["CommonParametersAdapterRef"] = this;
            foreach (string name in new[] { "CarrierRefFreq", "CarrierFreqType", "PowerReferenceType", "NonContiguousMeasRegion", "NumComponentCarriers", "CarrierIndex", "MeasAllRefCarriers" })
                ((IParameter)d[name]).AfterValueChanged += (s, e) => Compute();
            foreach (string name in new System.Collections.Generic.List<string>(((DataDictionary)d).Names)) {
                IParameterArray table = d[name] as IParameterArray;
                if (table == null || !(name.StartsWith("Carrier", StringComparison.Ordinal) || name.StartsWith(DataNames.Inner, StringComparison.Ordinal))) continue;
                foreach (IParameter element in table)
                    element.AfterValueChanged += (s, e) => Compute();
            }
            RememberPresets(d);
            Compute();
        }

        /// <summary>The inner offset table while a non-contiguous setup measures its inner region.</summary>
        protected override string TablePrefix {
            get {
                object region = DataDictionary["NonContiguousMeasRegion"] == null ? null : ((IEnumParameter)DataDictionary["NonContiguousMeasRegion"]).Value;
                return region != null && (InterferenceRegionType)region == InterferenceRegionType.Inner && !IsAllocationContiguous ? DataNames.Inner : "";
            }
        }

        protected override void ComputeResults(double[] dbm, double start, double span) {
            base.ComputeResults(dbm, start, span);
            IDataDictionary d = DataDictionary;
            if (d["CommonParametersAdapterRef"] == null) return;
            int n = NumOfCarriers.Value, max = -1, max2 = -1;
            IAmplitudeParameterArray powers = (IAmplitudeParameterArray)d["SemCarrierPowers"], psds = (IAmplitudeParameterArray)d["SemCarrierPSDs"];
            double total = 0, bw = 0;
            for (int i = 0; i < MaxCarriers; i++) {
                double f = CarrierRefFreq.Value + CarrierFreqOffsetArray[i].Value, integ = CarrierSEMIntegBW(i);
                powers[i].Value = i < n ? BandPower(dbm, start, span, f - integ / 2, f + integ / 2) : double.NegativeInfinity;
                psds[i].Value = powers[i].Value - 10 * Math.Log10(integ);
                if (i >= n) continue;
                total += Math.Pow(10, powers[i].Value / 10);
                bw += integ;
                if (max < 0 || powers[i].Value > powers[max].Value) max = i;
                if (CarrierSubblockIndex(i) == 2 && (max2 < 0 || powers[i].Value > powers[max2].Value)) max2 = i;
            }
            ((IAmplitudeParameter)d["CarrierTotalPower"]).Value = 10 * Math.Log10(total);
            ((IFrequencyParameter)d["CarrierTotalPsdBandwidth"]).Value = bw;
            ((IAmplitudeParameter)d["CarrierTotalPsd"]).Value = 10 * Math.Log10(total / bw);
            ((IIntParameter)d["MaxCarrierPowerIndex"]).Value = max;
            ((IIntParameter)d["MaxCarrierPowerIndexSB2"]).Value = max2;
            // The reference carrier(s) lead the result arrays: the left one at 0, the right one at 1.
            PowerRefType type = ReferenceType((PowerRefType)((IEnumParameter)d["PowerReferenceType"]).Value);
            int left = max, right = max;
            if (type == PowerRefType.Lr) { left = 0; right = n - 1; }
            else if (type == PowerRefType.MaxPowerInSubBlock) right = max2 < 0 ? max : max2;
            else if (type == PowerRefType.CarrierIndex) left = right = Math.Min(n, ((IIntParameter)d["CarrierIndex"]).Value) - 1;
            IDoubleParameterArray level = (IDoubleParameterArray)d["OffsetIntegLevel"], psd = (IDoubleParameterArray)d["OffsetPSD"], peak = (IDoubleParameterArray)d["OffsetMinMarginLevel"];
            int[] refs = { left, right };
            for (int k = 0; k < 2; k++) {
                double manual = ((IAmplitudeParameter)d["PowerReference"]).Value;
                level[k].Value = type == PowerRefType.ManualPower ? manual : powers[refs[k]].Value;
                psd[k].Value = psds[refs[k]].Value;
                double f = CarrierRefFreq.Value + CarrierFreqOffsetArray[refs[k]].Value, integ = CarrierSEMIntegBW(refs[k]);
                double at;
                peak[k].Value = PeakIn(dbm, start, span, f - integ / 2, f + integ / 2, out at);
            }
            ((IBooleanParameter)d["MeasResultsReady"]).Value = true;
        }

        /// <summary>The reference choice as this measurement reads it (the MSR menu names the same choices otherwise).</summary>
        protected virtual PowerRefType ReferenceType(PowerRefType type) { return type; }

        private static double PeakIn(double[] dbm, double start, double span, double lo, double hi, out double at) {
            double best = double.NaN, step = span / Math.Max(1, dbm.Length - 1);
            at = lo;
            for (int p = 0; p < dbm.Length; p++) {
                double f = start + step * p;
                if (f < lo || f > hi || dbm[p] <= best) continue;
                best = dbm[p];
                at = f;
            }
            return best;
        }

        private IFrequencyParameterArray Array(string name) { return (IFrequencyParameterArray)DataDictionary[name]; }

        public IIntParameter NumOfCarriers { get { return (IIntParameter)DataDictionary["NumOfCarriers"]; } }
        public IIntParameter SelectedCarrier { get { return (IIntParameter)DataDictionary["SelectedCarrier"]; } }
        public IFrequencyParameter CarrierRefFreq { get { return (IFrequencyParameter)DataDictionary["CarrierRefFreq"]; } }
        public IFrequencyParameterArray CarrierFreqOffsetArray { get { return Array("CarrierFreqOffsetArray"); } }
        public bool PsdVisible { get { return (RefType)((IEnumParameter)DataDictionary["MeasType"]).Value == RefType.PsdMask; } }

        public bool IsAllocationContiguous {
            get {
                IIntParameterArray sub = (IIntParameterArray)DataDictionary["CarrierSubblockArray"];
                for (int i = 0; i < NumOfCarriers.Value; i++)
                    if (sub[i].Value != 1) return false;
                return true;
            }
        }

        private double Edge(int subblock, int side) {
            double edge = double.NaN;
            for (int i = 0; i < NumOfCarriers.Value; i++) {
                if (subblock != 0 && CarrierSubblockIndex(i) != subblock) continue;
                double e = CarrierRefFreq.Value + CarrierFreqOffsetArray[i].Value + side * CarrierBW(i) / 2;
                if (double.IsNaN(edge) || side * e > side * edge) edge = e;
            }
            return edge;
        }

        public double McRFBW { get { return Edge(0, 1) - Edge(0, -1); } }
        public double McRFBWCenterFreq { get { return (Edge(0, 1) + Edge(0, -1)) / 2; } }
        public double CarrierBW(int carrier) { return Array("CarrierBWArray")[carrier].Value; }
        public string CarrierBWText(int carrier) { return Text(CarrierBW(carrier)); }
        public double CarrierSEMIntegBW(int carrier) { return Array("CarrierIntegBWArray")[carrier].Value; }
        public string CarrierSEMIntegBWText(int carrier) { return Text(CarrierSEMIntegBW(carrier)); }
        public string CarrierRRCFilterStateText(int carrier) { return "Off"; }
        public IBooleanParameterArray CarrierStateArray { get { return (IBooleanParameterArray)DataDictionary["CarrierStateArray"]; } }
        public int NumParameterSets { get { return 0; } }
        public IDataObject DemodLteBw(int paramSet) { return null; }
        public double CarrierFreq(int carrier) { return CarrierRefFreq.Value + CarrierFreqOffsetArray[carrier].Value; }
        public double CarrierChpIntegBw(int carrier) { return CarrierSEMIntegBW(carrier); }
        public string CarrierChpIntegBwText(int carrier) { return CarrierSEMIntegBWText(carrier); }
        public bool AggregatedChanBwSupported { get { return true; } }
        public bool PowerSummaryVisible { get { return true; } }
        public bool CarrierState(int carrier) { return carrier < NumOfCarriers.Value; }
        public string CarrierName(int carrier) { return "CC" + carrier; }
        public string CarrierAttributeAnnotation(int carrier) { return CarrierName(carrier); }
        public string CarrierRadioFormat(int carrier) { return "LTE"; }
        public string CarrierParamSetName(int carrier) { return CarrierBWText(carrier); }
        public string CarrierAbsFreqFormattedValue(int carrier) { return Text(CarrierRefFreq.Value + CarrierFreqOffsetArray[carrier].Value); }
        public int CarrierSubblockIndex(int carrier) { return ((IIntParameterArray)DataDictionary["CarrierSubblockArray"])[carrier].Value; }
        public double SubblockCenterFreq(int subblock) { return (Edge(subblock, 1) + Edge(subblock, -1)) / 2; }
        public double SubblockBw(int subblock) { return Edge(subblock, 1) - Edge(subblock, -1); }
        public double SubblockGap(int subblock) { return Math.Max(0, Edge(2, -1) - Edge(1, 1)); }
        public IFrequencyParameter RFBWCenterFrequencyParameter(IDataDictionary data) { return (IFrequencyParameter)data["LteAdvRFBWCenterFrequency"]; }

        private static string Text(double hz) {
            return NumericStringFormatter.ToFourDigitsString(hz) + " " + NumericStringFormatter.FreqUnitString(hz);
        }

        /// <summary>The selected carrier: its index from 0, read as a number or as the carrier choice (an enum value).</summary>
        private class CarrierSelection : IntParameter, IEnumParameter {
            public CarrierSelection(int carriers) : base("SelectedCarrier", 0, 0, carriers - 1) {
            }

            dynamic IEnumParameter.Value { get { return Value; } set { Value = (int)value; } }
            Type IEnumParameter.EnumType { get { return typeof(int); } }
            object IEnumParameter.DefaultValue { get { return DefaultValue; } set { DefaultValue = (int)value; } }
            object IEnumParameter.PreviousValue { get { return PreviousValue; } }
            EnumMemberInfoHashtable IEnumParameter.Members { get; set; }
            EnumMemberInfo IEnumParameter.GetEnumMemberInfo(object member) { return null; }
        }
    }
}
