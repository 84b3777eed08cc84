// Stand-in for the host's peak table formatting: column headers, units and the text of each peak row (X scaled to a unit prefix, Y, delta to limit).
using System;
using System.Globalization;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class PeakTableStateHelpers {
        /// <summary>The unit prefix that fits the largest peak X: the scaler to divide by and the suffix.</summary>
        public static void GetXSuffix(IDataDictionary data, out double scaler, out string suffix, bool isFreqDomain) {
            double max = 0;
            IDoubleParameterArray xs = data["PeakListX"] as IDoubleParameterArray;
            if (xs != null)
                for (int i = 0; i < xs.Size; i++)
                    if (!double.IsNaN(xs[i].Value)) max = System.Math.Max(max, System.Math.Abs(xs[i].Value));
            string unit = isFreqDomain ? "Hz" : "s";
            double[] scalers = isFreqDomain ? new[] { 1e9, 1e6, 1e3, 1 } : new[] { 1, 1e-3, 1e-6, 1e-9 };
            string[] prefixes = isFreqDomain ? new[] { "G", "M", "k", "" } : new[] { "", "m", "u", "n" };
            scaler = scalers[scalers.Length - 1];
            suffix = prefixes[prefixes.Length - 1] + unit;
            for (int i = 0; i < scalers.Length; i++) {
                if (max >= scalers[i]) {
                    scaler = scalers[i];
                    suffix = prefixes[i] + unit;
                    break;
                }
            }
        }

        public static string GetXHeader(string suffix, bool isFreqDomain) {
            return (isFreqDomain ? "Frequency (" : "Time (") + suffix + ")";
        }

        /// <summary>Enough decimals to tell points of the trace apart at this scale.</summary>
        public static string GetXFormatString(IDataDictionary data, double scaler, double traceSpan) {
            IIntParameter points = data["Sweep Points"] as IIntParameter;
            double step = System.Math.Abs(traceSpan) / System.Math.Max(1, (points != null ? points.Value : 1001) - 1) / scaler;
            int decimals = step > 0 ? System.Math.Max(0, System.Math.Min(9, (int)System.Math.Ceiling(-System.Math.Log10(step)) + 1)) : 3;
            return "0." + new string('0', System.Math.Max(1, decimals));
        }

        public static string GetYUnit(IDataDictionary data, IAmplitudeParameter maxY) {
            IParameter unit = data["Y Axis Unit"] as IParameter;
            return "Amplitude (" + (unit != null ? unit.FormattedValue : "dBm") + ")";
        }

        public static string GetDeltaUnitString(IDataDictionary data) {
            return "dB";
        }

        public static string GetFinalXString(IDataDictionary data, int row, double scaler, string formatString, bool isFreqDomain) {
            double x = Row(data, "PeakListX", row);
            return double.IsNaN(x) ? string.Empty : (x / scaler).ToString(formatString, CultureInfo.InvariantCulture);
        }

        public static string GetFormattedYString(IDataDictionary data, int row, string header) {
            double y = Row(data, "PeakListY", row);
            return double.IsNaN(y) ? string.Empty : y.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>The distance to the chosen limit line, when delta to limit is on and the row has one.</summary>
        public static string GetFormattedDeltaString(IDataDictionary data, int row, string suffix) {
            IBooleanParameter on = data["DeltaToLimitOn"] as IBooleanParameter;
            double d = Row(data, "PeakListDeltaLimit", row);
            if (on == null || !on.Value || double.IsNaN(d)) return string.Empty;
            return d.ToString("0.00", CultureInfo.InvariantCulture) + suffix;
        }

        private static double Row(IDataDictionary data, string name, int row) {
            IDoubleParameterArray values = data[name] as IDoubleParameterArray;
            return values != null && row >= 0 && row < values.Size ? values[row].Value : double.NaN;
        }
    }
}
