// Stand-in for the host's LTE-Advanced (FDD) power vs time measurement: the LTE one with its component
// carriers, the 70 us RMS trace, the off power rule and the automatic timing adjustment.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.LtePvT {
    public class LteAdvPvTMeasurement : LtePvTMeasurement {
        public LteAdvPvTMeasurement() : this("PVT", LteDuplexDivisionMode.Fdd) {
        }

        protected LteAdvPvTMeasurement(string measurementName, LteDuplexDivisionMode duplex) : base(measurementName, duplex) {
            IDataDictionary d = DataDictionary;
            LteDirection(d, LteLinkType.Uplink);
            Enum(d, "Current Component Carrier", LteAdvComponentCarrier.CC0);
            Enum(d, "TddConfigRelativeToComponentCarrier", LteAdvComponentCarrier.CC0);
            Int(d, "NumComponentCarriers", 1, 1, 5);
            Int(d, "Multi-Carrier Active CC Number", 1, 1, 5);
            d["MeasureCarrier"] = new BooleanParameterArray("MeasureCarrier", 5, true);
            d["ModeDemodLTEBW"] = new EnumParameterArray("ModeDemodLTEBW", 5, typeof(LteBWType), System.Enum.GetValues(typeof(LteBWType)).GetValue(0));
            Freq(d, "CarrierRefFreq", 1e9, 0, 26.5e9);
            Bool(d, "PVT_70usRMSTraceState", false);
            Enum(d, "PvT_Fast70usRMSPowerState", Fast70usRMSPower.Speed);
            Bool(d, "PvT_AutoTimingAdjust", true);
            foreach (string name in new[] { "PVT_EntireRf70usRMSTrace", "PVT_OffPowerLimitMaskLine" })
                d[name] = new SAListParameter<float>(name);
            RememberPresets();
            Measure();
        }

        /// <summary>The LTE results, then the envelope's power averaged (RMS) over the 70 us before each point and the off power limit (-85 dBm) across it.</summary>
        public override void Measure() {
            base.Measure();
            IDataDictionary d = DataDictionary;
            if (!d.Contains("PVT_OffPowerLimitMaskLine")) return;
            lock (SyncRoot) {
                double[] env = GetList("PVT_RfEnvelopeTrace"), rms = new double[env.Length], limit = new double[env.Length];
                int window = System.Math.Max(1, (int)System.Math.Round(70e-6 / ((ITimeParameter)d["PVT_SampleInterval"]).Value));
                double sum = 0;
                for (int i = 0; i < env.Length; i++) {
                    sum += System.Math.Pow(10, env[i] / 10);
                    if (i >= window) sum -= System.Math.Pow(10, env[i - window] / 10);
                    rms[i] = 10 * System.Math.Log10(System.Math.Max(1e-30, sum / System.Math.Min(i + 1, window)));
                    limit[i] = -85;
                }
                SetList("PVT_EntireRf70usRMSTrace", rms);
                SetList("PVT_OffPowerLimitMaskLine", limit);
            }
        }
    }
}
