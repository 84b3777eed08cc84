// Stand-in for the host's Precision: the total and decimal digits a number is entered and shown with.
namespace Keysight.SA.Data {
    public class Precision {
        public Precision(int digits, int decimals) {
            Digits = digits;
            Decimals = decimals;
        }

        public int Digits { get; private set; }
        public int Decimals { get; private set; }
    }
}
