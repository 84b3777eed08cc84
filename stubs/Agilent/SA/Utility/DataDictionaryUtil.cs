// Stand-in for the host's data dictionary helper: a named entry of a dictionary, as the type asked for.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Utility {
    public static class DataDictionaryUtil {
        public static T SafeGet<T>(IDataDictionary dictionary, string name) {
            return dictionary.SafeGet<T>(name);
        }
    }
}
