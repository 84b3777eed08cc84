// Stand-in for the host's WLAN spectrum emission mask measurement: the SEM of a WLAN signal with the WLAN radio
// standard, the mask standard its limit keys name, and for the two-segment (80+80 MHz) standards the two segments'
// carrier frequencies and the channel power measured in 80 MHz around each.
using Agilent.SA.MAC.Sem;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem {
    public class WlanSemMeasurement : SemMeasurement {
        public enum WLANLimitStandard {
            IEEE,
            ClassA,
            ClassB,
            ClassC,
            ClassD,
            SCH_1_2,
            SCH_1_2_2,
            SCH_4,
        }

        public WlanSemMeasurement() : base(MeasMode.Wlan) {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Enum(d, "WLANRadioStd", WLANRadioStandard.IEEE802_11a);
            GpsaParameters.Enum(d, "LimitStandard", WLANLimitStandard.IEEE);
            GpsaParameters.Bool(d, "IsAutoLevelingRequired", false);
            GpsaParameters.Bool(d, "IsDialogBoxPopUpDuringLeveling", false);
            double center = ((IFrequencyParameter)d["Center Frequency"]).Value;
            GpsaParameters.Freq(d, "CarrierFreqSegment1", center - 40e6, 0, 50e9);
            GpsaParameters.Freq(d, "CarrierFreqSegment2", center + 40e6, 0, 50e9);
            GpsaParameters.Amp(d, "WlanTwo80MChanPowerSegment1", double.NaN, -1000, 1000);
            GpsaParameters.Amp(d, "WlanTwo80MChanPowerSegment2", double.NaN, -1000, 1000);
            for (int i = 1; i <= 2; i++) ((IParameter)d["CarrierFreqSegment" + i]).AfterValueChanged += (s, e) => Compute();
            RememberPresets();
            Compute();
        }

        protected override bool IsResult(string name) {
            return base.IsResult(name) || name.StartsWith("WlanTwo80MChanPower", System.StringComparison.Ordinal);
        }

        protected override void ComputeResults(double[] dbm, double start, double span) {
            base.ComputeResults(dbm, start, span);
            IDataDictionary d = DataDictionary;
            if (d["CarrierFreqSegment1"] == null) return;
            for (int i = 1; i <= 2; i++) {
                double c = ((IFrequencyParameter)d["CarrierFreqSegment" + i]).Value;
                ((IAmplitudeParameter)d["WlanTwo80MChanPowerSegment" + i]).Value = BandPower(dbm, start, span, c - 40e6, c + 40e6);
            }
        }
    }
}
