// Stand-in for the host's GMSK phase and frequency error constants: the capture's sample rate (ten samples a GSM symbol).
namespace Agilent.SA.MAC {
    public static class Pfer {
        public const double SYMBOL_RATE = 1625000.0 / 6.0;
        public const double DEFAULT_SAMPLING_RATE = SYMBOL_RATE * 10;
    }
}
