// Stand-in for the host's state helpers: a value written with a given number of decimals.
using System.Globalization;

namespace Agilent.SA.Measurements {
    public static class StateHelpersBase {
        public static string DisplayNDecimal(double value, int decimals) {
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }
    }
}
