// Stand-in helper of the host's parameters: writes a number with its unit ("1.5 GHz", "10 ms", "-10 dBm").
using System;
using System.Globalization;

namespace Keysight.SA.Data {
    public static class UnitFormat {
        private static readonly string[] Prefixes = { "p", "n", "u", "m", "", "k", "M", "G", "T" };

        public static string Format(double value, string unit) {
            if (string.IsNullOrEmpty(unit)) return value.ToString("G6", CultureInfo.InvariantCulture);
            if (unit != "Hz" && unit != "s") return value.ToString("0.00", CultureInfo.InvariantCulture) + " " + unit;
            int exp = value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3);
            exp = Math.Max(-4, Math.Min(4, exp));
            double scaled = value / Math.Pow(1000, exp);
            return scaled.ToString("0.######", CultureInfo.InvariantCulture) + " " + Prefixes[exp + 4] + unit;
        }
    }
}
