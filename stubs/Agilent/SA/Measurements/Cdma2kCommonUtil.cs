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

        public static void AllocateArray(ref short[] array, int length) {
            if (array == null || array.Length != length)
                array = new short[length];
        }

        public static void AllocateArray(ref int[] array, int length) {
            if (array == null || array.Length != length)
                array = new int[length];
        }

        /// <summary>
        /// The code level of a bar that spans <paramref name="width"/> codes of <paramref name="baseLength"/>
        /// (log2 of baseLength / width): 0 for a bar across all of them.
        /// </summary>
        public static short CalcBarValue(int baseLength, int width) {
            if (width < 1) width = 1;
            return (short)Math.Max(0, Math.Round(Math.Log((double)baseLength / width, 2)));
        }

        /// <summary>The value, or 0 where it is negative.</summary>
        public static double ClipAsPositive(double value) {
            return value < 0 ? 0 : value;
        }

        /// <summary>The largest absolute value of the trace; 0 for none.</summary>
        public static float GetAbsMaximum(Agilent.Common.MemoryManager.SpannedArray<float> trace) {
            float max = 0;
            for (int i = 0; i < trace.Length; i++)
                max = Math.Max(max, Math.Abs(trace[i]));
            return max;
        }

        /// <summary>The largest magnitude of the I/Q points; 0 for none.</summary>
        public static float GetMaxMagnitude(Agilent.Common.MemoryManager.SpannedArray<float> i, Agilent.Common.MemoryManager.SpannedArray<float> q) {
            double max = 0;
            int n = Math.Min(i.Length, q.Length);
            for (int k = 0; k < n; k++)
                max = Math.Max(max, Math.Sqrt(i[k] * i[k] + q[k] * q[k]));
            return (float)max;
        }

        /// <summary>Divides the I/Q points by the magnitude (left as they are for a magnitude of 0).</summary>
        public static void NormalizeVector(float magnitude, Agilent.Common.MemoryManager.SpannedArray<float> i, Agilent.Common.MemoryManager.SpannedArray<float> q) {
            if (magnitude == 0)
                return;
            for (int k = 0; k < i.Length; k++) i[k] /= magnitude;
            for (int k = 0; k < q.Length; k++) q[k] /= magnitude;
        }

        /// <summary>The chips of one symbol of a Walsh code of length 2^codeLevel.</summary>
        public static int GetChipsPerSymbolByCodeLevel(int codeLevel) {
            return 1 << codeLevel;
        }

        /// <summary>Copies the list's values into the array, as far as both reach.</summary>
        public static void CopyToArrayNoAllocate<T>(SAListValue<T> values, double[] array) {
            int n = Math.Min(values.Length, array.Length);
            for (int i = 0; i < n; i++)
                array[i] = Convert.ToDouble(values[i]);
        }
    }
}
