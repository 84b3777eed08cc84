// Stand-in for the engine's analog demod licence checks: no option is licensed here.
namespace Agilent.SA.Measurements.ADemod {
    public static class LicenseUtils {
        /// <summary>Option AFP (audio filters, attack view, marker table): never licensed in the stand-in.</summary>
        public static bool IsOptionAFPLicensed { get { return false; } }
    }
}
