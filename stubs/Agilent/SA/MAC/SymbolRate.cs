// Stand-in for the host's W-CDMA symbol rates (symbols a second) that a display names.
namespace Agilent.SA.MAC {
    public static class SymbolRate {
        public const int SR_7500 = 7500;
    }
}
