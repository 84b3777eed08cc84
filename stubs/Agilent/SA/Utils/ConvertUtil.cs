// Stand-in for the host's conversion helpers: a value converted without throwing.
using System;
using System.Globalization;

namespace Agilent.SA.Utils {
    public static class ConvertUtil {
        /// <summary>The value as an int (rounded, and held within the int range); 0 when it is not a number.</summary>
        public static int SafeConvertToInt32(object value) {
            try {
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(d))
                    return 0;
                return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, Math.Round(d)));
            } catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) {
                return 0;
            }
        }
    }
}
