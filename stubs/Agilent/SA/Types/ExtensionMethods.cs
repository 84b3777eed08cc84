// Stand-in for the host's type helpers as code names them by class (ExtensionMethods.SafeGet): the same typed read as HashtableExtensions.
using System.Collections;

namespace Agilent.SA.Types {
    public static class ExtensionMethods {
        public static T SafeGet<T>(Hashtable table, string key) {
            return HashtableExtensions.SafeGet<T>(table, key);
        }
    }
}
