// Stand-in for the host's VSA dictionary helpers: the key of one element of a per-trace or per-marker setting.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.VSA {
    public static class MeasUtil {
        /// <summary>The key of element index0 (0-based) of the setting name.</summary>
        public static string KeyArray(string name, int index0) {
            return name + "[" + index0 + "]";
        }

        /// <summary>The keys of elements 0 to count - 1 of the setting name (one per trace).</summary>
        public static string[] Keys(string name, int count) {
            string[] keys = new string[count];
            for (int i = 0; i < count; i++) keys[i] = KeyArray(name, i);
            return keys;
        }

        /// <summary>Element index1 (1-based) of the setting name.</summary>
        public static Keysight.SA.Data.IParameter StateIndex1(IDataDictionary data, string name, int index1) {
            return data[KeyArray(name, index1 - 1)] as Keysight.SA.Data.IParameter;
        }

        /// <summary>The element index (0-based) a key made by KeyArray, or an array element's key, names; -1 for another key.</summary>
        public static int KeyTrace(string key) {
            if (key == null) return -1;
            int open = key.LastIndexOf('['), close = key.LastIndexOf(']');
            int index;
            if (open >= 0 && close > open) return int.TryParse(key.Substring(open + 1, close - open - 1), out index) ? index : -1;
            // An element of a parameter array has its index as its key.
            return int.TryParse(key, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out index) ? index : -1;
        }

        /// <summary>The action of element index1 (1-based) of the action name.</summary>
        public static VsaImmediateAction StateActionIndex1(IDataDictionary data, string name, int index1) {
            return data[KeyArray(name, index1 - 1)] as VsaImmediateAction;
        }
    }
}
