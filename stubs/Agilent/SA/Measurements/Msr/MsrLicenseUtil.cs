// Stand-in for the host's MsrLicenseUtil: whether each radio format of the multi-standard radio mode is licensed; never, here.
namespace Agilent.SA.Measurements.Msr {
    public static class MsrLicenseUtil {
        public static bool IsCdma2kLicensed { get { return false; } }
        public static bool IsEvdoLicensed { get { return false; } }
        public static bool IsGsmLicensed { get { return false; } }
        public static bool IsLteFddLicensed { get { return false; } }
        public static bool IsLteTddLicensed { get { return false; } }
        public static bool IsTdscdmaLicensed { get { return false; } }
        public static bool IsWcdmaLicensed { get { return false; } }
    }
}
