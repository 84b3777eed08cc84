// Stand-in for the host's FixedAccuracy: a display accuracy of a fixed number of decimals.
namespace Keysight.Ccl.Api.UI {
    public class FixedAccuracy : Accuracy {
        public FixedAccuracy(int fixedDigits) {
            FixedDigits = fixedDigits;
        }

        public int FixedDigits { get; private set; }

        public override string Format(double value) {
            return value.ToString("F" + FixedDigits, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
