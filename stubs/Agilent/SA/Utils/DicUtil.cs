// Stand-in for the host's dictionary helper: SafeBind gives the named entry when it is of the type asked for, else null.
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Utils {
    public static class DicUtil {
        public static object SafeBind(IDataDictionary data, string name, Type type) {
            object value = data == null || !data.Contains(name) ? null : data[name];
            return value != null && type.IsInstanceOfType(value) ? value : null;
        }
    }
}
