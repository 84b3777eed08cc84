// Stand-in for the host's platform database helpers.
using System.Collections;
using Agilent.SA.Types;

namespace Agilent.SA.Utils {
    public static class PlatformUtils {
        public static bool LOCanSweep(Hashtable platform) {
            return platform.SafeGet<bool>("LOCanSweep");
        }

        /// <summary>Whether the instrument has the MIMO equalizer hardware (the platform database's "MEQ" entry).</summary>
        public static bool IsMEQHardwareCapabilityAvailable(Hashtable platform) {
            return platform.SafeGet<bool>("MEQ");
        }
    }
}
