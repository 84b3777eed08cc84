// Stand-in for the host's SpannedArray<T>: a resizable block of values that the graphs draw from.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.Common.MemoryManager {
    public class SpannedArray<T> : IEnumerable<T> {
        private T[] _items;

        public SpannedArray(int length) {
            _items = new T[Math.Max(0, length)];
        }

        public int Length { get { return _items.Length; } }

        public T this[int index] {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        /// <summary>Changes the length, keeping the values that still fit.</summary>
        public void Resize(int length) {
            Array.Resize(ref _items, Math.Max(0, length));
        }

        public void Clear() {
            Array.Clear(_items, 0, _items.Length);
        }

        public T[] ToArray() { return (T[])_items.Clone(); }

        public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)_items).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}
