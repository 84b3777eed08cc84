// Stand-in for the host's SAListValue<T>: a result list (trace points, symbols, powers) of one element type.
using System;
using System.Collections.Generic;
using System.Globalization;
using Keysight.Ccl.Api.UI;
using System.Collections;

namespace Keysight.SA.Data {
    public class SAListValue<T> : ListValue, IEnumerable<T> {
        private readonly T[] _values;

        public SAListValue() : this(new T[0]) { }

        public SAListValue(T[] values) {
            _values = values ?? new T[0];
        }

        public SAListValue(IEnumerable<T> values) : this(new List<T>(values).ToArray()) { }

        public override int Length { get { return _values.Length; } }
        public int Count { get { return _values.Length; } }

        public new T this[int index] {
            get { return _values[index]; }
            set { _values[index] = value; }
        }

        public new T[] ToArray() { return (T[])_values.Clone(); }

        /// <summary>The array that holds the values, from RefArrayInnerOffset on.</summary>
        public Array RefArray { get { return _values; } }
        public int RefArrayInnerOffset { get { return 0; } }

        /// <summary>A result array stands for the list it fills, and the list for its values.</summary>
        public static implicit operator SAListValue<T>(T[] values) { return new SAListValue<T>(values); }
        public static implicit operator T[](SAListValue<T> list) { return list == null ? null : list._values; }

        public override double GetDouble(int index) {
            return Convert.ToDouble(_values[index], CultureInfo.InvariantCulture);
        }

        /// <summary>Copies the values into target as floats, resizing it (or creating it) to the list's length.</summary>
        public void Copy(ref Agilent.Common.MemoryManager.SpannedArray<float> target) {
            if (target == null) target = new Agilent.Common.MemoryManager.SpannedArray<float>(_values.Length);
            else if (target.Length != _values.Length) target.Resize(_values.Length);
            for (int i = 0; i < _values.Length; i++)
                target[i] = (float)GetDouble(i);
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return ((IEnumerable<T>)_values).GetEnumerator(); }
        private readonly T[] _items;


    }
}
