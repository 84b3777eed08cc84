// Stand-in for the host's data dictionary helper: looks a name up and hands the entry on when it is of the asked type.
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Utils {
    public static class DicUtil {
        /// <summary>The entry named <paramref name="name"/> when it is a <paramref name="type"/>; null when it is missing or of another type.</summary>
        public static object SafeBind(IDataDictionary data, string name, Type type) {
            object entry = data == null ? null : data[name];
            return entry != null && type.IsInstanceOfType(entry) ? entry : null;
        }

        public static object SafeBind(System.Collections.IDictionary data, string name, Type type) {
            object entry = data == null ? null : data[name];
            return entry != null && (type == null || type.IsInstanceOfType(entry)) ? entry : null;
        }
    }
}
