// Stand-in for the host's ListValue: a list of numbers (a trace, a result vector) read by index.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Keysight.Ccl.Api.UI {
    public abstract class ListValue : IEnumerable {
        public abstract int Length { get; }

        /// <summary>The value at index as a double.</summary>
        public abstract double GetDouble(int index);

        public double this[int index] { get { return GetDouble(index); } }

        /// <summary>A trace held as an array is read as a list.</summary>
        public static implicit operator ListValue(double[] values) {
            return new Keysight.SA.Data.SAListValue<double>(values);
        }

        public static implicit operator ListValue(float[] values) {
            return new Keysight.SA.Data.SAListValue<float>(values);
        }

        public double[] ToDoubleArray() {
            double[] values = new double[Length];
            for (int i = 0; i < values.Length; i++) values[i] = GetDouble(i);
            return values;
        }

        public IEnumerator GetEnumerator() {
            for (int i = 0; i < Length; i++) yield return GetDouble(i);
        }
    }
}
