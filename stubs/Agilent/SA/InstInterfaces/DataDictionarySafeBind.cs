// Stand-in for the host's SafeBind of a data dictionary: the named entry when it is of the asked type, else null.
using System;

namespace Agilent.SA.InstInterfaces {
    public static class DataDictionarySafeBind {
        public static object SafeBind(this IDataDictionary data, string name, Type type) {
            return Agilent.SA.Utils.DicUtil.SafeBind(data, name, type);
        }
    }
}
