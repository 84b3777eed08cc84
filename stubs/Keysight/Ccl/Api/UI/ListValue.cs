// Stand-in for the host's ListValue: a list of numbers (a trace, a result vector) read by index; made from an array, it keeps that array's values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Keysight.Ccl.Api.UI {
    public class ListValue : IEnumerable {
        private readonly Array _values;

        protected ListValue() { }

        /// <summary>A list of the given values (numbers, states or choices), as a list parameter's new value.</summary>
        public ListValue(Array values) { _values = values ?? new double[0]; }

        /// <summary>The array it was made from, or null for a derived list.</summary>
        public Array Values { get { return _values; } }

        public virtual int Length { get { return _values.Length; } }

        /// <summary>The value at index as a double.</summary>
        public virtual double GetDouble(int index) {
            return Convert.ToDouble(_values.GetValue(index), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The value at index: a state (bool) as it is, any other as a double.</summary>
        public dynamic this[int index] {
            get {
                object value = _values == null ? null : _values.GetValue(index);
                return value is bool ? value : GetDouble(index);
            }
        }

        public double[] ToDoubleArray() {
            double[] values = new double[Length];
            for (int i = 0; i < values.Length; i++) values[i] = GetDouble(i);
            return values;
        }

        /// <summary>The values as an array of doubles.</summary>
        public Array ToArray() { return ToDoubleArray(); }

        /// <summary>Copies the values into array from index on, each converted to the array's element type.</summary>
        public void CopyTo(Array array, int index) {
            Type type = array.GetType().GetElementType();
            for (int i = 0; i < Length; i++) array.SetValue(Convert.ChangeType(GetDouble(i), type), index + i);
        }

        public IEnumerator GetEnumerator() {
            for (int i = 0; i < Length; i++) yield return GetDouble(i);
        }
    }
}
