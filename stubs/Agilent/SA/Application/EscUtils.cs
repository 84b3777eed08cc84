// Stand-in for the host's external source control utilities: the source options are not licensed, and selecting a source does nothing.
using Agilent.SA.Utils;

namespace Agilent.SA.Application {
    public static class EscUtils {
        public static bool EscLicensed { get { return LicenseUtil.IsFeatureLicensed("ExternalSourceControl"); } }
        public static bool SweptTgLicensed { get { return LicenseUtil.IsFeatureLicensed("SweptTrackingGenerator"); } }
        public static bool SteppedTgLicensed { get { return LicenseUtil.IsFeatureLicensed("SteppedTrackingGenerator"); } }

        /// <summary>Picks the source highlighted in the source list; with no licensed source there is none to pick.</summary>
        public static void SelectSource() {
        }
    }
}
