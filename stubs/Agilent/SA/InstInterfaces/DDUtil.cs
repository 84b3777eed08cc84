// Stand-in for the host's data dictionary helper: an entry that must be there (else an error naming it), and the values of entries.
using System;
using System.Globalization;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public static class DDUtil {
        public static object NullCheck(this IDataDictionary data, string name) {
            object entry = data == null ? null : data[name];
            if (entry == null)
                throw new ArgumentException("no entry named " + name + " in the data dictionary");
            return entry;
        }

        private static object Value(IDataDictionary data, string name) {
            object entry = NullCheck(data, name);
            IDataObject d = entry as IDataObject;
            return d != null ? d.Value : entry;
        }

        public static bool ExtractBoolVal(this IDataDictionary data, string name) { return Convert.ToBoolean(Value(data, name), CultureInfo.InvariantCulture); }
        public static double ExtractDoubleVal(IDataDictionary data, string name) { return Convert.ToDouble(Value(data, name), CultureInfo.InvariantCulture); }
        public static int ExtractIntVal(IDataDictionary data, string name) { return Convert.ToInt32(Value(data, name), CultureInfo.InvariantCulture); }
        public static object ExtractEnumVal(IDataDictionary data, string name) { return Value(data, name); }
    }
}
