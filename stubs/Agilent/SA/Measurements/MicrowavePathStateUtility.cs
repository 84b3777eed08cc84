// Stand-in for the host's microwave path rules: which input paths the analyzer has; the plain stand-in has only the standard path.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class MicrowavePathStateUtility {
        public static bool GetStdPathEnabled(IDataDictionary data) { return true; }
        public static bool GetLnpPathEnabled(IDataDictionary data) { return Implemented(data, MicrowavePathEnum.LowNoisePath); }
        public static bool GetMpbPathEnabled(IDataDictionary data) { return Implemented(data, MicrowavePathEnum.MicrowavePreselectorBypass); }
        public static bool GetFullPathEnabled(IDataDictionary data) { return Implemented(data, MicrowavePathEnum.FullBypass); }

        /// <summary>True when the low noise path bypasses the low band switch (never without that path).</summary>
        public static bool SetupLowBandSwitchBypass(IDataDictionary data) {
            IEnumParameter path = data["Microwave Path Control"] as IEnumParameter;
            return path != null && GetLnpPathEnabled(data) && Equals(path.Value, MicrowavePathEnum.LowNoisePath);
        }

        /// <summary>The path choice is enabled only when a path besides the standard one exists.</summary>
        public static void SetPersistentEnabledStates(IDataDictionary data, IEnumParameter path) {
            if (path == null) return;
            path.Enabled = GetLnpPathEnabled(data) || GetMpbPathEnabled(data) || GetFullPathEnabled(data);
        }

        private static bool Implemented(IDataDictionary data, MicrowavePathEnum path) {
            System.Collections.Hashtable implemented = data["Microwave Path Implemented"] as System.Collections.Hashtable;
            return implemented != null && implemented[path] is bool && (bool)implemented[path];
        }
    }
}
