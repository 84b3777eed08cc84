// Stand-in for the host's LTE-Advanced licence checks of the modulation analysis: never licensed here.
namespace Agilent.SA.Measurements.LteAdvEvm {
    public static class LteAdvEvmParamsChecker {
        public static bool IsLteAdvLicensed(bool tddMode) { return false; }
        public static bool IsLteEhancedBLicensed(bool tddMode) { return false; }
    }
}
