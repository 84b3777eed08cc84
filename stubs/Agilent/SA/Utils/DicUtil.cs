// Stand-in for the host's data dictionary helpers: binds a key to an entry of the dictionary by name and type.
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Utils {
    public static class DicUtil {
        /// <summary>The entry named name when it is of the given type; null when it is missing or of another type.</summary>
        public static object SafeBind(IDataDictionary data, string name, Type type) {
            object value = data == null ? null : data[name];
            return value != null && type.IsInstanceOfType(value) ? value : null;
        }
    }
}
