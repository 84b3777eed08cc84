// Stand-in for the host's WLAN MIMO demodulation parameter names (the per-channel result lists).
namespace Agilent.SA.Measurements.WlanEvmMimo {
    public static class NameStrings {
        public const string AvgPwrAvgChArray = "AvgPwrAvgChArray";
        public const string AvgPwrMaxChArray = "AvgPwrMaxChArray";
        public const string PkPwrAvgChArray = "PkPwrAvgChArray";
        public const string PkPwrMaxChArray = "PkPwrMaxChArray";
    }
}
