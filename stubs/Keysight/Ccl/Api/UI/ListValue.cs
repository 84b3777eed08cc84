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

        public double[] ToDoubleArray() {
            double[] values = new double[Length];
            for (int i = 0; i < values.Length; i++) values[i] = GetDouble(i);
            return values;
        }

        /// <summary>The values as an array of doubles.</summary>
        public Array ToArray() { return ToDoubleArray(); }

        public IEnumerator GetEnumerator() {
            for (int i = 0; i < Length; i++) yield return GetDouble(i);
        }
    }
}
