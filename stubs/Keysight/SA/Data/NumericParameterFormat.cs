// Stand-in for the host's value formatting of a numeric parameter: "{0:A2}Hz" gives the value scaled to
// its SI prefix, a space and the prefixed unit ("120 kHz"); other formats are .NET composite formats.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Keysight.SA.Data {
    public static class NumericParameterFormat {
        public static string FormatValue(this INumericParameter parameter, string format) {
            double value = Convert.ToDouble(parameter.Value, CultureInfo.InvariantCulture);
            Match auto = Regex.Match(format ?? string.Empty, @"^\{0:A\d*\}(.*)$");
            if (!auto.Success)
                return string.Format(CultureInfo.InvariantCulture, format, value);
            double a = Math.Abs(value);
            double scale = a >= 1e9 ? 1e9 : a >= 1e6 ? 1e6 : a >= 1e3 ? 1e3 : 1;
            string prefix = scale == 1e9 ? "G" : scale == 1e6 ? "M" : scale == 1e3 ? "k" : string.Empty;
            return (value / scale).ToString("0.######", CultureInfo.InvariantCulture) + " " + prefix + auto.Groups[1].Value;
        }
    }
}
