// Stand-in for the host's data dictionary helper: an entry of the dictionary as the given type, or null.
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Utils {
    public static class DicUtil {
        public static object SafeBind(IDataDictionary data, string name, Type type) {
            return data == null ? null : data.SafeBind(name, type);
        }
    }
}
