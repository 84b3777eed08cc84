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

        /// <summary>Copies a result list into an int array, sized to the list.</summary>
        public static void CopyToArray(ListValue list, ref int[] array) {
            int n = list == null ? 0 : list.Length;
            AllocateArray(ref array, n);
            for (int i = 0; i < n; i++) array[i] = (int)list.GetDouble(i);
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



        /// <summary>Copies a result list into an array already sized; values past its end are left out.</summary>
        public static void CopyToArrayNoAllocate(ListValue list, Agilent.Common.MemoryManager.SpannedArray<float> array) {
            int n = list == null || array == null ? 0 : System.Math.Min(list.Length, array.Length);
            for (int i = 0; i < n; i++) array[i] = (float)list.GetDouble(i);
        }

        /// <summary>Sets every point of the array to the value (a flat limit line).</summary>
        public static void PadTraceArray(ref double[] array, double value) {
            if (array == null) return;
            for (int i = 0; i < array.Length; i++) array[i] = value;
        }



        /// <summary>W-CDMA chip rate, chips per slot.</summary>
        private const double ChipRate = 3.84e6;
        private const int ChipsPerSlot = 2560;

        /// <summary>The code level (log2 of the spreading factor) of a symbol rate in symbols a second.</summary>
        public static int GetCodeLevel(int symbolRate) {
            if (symbolRate <= 0) return 0;
            return (int)System.Math.Round(System.Math.Log(ChipRate / symbolRate, 2));
        }

        /// <summary>Chips a symbol at a code level: the spreading factor 2^level.</summary>
        public static int GetChipsPerSymbolByCodeLevel(int codeLevel) {
            return 1 << System.Math.Max(0, System.Math.Min(30, codeLevel));
        }

        /// <summary>Chips a symbol at a symbol rate in symbols a second.</summary>
        public static int GetChipsPerSymbol(double symbolRate) {
            return symbolRate <= 0 ? 1 : (int)System.Math.Round(ChipRate / symbolRate);
        }

        /// <summary>Symbols in a slot at a symbol rate in symbols a second.</summary>
        public static int GetNumberOfSymbolPerSlot(int symbolRate) {
            return ChipsPerSlot / GetChipsPerSymbol(symbolRate);
        }

        /// <summary>The code number of a code index counted at the base symbol rate, at the code's own symbol rate.</summary>
        public static int GetCodeNumber(int codeIndex, int symbolRate, int baseSymbolRate) {
            if (symbolRate <= 0 || baseSymbolRate <= 0) return codeIndex;
            return codeIndex * baseSymbolRate / symbolRate;
        }

        /// <summary>A code's label, as "C(spreading factor, code number)" with the I/Q branch of an uplink code.</summary>
        public static string GetChannelConfigString(int symbolRate, int codeNumber, Agilent.SA.Measurements.WcdmaEnums.DemodIqBranchType iqPhase, bool isBase) {
            string code = "C(" + GetChipsPerSymbol(symbolRate) + "," + codeNumber + ")";
            return isBase ? code : code + " " + iqPhase;
        }

        /// <summary>A channel's label from its code level and number: "C(spreading factor, code number)".</summary>
        public static string GenChannelInfoText(int codeLevel, int codeNumber) {
            return "C(" + GetChipsPerSymbolByCodeLevel(codeLevel) + "," + codeNumber + ")";
        }

        /// <summary>An active channel's code cell from a row of the channel table (symbol rate, code number, ...), five values a row.</summary>
        public static string CreateCodeInfo(double[] channelInfo, int offset) {
            if (channelInfo == null || offset + 1 >= channelInfo.Length) return "";
            return "C(" + GetChipsPerSymbol(channelInfo[offset]) + "," + (int)channelInfo[offset + 1] + ")";
        }

        /// <summary>The I/Q branch cell of an uplink channel: 1 is I, else Q.</summary>
        public static string CreateIqPartInfo(double iqPart) {
            return iqPart == 1 ? "I" : "Q";
        }

        /// <summary>The largest absolute value of a trace.</summary>
        public static double GetAbsMaximum(Agilent.Common.MemoryManager.SpannedArray<float> trace) {
            double max = 0;
            if (trace != null) for (int i = 0; i < trace.Length; i++) max = System.Math.Max(max, System.Math.Abs(trace[i]));
            return max;
        }

        /// <summary>The largest magnitude of the I/Q pairs.</summary>
        public static double GetMaxMagnitude(Agilent.Common.MemoryManager.SpannedArray<float> iTrace, Agilent.Common.MemoryManager.SpannedArray<float> qTrace) {
            double max = 0;
            int n = iTrace == null || qTrace == null ? 0 : System.Math.Min(iTrace.Length, qTrace.Length);
            for (int i = 0; i < n; i++) max = System.Math.Max(max, System.Math.Sqrt((double)iTrace[i] * iTrace[i] + (double)qTrace[i] * qTrace[i]));
            return max;
        }

        /// <summary>Divides the I and Q traces by max (nothing where max is 0).</summary>
        public static void NormalizeVector(float max, Agilent.Common.MemoryManager.SpannedArray<float> iTrace, Agilent.Common.MemoryManager.SpannedArray<float> qTrace) {
            if (max == 0) return;
            if (iTrace != null) for (int i = 0; i < iTrace.Length; i++) iTrace[i] /= max;
            if (qTrace != null) for (int i = 0; i < qTrace.Length; i++) qTrace[i] /= max;
        }


        /// <summary>Shows a number on a result text display, in the format given.</summary>
        public static void SetTextDisplayDoubleValue(Agilent.SA.Graph.TextDisplay display, double value, string format) {
            SetTextDisplayString(display, value.ToString(format, System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void SetTextDisplayIntValue(Agilent.SA.Graph.TextDisplay display, int value) {
            SetTextDisplayString(display, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
