// Stand-in for the host's EMI helpers: which Y axis units are antenna (field strength) units.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class EmiUtilities {
        /// <summary>The first and last point of a limit line that lie within the scan's ranges.</summary>
        public static int[] CalculateDisplayRegion(FrequencyScan.FreqScanMeasurement meas, int limit) {
            FrequencyScan.FreqScanLimit line = meas.LimitHandler[limit];
            FrequencyScan.FreqScanResultTraceHolder h = meas.ResultTraceHolder;
            double start = double.MaxValue, stop = double.MinValue;
            for (int i = 0; h.RangeStartFreq != null && i < h.RangeStartFreq.Length; i++) {
                start = System.Math.Min(start, System.Math.Min(h.RangeStartFreq[i], h.RangeStopFreq[i]));
                stop = System.Math.Max(stop, System.Math.Max(h.RangeStartFreq[i], h.RangeStopFreq[i]));
            }
            int first = -1, last = -1;
            for (int i = 0; i < line.TraceLength; i++) {
                if (line.X[i] < start || line.X[i] > stop) continue;
                if (first < 0) first = i;
                last = i;
            }
            return new[] { first, last };
        }

        /// <summary>The first and last point of a limit line inside the IF monitor's span.</summary>
        public static int[] CalculateDisplayRegion(IFMonitorSpectrum.MonitorSpectrumMeasurement meas, int limit) {
            FrequencyScan.FreqScanLimit line = meas.LimitHandler[limit];
            double cf = meas.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI").Value;
            double half = meas.DataDictionary.SafeGet<IFrequencyParameter>("Span").Value / 2;
            int first = -1, last = -1;
            for (int i = 0; i < line.TraceLength; i++) {
                if (line.X[i] < cf - half || line.X[i] > cf + half) continue;
                if (first < 0) first = i;
                last = i;
            }
            return new[] { first, last };
        }

        /// <summary>A delta to a limit line (or an amplitude correction) as text in dB.</summary>
        public static string GetLDeltaOrAmcorString(double delta, object unit, bool amcor) {
            if (double.IsNaN(delta)) return "---";
            return delta.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB";
        }

        /// <summary>A formatted log value without its unit ("-10.00 dBm" gives "-10.00"), as a grid label shows it.</summary>
        public static string TruncateYLogUnit(string formatted) {
            string s = (formatted ?? string.Empty).Trim();
            int space = s.IndexOf(' ');
            return space < 0 ? s : s.Substring(0, space);
        }

        /// <summary>The graph's Y unit for an amplitude unit (named alike; dBm when none is).</summary>
        public static Agilent.SA.Types.YUnitType GetYUnitType(object unit) {
            IEnumParameter parameter = unit as IEnumParameter;
            return new Agilent.SA.Graph.YUnitConversion().ConvertToYUnitType(parameter != null ? parameter.Value : unit);
        }

        /// <summary>True when the unit is a field strength (per meter, or a flux density), which only an antenna correction gives.</summary>
        public static bool IsAntennaUnit(IAmplitudeUnitParameter unit) {
            switch ((AntennaAmplitudeUnit)unit.Value) {
                case AntennaAmplitudeUnit.DecibelMicrovoltPerMeter: case AntennaAmplitudeUnit.DecibelMicroamperePerMeter:
                case AntennaAmplitudeUnit.DecibelpicoTesla: case AntennaAmplitudeUnit.DecibelGauss: case AntennaAmplitudeUnit.dBuA_Antenna:
                    return true;
                default:
                    return false;
            }
        }
    }
}
