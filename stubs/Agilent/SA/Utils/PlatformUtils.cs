// Stand-in for the host's platform database helpers.
using System.Collections;
using Agilent.SA.Types;

namespace Agilent.SA.Utils {
    public static class PlatformUtils {
        public static bool LOCanSweep(Hashtable platform) {
            return platform.SafeGet<bool>("LOCanSweep");
        }
    }
}
