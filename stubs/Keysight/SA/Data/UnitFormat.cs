// Stand-in helper of the host's parameters: writes a number with its unit ("1.5 GHz", "10 ms", "-10 dBm").
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Keysight.SA.Data {
    public static class UnitFormat {
        private static readonly string[] Prefixes = { "p", "n", "u", "m", "", "k", "M", "G", "T" };

        // "{0:A4}Hz": the value with an engineering prefix and 4 decimals (trailing zeros dropped), then the unit; other formats go to
        // string.Format with the value as its own type (an integer's "{0:D}").
        public static string FormatWith(string format, object value) {
            Match m = Regex.Match(format, @"^\{0:A(\d+)\}\s*(.*)$");
            if (!m.Success) return string.Format(CultureInfo.InvariantCulture, format, value);
            int decimals = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            return Engineering(Convert.ToDouble(value, CultureInfo.InvariantCulture), m.Groups[2].Value, "0." + new string('#', decimals));
        }

        public static string Format(double value, string unit) {
            if (string.IsNullOrEmpty(unit)) return value.ToString("G6", CultureInfo.InvariantCulture);
            if (unit != "Hz" && unit != "s") return value.ToString("0.00", CultureInfo.InvariantCulture) + " " + unit;
            return Engineering(value, unit, "0.######");
        }

        private static string Engineering(double value, string unit, string numberFormat) {
            int exp = value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3);
            exp = Math.Max(-4, Math.Min(4, exp));
            double scaled = value / Math.Pow(1000, exp);
            return scaled.ToString(numberFormat, CultureInfo.InvariantCulture) + " " + Prefixes[exp + 4] + unit;
        }
    }
}
