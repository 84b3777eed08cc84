// Stand-in for the host's array helpers: copy a result list into an array sized to it, or size an array, reusing it when its length fits.
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Utils {
    public static class ArrayUtil {
        public static void CopyToArray(ListValue source, ref double[] target) {
            int length = source == null ? 0 : source.Length;
            AllocateArray(ref target, length);
            for (int i = 0; i < length; i++) target[i] = source.GetDouble(i);
        }

        public static void AllocateArray<T>(ref T[] array, int length) {
            if (array == null || array.Length != length) array = new T[length];
        }
    }
}
