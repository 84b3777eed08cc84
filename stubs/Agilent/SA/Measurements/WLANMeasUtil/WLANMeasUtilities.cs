// Stand-in for the host's WLAN licence helper: no WLAN feature is licensed here.
namespace Agilent.SA.Measurements.WLANMeasUtil {
    public static class WLANMeasUtilities {
        /// <summary>Whether the feature is licensed: always false (licence checks stay in force).</summary>
        public static bool CheckWLANLicense(Agilent.SA.LogicalLicenseInterfaces.WLANType feature) {
            return false;
        }
    }
}
