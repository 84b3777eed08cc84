// Stand-in for the host's NumericStringFormatter: numbers as short display texts (a frequency scaled to
// Hz, kHz, MHz or GHz with its unit given apart; four significant digits).
using System;
using System.Globalization;

namespace Agilent.SA.Measurements {
    public static class NumericStringFormatter {
        private static double Scale(double hz) {
            double a = Math.Abs(hz);
            return a >= 1e9 ? 1e9 : a >= 1e6 ? 1e6 : a >= 1e3 ? 1e3 : 1;
        }

        /// <summary>The unit the frequency is shown in (its number from DoubleToFrequencyString).</summary>
        public static string FreqUnitString(double hz) {
            double s = Scale(hz);
            return s == 1e9 ? "GHz" : s == 1e6 ? "MHz" : s == 1e3 ? "kHz" : "Hz";
        }

        /// <summary>The same unit; the flag (the full unit name) is what this stand-in always gives.</summary>
        public static string FreqUnitString(double hz, bool fullName) {
            return FreqUnitString(hz);
        }

        /// <summary>The frequency's number in the unit FreqUnitString names.</summary>
        public static string DoubleToFrequencyString(double hz) {
            return (hz / Scale(hz)).ToString("0.######", CultureInfo.InvariantCulture);
        }

        /// <summary>The same with a fixed count of decimals, with or without the trailing zeros.</summary>
        public static string DoubleToFrequencyString(double hz, int decimals, bool keepZeros) {
            string format = keepZeros ? "F" + decimals : "0." + new string('#', Math.Max(decimals, 1));
            return (hz / Scale(hz)).ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>How many digits a frequency's number keeps.</summary>
        public enum DigitRule {
            threeDigits,
            noTrailingZeros,
        }

        /// <summary>The frequency's number with three decimals, or with no trailing zeros.</summary>
        public static string DoubleToFrequencyString(double hz, DigitRule rule, bool keepZeros) {
            return rule == DigitRule.threeDigits ? DoubleToFrequencyString(hz, 3, keepZeros) : DoubleToFrequencyString(hz);
        }

        /// <summary>The time's number in the unit TimeUnitString names.</summary>
        public static string DoubleToTimeString(double seconds) {
            return (seconds / (TimeUnitString(seconds) == "ks" ? 1e3 : 1)).ToString("0.######", CultureInfo.InvariantCulture);
        }

        /// <summary>A frequency's number, four significant digits, in the unit FreqUnitString names.</summary>
        public static string ToFourDigitsString(double hz) {
            return (hz / Scale(hz)).ToString("G4", CultureInfo.InvariantCulture);
        }

        /// <summary>Four significant digits: of a frequency in its unit (scaled), or of a plain number.</summary>
        public static string ToFourDigitsString(double value, bool frequency) {
            return frequency ? ToFourDigitsString(value) : value.ToString("G4", CultureInfo.InvariantCulture);
        }

        /// <summary>Four significant digits, in the unit FreqUnitString names (powers and levels stay as they are); NaN shows as "---" (or "NaN" when not handled).</summary>
        public static string ToFourDigitsStringWithNanHandling(this double value, bool handleNan = true) {
            if (double.IsNaN(value))
                return handleNan ? "---" : "NaN";
            return ToFourDigitsString(value);
        }

        /// <summary>A frequency's four significant digits in its unit, with the unit's name when withUnit.</summary>
        public static string ToFrequencyFourDigitsString(this double hz, bool withUnit = true) {
            return double.IsNaN(hz) ? "---" : ToFourDigitsString(hz) + (withUnit ? " " + FreqUnitString(hz) : "");
        }

        /// <summary>The given count of significant digits, scaled to the frequency unit FreqUnitString names or as the plain value.</summary>
        public static string ToDigitsString(double value, int digits, bool scaled) {
            return (scaled ? value / Scale(value) : value).ToString("G" + Math.Max(1, digits), CultureInfo.InvariantCulture);
        }

        /// <summary>The unit of a time whose number ToFourDigitsString gives: seconds (kiloseconds from 1000 s).</summary>
        public static string TimeUnitString(double seconds) {
            return Scale(seconds) == 1e3 ? "ks" : "s";
        }
    }
}
