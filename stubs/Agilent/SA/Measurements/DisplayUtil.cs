// Stand-in for the host's result text helpers: write a value into a result item of a metrics window in its format and unit
// ("---" for a value that is not a number, or not above the lowest valid value given).
using System.Globalization;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements {
    public static class DisplayUtil {
        public static void SetTextDisplayString(TextDisplay item, string text) {
            item.UseExternalFormat = true;
            item.FormatedString = text;
        }

        /// <summary>The text, the value it stands for kept as the item's value.</summary>
        public static void SetTextDisplayString(TextDisplay item, string text, double value) {
            item.Value = value;
            SetTextDisplayString(item, text);
        }

        public static void SetTextDisplayDoubleValue(TextDisplay item, double value, string format) {
            SetTextDisplayDoubleValue(item, value, format, double.NegativeInfinity);
        }

        public static void SetTextDisplayDoubleValue(TextDisplay item, double value, string format, double lowestValid) {
            item.Value = value;
            SetTextDisplayString(item, double.IsNaN(value) || value <= lowestValid ? "---"
                : value.ToString(format, CultureInfo.InvariantCulture) + (string.IsNullOrEmpty(item.Unit) ? "" : " " + item.Unit));
        }

        public static void SetTextDisplayFreqValue(TextDisplay item, double value, string format, double lowestValid) {
            item.Value = value;
            SetTextDisplayString(item, double.IsNaN(value) || value <= lowestValid ? "---" : value.ToString(format, CultureInfo.InvariantCulture) + " Hz");
        }

        /// <summary>A time in the prefix that keeps it between 1 and 1000 (0.125 µs is "125.000 ns").</summary>
        public static void SetTextDisplayTimeValue(TextDisplay item, double value, string format) {
            item.Value = value;
            string[] prefixes = { "s", "ms", "us", "ns", "ps" };
            int k = 0;
            double v = value;
            while (v != 0 && System.Math.Abs(v) < 1 && k < prefixes.Length - 1) {
                v *= 1000;
                k++;
            }
            SetTextDisplayString(item, double.IsNaN(value) ? "---" : v.ToString(format, CultureInfo.InvariantCulture) + " " + prefixes[k]);
        }

        /// <summary>The training sequence code detected, with the modulation it was found in.</summary>
        public static void SetTextDisplayTscValue(TextDisplay item, int tsc, string modScheme) {
            item.Value = tsc;
            SetTextDisplayString(item, tsc + (string.IsNullOrEmpty(modScheme) ? "" : " (" + modScheme + ")"));
        }
    }
}
