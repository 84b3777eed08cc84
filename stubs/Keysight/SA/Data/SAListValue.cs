// Stand-in for the host's SAListValue<T>: a result list (a trace's points, a table's values) held as an array.
using System.Collections;
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public class SAListValue<T> : IEnumerable<T> {
        private readonly T[] _items;

        public SAListValue() : this(new T[0]) {
        }

        public SAListValue(T[] items) {
            _items = items ?? new T[0];
        }

        public SAListValue(IEnumerable<T> items) : this(new List<T>(items ?? new T[0]).ToArray()) {
        }

        public int Length { get { return _items.Length; } }

        public int Count { get { return _items.Length; } }

        public T this[int index] {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public T[] ToArray() { return (T[])_items.Clone(); }

        public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)_items).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}
