// Stand-in helper of the host's soft keys: shows a bound parameter's value as text and parses what the user enters.
using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    internal static class ParameterText {
        private static readonly Regex Entry = new Regex(@"^\s*([-+]?(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?)\s*([A-Za-z\u00b5%]*)\s*$");

        /// <summary>The value of a parameter as the key shows it: with its unit, or the choice's name.</summary>
        public static string Format(object parameter) {
            if (parameter == null) return "";
            IParameter p = parameter as IParameter;
            if (p != null) {
                string s = p.FormattedValue;
                if (!string.IsNullOrEmpty(s)) return s;
            }
            IDataObject d = parameter as IDataObject;
            if (d != null) return d.Value == null ? "" : Convert.ToString(d.Value, CultureInfo.InvariantCulture);
            return "";
        }

        public static bool Same(object a, object b) {
            if (a == null || b == null) return false;
            if (b is EnumValue) b = ((EnumValue)b).Member;
            if (a.Equals(b)) return true;
            if (a is Enum || b is Enum) {
                try {
                    return Convert.ToInt64(a, CultureInfo.InvariantCulture) == Convert.ToInt64(b, CultureInfo.InvariantCulture)
                        && (!(a is Enum) || !(b is Enum) || a.GetType() == b.GetType());
                } catch (InvalidCastException) {
                    return false;
                } catch (FormatException) {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Parses "1 GHz", "1e9", "-10 dBm", "10 ms", "3 MHz": a number and an optional unit whose
        /// prefix (G, M, k, m, u, n, p) scales a Hz, s, V, A or W value; dB units are taken as given.
        /// </summary>
        public static bool TryParse(string text, out double value) {
            value = 0;
            if (text == null) return false;
            Match m = Entry.Match(text);
            if (!m.Success) return false;
            if (!double.TryParse(m.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return false;
            string unit = m.Groups[2].Value;
            if (unit.Length == 0 || unit.StartsWith("dB", StringComparison.OrdinalIgnoreCase) || unit == "%") return true;
            string lower = unit.ToLowerInvariant();
            string[] bases = { "hz", "s", "sec", "v", "a", "w" };
            foreach (string b in bases) {
                if (!lower.EndsWith(b)) continue;
                string prefix = unit.Substring(0, unit.Length - b.Length);
                if (prefix.Length == 0) return true;
                if (prefix.Length != 1) continue;
                double scale;
                if (!Scale(prefix[0], b == "hz", out scale)) return false;
                value *= scale;
                return true;
            }
            if (unit.Length == 1) {
                // A bare prefix such as "1 G" or "10 k".
                double scale;
                if (!Scale(unit[0], true, out scale)) return false;
                value *= scale;
                return true;
            }
            return false;
        }

        private static bool Scale(char prefix, bool frequency, out double scale) {
            switch (prefix) {
                case 'G': case 'g': scale = 1e9; return true;
                case 'M': scale = 1e6; return true;
                // A frequency is never entered in millihertz, so m means mega there.
                case 'm': scale = frequency ? 1e6 : 1e-3; return true;
                case 'k': case 'K': scale = 1e3; return true;
                case 'u': case 'U': case '\u00b5': scale = 1e-6; return true;
                case 'n': case 'N': scale = 1e-9; return true;
                case 'p': case 'P': scale = 1e-12; return true;
            }
            scale = 1;
            return false;
        }

        /// <summary>Writes text to a numeric, boolean, enum or string parameter; the parameter keeps its limits.</summary>
        public static void Write(object parameter, string text) {
            IDataObject d = parameter as IDataObject;
            if (d == null) throw new InvalidOperationException("The key has no parameter to enter a value into.");
            if (parameter is IStringParameter) {
                d.Value = text;
                return;
            }
            if (parameter is IBooleanParameter) {
                string t = text.Trim();
                bool on = t.Equals("on", StringComparison.OrdinalIgnoreCase) || t == "1" || t.Equals("true", StringComparison.OrdinalIgnoreCase);
                bool off = t.Equals("off", StringComparison.OrdinalIgnoreCase) || t == "0" || t.Equals("false", StringComparison.OrdinalIgnoreCase);
                if (!on && !off) throw new FormatException("Not an On/Off value: " + text);
                d.Value = on;
                return;
            }
            IEnumParameter e = parameter as IEnumParameter;
            if (e != null && e.EnumType != null) {
                d.Value = Enum.Parse(e.EnumType, text.Trim(), true);
                return;
            }
            double v;
            if (!TryParse(text, out v)) throw new FormatException("Not a value: " + text);
            if (parameter is IIntParameter) {
                d.Value = (int)System.Math.Round(v);
            } else {
                d.Value = v;
            }
        }
    }
}
