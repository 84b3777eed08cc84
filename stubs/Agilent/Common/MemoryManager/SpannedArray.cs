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
            System.Array.Resize(ref _items, Math.Max(0, length));
        }

        public void Clear() {
            System.Array.Clear(_items, 0, _items.Length);
        }

        public T[] ToArray() { return (T[])_items.Clone(); }

        public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)_items).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

        public SpannedArray(T[] items) {
            _items = items ?? new T[0];
        }
        public int Count { get { return _items.Length; } }

        /// <summary>The numbers themselves, for a graph that draws them.</summary>
        public T[] Array { get { return _items; } }

        public void Dispose() { }
    }
}
