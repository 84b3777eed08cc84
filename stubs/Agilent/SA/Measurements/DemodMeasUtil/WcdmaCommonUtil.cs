// Stand-in for the host's demodulation result helpers: arrays sized for a result, and result lists copied into them.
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

        /// <summary>Whether the enhanced W-CDMA licence of this kind is installed: never here.</summary>
        public static bool CheckWcdmaEnhancedLicense(Agilent.SA.LogicalLicenseInterfaces.WCDMAType type) {
            return false;
        }

        /// <summary>The licence state never changes here, so a subscriber is never called.</summary>
        public static void SubscribeToLicenseHandler(System.EventHandler handler) {
        }

        public static void UnsubscribeFromLicenseHandler(System.EventHandler handler) {
        }

        /// <summary>Whether the hardware offers the equalizer (the platform database's "MEQCapabilityAvailable" entry).</summary>
        public static bool IsMEQCapabilityAvailable(System.Collections.Hashtable platform) {
            return platform != null && platform["MEQCapabilityAvailable"] is bool && (bool)platform["MEQCapabilityAvailable"];
        }
    }
}
