// Stand-in for the GSM mode's monitor spectrum measurement: the monitor spectrum with the GSM radio
// settings (channel, band, base station type, burst type, training sequence) that the GSM screens read.
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.MonitorSpectrum {
    public class GsmMonitorSpecMeasurement : MonitorSpecMeasurement {
        public GsmMonitorSpecMeasurement() {
            IDataDictionary d = DataDictionary;
            FillRadio(d);
            foreach (string gain in new[] { "ExtGainBtsDb", "ExtGainMsDb", "ExtGainPreampDb" })
                if (!d.Contains(gain)) Rel(d, gain, 0, -100, 100);
            GpsaParameters.RememberPresets(d);
        }

        /// <summary>The GSM radio settings the GSM measurement bar reads: channel, band, base station and burst type, training sequence.</summary>
        public static void FillRadio(IDataDictionary d) {
            Int(d, "ARFCN", 1, 0, 1023);
            Enum(d, "RadioBand", GsmRadioBand.Pgsm);
            Enum(d, "BTSType", GsmBtsType.Macro);
            Enum(d, "BurstType", GsmBurstType.Normal);
            Int(d, "TSC", 0, 0, 7);
            Bool(d, "TSCStateAutoDet", true);
        }
    }
}
