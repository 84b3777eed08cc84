// Stand-in for the host's MSR carrier configuration parameters: the names the MSR carrier setup
// panels read (carrier count, reference frequency, selected carrier from 1, each carrier's measure
// flag, offset, radio format with its parameter set, allocation, presets) and each radio format's
// parameter sets. A carrier's format and parameter set follow its combined choice.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.Msr {
    internal static class MsrCarrierParameters {
        private static readonly string[] Formats = { "LteFdd", "Wcdma", "Gsm", "Cdma2k", "Evdo", "LteTdd", "Tdscdma" };

        /// <summary>Adds the names the dictionary misses, for max carriers; arrays already there are kept.</summary>
        internal static void Fill(IDataDictionary d, int max) {
            if (!d.Contains("NumOfCarriers")) Int(d, "NumOfCarriers", 1, 1, max);
            if (!d.Contains("CarrierRefFreq")) Freq(d, "CarrierRefFreq", 1e9, MinFrequency, MaxFrequency);
            if (!d.Contains("SelectCarrier")) Int(d, "SelectCarrier", 1, 1, max);
            if (!d.Contains("MeasureCarrier")) d["MeasureCarrier"] = new BooleanParameterArray("MeasureCarrier", max, true);
            if (!d.Contains("CarrierFreqOffset")) d["CarrierFreqOffset"] = new FrequencyParameterArray("CarrierFreqOffset", max, 0, -1e9, 1e9);
            Enum(d, "CarrierAllocation", CarrierAllocationType.Contiguous);
            Enum(d, "MsrCarrierFreqType", CarrierFreqType.Offset);
            Enum(d, "CarrierConfigPreset", CarrierConfigPreset.Custom_Uplink);
            Freq(d, "MaxBsRfBw", 20e6, 0, 1e9);
            Int(d, "AllocationBreakPoint", 1, 1, max);
            EnumParameterArray formats = new EnumParameterArray("CarrierRadioFormat", max, typeof(MsrRadioFormat), MsrRadioFormat.Wcdma);
            EnumParameterArray choices = new EnumParameterArray("CarrierRadioFormatAndSet", max, typeof(MsrRadioFormatAndPSet), MsrRadioFormatAndPSet.WcdmaP1);
            d["CarrierRadioFormat"] = formats;
            d["CarrierRadioFormatAndSet"] = choices;
            foreach (string format in Formats) {
                d[format + "FormatParamSet"] = new EnumParameterArray(format + "FormatParamSet", max, typeof(MsrFormatParamSet), MsrFormatParamSet.Pset1);
                for (int set = 1; set <= 3; set++) {
                    DataDictionary paramSet = new DataDictionary(format + "ParamSet" + set);
                    Str(paramSet, "ParamSetName", format + " " + set);
                    Enum(paramSet, "DemodLTEBW", LteBWType.Bw20MHz);
                    d[format + "ParamSet" + set] = paramSet;
                }
            }
            for (int i = 0; i < max; i++) {
                IParameter choice = choices[i], format = formats[i];
                int carrier = i;
                choice.AfterValueChanged += (s, e) => {
                    MsrRadioFormatAndPSet value = (MsrRadioFormatAndPSet)choice.Value;
                    MsrRadioFormat f = MsrUtils.GetRadioFormat(value);
                    format.Value = f;
                    IEnumParameterArray sets = d.SafeGet<IEnumParameterArray>(f + "FormatParamSet");
                    if (sets != null) sets[carrier].Value = MsrUtils.GetParamSet(value);
                };
            }
        }
    }
}
