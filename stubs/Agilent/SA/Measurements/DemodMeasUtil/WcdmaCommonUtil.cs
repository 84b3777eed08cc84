// Stand-in for the host's demodulation result helpers: arrays sized for a result, and result lists copied into them;
// the W-CDMA enhanced licence check, which always answers not licensed.
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.DemodMeasUtil {
    public static class WcdmaCommonUtil {
        /// <summary>Makes array hold length values (a new array only when its length differs).</summary>
        public static void AllocateArray(ref double[] array, int length) {
            if (array == null || array.Length != length) array = new double[length];
        }

        /// <summary>Copies a result list into array, sized to the list.</summary>
        public static void CopyToArray(ListValue list, ref double[] array) {
            int n = list == null ? 0 : list.Length;
            AllocateArray(ref array, n);
            for (int i = 0; i < n; i++) array[i] = list.GetDouble(i);
        }

        /// <summary>Whether the W-CDMA enhanced option of the kind is licensed: never here.</summary>
        public static bool CheckWcdmaEnhancedLicense(Agilent.SA.LogicalLicenseInterfaces.WCDMAType type) {
            return false;
        }

        private static event System.EventHandler LicenseStateChanged;

        /// <summary>Calls the handler when the W-CDMA licences change (they never do here).</summary>
        public static void SubscribeToLicenseHandler(System.EventHandler handler) {
            LicenseStateChanged += handler;
        }

        public static void UnsubscribeFromLicenseHandler(System.EventHandler handler) {
            LicenseStateChanged -= handler;
        }

        /// <summary>Whether the hardware offers the equalizer (the platform database's "MEQCapabilityAvailable" entry).</summary>
        public static bool IsMEQCapabilityAvailable(System.Collections.Hashtable platform) {
            return platform != null && platform["MEQCapabilityAvailable"] is bool && (bool)platform["MEQCapabilityAvailable"];
        }
    }
}
