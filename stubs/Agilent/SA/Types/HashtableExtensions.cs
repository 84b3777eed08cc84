// Stand-in for the host's Hashtable helper: SafeGet on a table such as the platform database, like IDataDictionary.SafeGet.
using System.Collections;

namespace Agilent.SA.Types {
    public static class HashtableExtensions {
        /// <summary>The entry as T; default(T) when it is missing or of another type.</summary>
        public static T SafeGet<T>(this Hashtable table, string key) {
            object value = table != null && key != null ? table[key] : null;
            return value is T ? (T)value : default(T);
        }

        /// <summary>The entry as T, or the given default when it is missing or of another type.</summary>
        public static T SafeGet<T>(this Hashtable table, string key, T defaultValue) {
            object value = table != null && key != null ? table[key] : null;
            return value is T ? (T)value : defaultValue;
        }

        /// <summary>As SafeGet with a default; quiet only tells that a missing entry is expected.</summary>
        public static T SafeGet<T>(this Hashtable table, string key, T defaultValue, bool quiet) {
            return table.SafeGet(key, defaultValue);
        }
    }
}
