// Stand-in for the host's AccuracyFactory: fixed (digits after the point) or relative (significant digits) accuracies.
using System.Globalization;

namespace Keysight.SA.Data {
    public static class AccuracyFactory {
        public static IAccuracy Fixed(int decimals) { return new FormatAccuracy("F" + decimals); }

        public static IAccuracy Relative(int digits) { return new FormatAccuracy("G" + digits); }

        private class FormatAccuracy : Keysight.Ccl.Api.UI.Accuracy {
            private readonly string _format;

            public FormatAccuracy(string format) { _format = format; }

            public override string Format(double value) { return value.ToString(_format, CultureInfo.InvariantCulture); }
        }
    }
}
