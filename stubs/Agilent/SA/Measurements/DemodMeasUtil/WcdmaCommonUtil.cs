// Stand-in for the host's demodulation result helpers: arrays sized for a result, and result lists copied into them;
// the W-CDMA enhanced licence check, which always answers not licensed.
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.DemodMeasUtil {
    public static class WcdmaCommonUtil {
        /// <summary>Makes array hold length values (a new array only when its length differs).</summary>
        public static void AllocateArray(ref double[] array, int length) {
            if (array == null || array.Length != length) array = new double[length];
        }

        /// <summary>Makes array hold length values of T (a new array only when its length differs).</summary>
        public static void AllocateArray<T>(ref T[] array, int length) {
            if (array == null || array.Length != length) array = new T[length];
        }

        /// <summary>Makes a spanned array hold length values.</summary>
        public static void AllocateArray<T>(ref Agilent.Common.MemoryManager.SpannedArray<T> array, int length) {
            if (array == null) array = new Agilent.Common.MemoryManager.SpannedArray<T>(length);
            else if (array.Length != length) array.Resize(length);
        }

        /// <summary>The height class of a code's bar: log2 of the base code length over the code's width.</summary>
        public static short CalcBarValue(int baseLength, int width) {
            return Cdma2kCommonUtil.CalcBarValue(baseLength, width);
        }

        /// <summary>The value, or 0 where it is negative.</summary>
        public static double ClipAsPositive(double value) {
            return Cdma2kCommonUtil.ClipAsPositive(value);
        }

        /// <summary>The whole log2 of a count of codes (the code level); 0 for 1 or less.</summary>
        public static int CalcIntLog2(int value) {
            int level = 0;
            while (value > 1) { value >>= 1; level++; }
            return level;
        }

        /// <summary>Shows the text on a graph's text display (shown when there is text).</summary>
        public static void SetTextDisplayString(Agilent.SA.Graph.TextDisplay display, string text) {
            if (display == null) return;
            display.FormatedString = text;
            display.UseExternalFormat = true;
            display.Visible = !string.IsNullOrEmpty(text);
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
