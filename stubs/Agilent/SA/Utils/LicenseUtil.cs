// Stand-in for the host's licence utility: asks the licence handler, which refuses every feature.
using Agilent.SA.LicenseHandlerInterfaces;

namespace Agilent.SA.Utils {
    public static class LicenseUtil {
        public static ProductFamily InstrumentProductFamily {
            get { return ProductFamilyEnum.SA; }
        }

        /// <summary>Whether the instrument allows starting other programs (such as the connection expert); never here.</summary>
        public static bool IsLaunchingProgramsAllowed { get { return false; } }

        public static bool IsFeatureLicensed(string feature) {
            return LicenseHandlerHelper.GetLicenseHandler().GetLicenseInfo(feature).State;
        }

        public static bool IsAnyFeatureLicensed(string[] features) {
            foreach (string f in features)
                if (IsFeatureLicensed(f)) return true;
            return false;
        }
    }
}
