// Stand-in for the host's SAListParameterArray<T>: a row of result list parameters (one a trace or a carrier), read by index.
using System.Collections;
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public class SAListParameterArray<T> : IEnumerable<SAListParameter<T>> {
        private readonly SAListParameter<T>[] _items;

        public SAListParameterArray(string name, int count) {
            Name = name;
            _items = new SAListParameter<T>[count];
            for (int i = 0; i < count; i++) _items[i] = new SAListParameter<T>(name + "[" + i + "]");
        }

        public string Name { get; private set; }
        public int Count { get { return _items.Length; } }
        public int Length { get { return _items.Length; } }
        public SAListParameter<T> this[int index] { get { return _items[index]; } }

        /// <summary>The index of the given list parameter in the row, or -1.</summary>
        public int FindIndex(object item) { return System.Array.IndexOf(_items, item); }

        public IEnumerator<SAListParameter<T>> GetEnumerator() { return ((IEnumerable<SAListParameter<T>>)_items).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}
