// Stand-in for the host's cdma2000 presentation helpers: result buffers reused between updates.
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class Cdma2kCommonUtil {
        /// <summary>Makes the array the given length, keeping it when it already is.</summary>
        public static void AllocateArray(ref double[] array, int length) {
            if (array == null || array.Length != length)
                array = new double[length];
        }

        /// <summary>Copies the list's values into the array, as far as both reach.</summary>
        public static void CopyToArrayNoAllocate<T>(SAListValue<T> values, double[] array) {
            int n = Math.Min(values.Length, array.Length);
            for (int i = 0; i < n; i++)
                array[i] = Convert.ToDouble(values[i]);
        }
    }
}
