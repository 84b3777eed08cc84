// Stand-in for the VSA LTE library's object model collections: items by index, the selected index, add and delete.
using System.Collections;
using System.Collections.Generic;

namespace Agilent.Vsa.LTE {
    public class LteList<T> : LteObject, IEnumerable where T : new() {
        private readonly List<T> _items = new List<T>();
        private int _selected;

        public int Count { get { return _items.Count; } }

        public T Item(int index) { return _items[index]; }

        public int SelectedIndex {
            get { return _selected; }
            set { _selected = value; Changed("SelectedIndex"); }
        }

        public T Add() {
            T item = new T();
            _items.Add(item);
            SelectedIndex = _items.Count - 1;
            Changed("Count");
            return item;
        }

        public void Delete(int index) {
            _items.RemoveAt(index);
            SelectedIndex = System.Math.Min(_selected, _items.Count - 1);
            Changed("Count");
        }

        public void Clear() {
            _items.Clear();
            _selected = 0;
            Changed("Count");
        }

        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }
}
