// Stand-in for the host's phase noise licence checks: no option is licensed here.
namespace Agilent.SA.Measurements.PhaseNoiseUtils {
    public static class PhaseNoiseLicenseUtils {
        public static bool IsOptionAFPLicensed { get { return false; } }
        public static bool IsOptionBFPLicensed { get { return false; } }
        public static bool IsOptionCFPLicensed { get { return false; } }
    }
}
