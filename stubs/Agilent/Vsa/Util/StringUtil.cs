// Stand-in for the host's VSA number formatting: a value with an engineering prefix (k, M, G, m, u, n) on its unit, to a resolution or a number of digits.
using System;
using System.Globalization;

namespace Agilent.Vsa.Util {
    public static class StringUtil {
        /// <summary>Units that take no prefix (logarithmic ones).</summary>
        public static readonly string[] NoMpyUnit = new string[0];
        /// <summary>The prefixes a unit may take.</summary>
        public static readonly string[] AllMpyUnit = { "T", "G", "M", "k", "", "m", "u", "n", "p" };

        private static readonly int[] Exponents = { 12, 9, 6, 3, 0, -3, -6, -9, -12 };

        /// <summary>The value with a prefixed unit, rounded to the resolution (0: none), in at most width characters.</summary>
        public static string Format_Decimal(double value, double resolution, string unit, int width) {
            if (resolution > 0) value = Math.Round(value / resolution) * resolution;
            string text = Format_Decimal(value, 0, AllMpyUnit, unit, 9);
            return text.Length > width ? text.Substring(0, width) : text;
        }

        /// <summary>The value to digits significant digits with the largest prefix of units that keeps it at least 1.</summary>
        public static string Format_Decimal(double value, double resolution, string[] units, string unit, int digits) {
            if (resolution > 0) value = Math.Round(value / resolution) * resolution;
            string prefix = "";
            double scaled = value;
            if (units != null && units.Length > 0 && value != 0 && !double.IsNaN(value) && !double.IsInfinity(value)) {
                for (int i = 0; i < AllMpyUnit.Length; i++) {
                    if (Array.IndexOf(units, AllMpyUnit[i]) < 0) continue;
                    double s = value / Math.Pow(10, Exponents[i]);
                    if (Math.Abs(s) >= 1 || i == AllMpyUnit.Length - 1) {
                        prefix = AllMpyUnit[i];
                        scaled = s;
                        break;
                    }
                }
            }
            return scaled.ToString("G" + Math.Max(1, digits), CultureInfo.InvariantCulture) + " " + prefix + unit;
        }
    }
}
