// Stand-in for the host's code domain trace helper: turns a code power (or error) trace into bar heights over the
// graph's scale, counted from the bottom of the grid; a missing or short trace gives the base code length of -999s.
using System;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.DemodMeasUtil {
    public static class CdpTraceUpdateUtil {
        /// <summary>One height a code: the level above the grid bottom (yRef - numOfDivs * yDiv), none below it.</summary>
        public static void TraceToDrawdata(ListValue trace, ref double[] drawData, int numOfDivs, double yDiv, double yRef, int baseLength) {
            if (trace == null || trace.Length < baseLength) {
                Blank(ref drawData, baseLength);
                return;
            }
            WcdmaCommonUtil.AllocateArray(ref drawData, trace.Length);
            for (int i = 0; i < trace.Length; i++)
                drawData[i] = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(trace[i]));
        }

        /// <summary>The same for an I/Q trace (I at even, Q at odd places): the I heights, or the Q heights negated.</summary>
        public static void TraceToDrawdata(ListValue trace, ref double[] drawData, int numOfDivs, double yDiv, double yRef, bool isNormal, int baseLength) {
            if (trace == null || trace.Length < 2 * baseLength) {
                Blank(ref drawData, baseLength);
                return;
            }
            int count = trace.Length / 2;
            WcdmaCommonUtil.AllocateArray(ref drawData, count);
            for (int i = 0; i < count; i++) {
                double h = yDiv * numOfDivs - WcdmaCommonUtil.ClipAsPositive(yRef - Convert.ToDouble(trace[2 * i + (isNormal ? 0 : 1)]));
                drawData[i] = isNormal ? h : -h;
            }
        }

        private static void Blank(ref double[] drawData, int length) {
            WcdmaCommonUtil.AllocateArray(ref drawData, length);
            for (int i = 0; i < length; i++) drawData[i] = -999;
        }
    }
}
