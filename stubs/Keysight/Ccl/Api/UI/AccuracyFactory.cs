// Stand-in for the host's AccuracyFactory: fixed (digits after the point), relative or complex (significant digits) accuracies.
using System.Globalization;
using Keysight.SA.Data;

namespace Keysight.Ccl.Api.UI {
    public static class AccuracyFactory {
        public static IAccuracy Fixed(int decimals) { return new FormatAccuracy("F" + decimals); }

        public static IAccuracy Relative(int digits) { return new FormatAccuracy("G" + digits); }

        /// <summary>Up to the given significant digits; the fewest decimals are not kept here.</summary>
        public static IAccuracy Complex(int digits, int decimals) { return Relative(digits); }

        private class FormatAccuracy : Accuracy {
            private readonly string _format;

            public FormatAccuracy(string format) { _format = format; }

            public override string Format(double value) { return value.ToString(_format, CultureInfo.InvariantCulture); }
        }
    }
}
