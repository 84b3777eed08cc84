// Stand-in for the host's ListValueUtil: copies a result list into the array a graph draws from, resizing it to the list's length.
using System;
using System.Globalization;
using Agilent.Common.MemoryManager;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Instrument.Shared.Utils {
    public static class ListValueUtil {
        /// <summary>The same copy, naming the source's element type too.</summary>
        public static void Copy<TSource, T>(ListValue source, ref SpannedArray<T> target) {
            Copy(source, ref target);
        }

        /// <summary>The same copy into the measurement-side array.</summary>
        public static void Copy<TSource, T>(ListValue source, ref Agilent.SA.Measurements.Common.MemoryManager.SpannedArray<T> target) {
            SpannedArray<T> values = target;
            Copy(source, ref values);
            target = values;
        }

        public static void Copy<T>(ListValue source, ref SpannedArray<T> target) {
            int length = source == null ? 0 : source.Length;
            if (target == null || target.Length != length) target = new SpannedArray<T>(length);
            for (int i = 0; i < length; i++)
                target[i] = (T)Convert.ChangeType(source.GetDouble(i), typeof(T), CultureInfo.InvariantCulture);
        }

    }
}
