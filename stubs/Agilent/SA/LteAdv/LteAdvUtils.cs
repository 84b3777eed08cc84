// Stand-in for the host's LTE-Advanced licence helper: no feature is ever licensed here.
using Agilent.SA.LogicalLicenseInterfaces;

namespace Agilent.SA.LteAdv {
    public static class LteAdvUtils {
        public static bool CheckEnhancedLicense(FddLteAdvType feature) { return false; }
        public static bool CheckEnhancedLicense(TddLteAdvType feature) { return false; }
    }
}
