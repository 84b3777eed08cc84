// Stand-in for the host's OneOfNInfoList: a group of choice keys bound to one parameter; choosing a key writes its ButtonData there.
using System.Collections;
using System.Collections.Generic;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class OneOfNInfoList : IOneOfNInfoList {
        private readonly List<IOneOfNSelectionInfo> _keys = new List<IOneOfNSelectionInfo>();

        public OneOfNInfoList() {
        }

        public OneOfNInfoList(params IOneOfNSelectionInfo[] keys) {
            if (keys == null) return;
            foreach (IOneOfNSelectionInfo key in keys) Add(key);
        }

        /// <summary>The parameter the chosen key's ButtonData is written to.</summary>
        public IParameter BindParameter { get; set; }

        public int Count {
            get { return _keys.Count; }
        }

        public IOneOfNSelectionInfo this[int index] {
            get { return _keys[index]; }
        }

        public void Add(IOneOfNSelectionInfo key) {
            if (key == null) return;
            _keys.Add(key);
            key.OneOfNList = this;
        }

        public void Add(IOneOfNSelectionInfo[] keys) {
            foreach (IOneOfNSelectionInfo key in keys) Add(key);
        }

        /// <summary>Drops every choice.</summary>
        public void Clear() {
            _keys.Clear();
        }

        /// <summary>Puts the key among the choices at the index.</summary>
        public void Insert(int index, IOneOfNSelectionInfo key) {
            if (key == null) return;
            _keys.Insert(index, key);
            key.OneOfNList = this;
        }

        /// <summary>Adds each key that is a choice key.</summary>
        public void AddRange(ISoftKeyInfo[] keys) {
            foreach (ISoftKeyInfo k in keys) {
                IOneOfNSelectionInfo choice = k as IOneOfNSelectionInfo;
                if (choice != null) Add(choice);
            }
        }

        public void Remove(IOneOfNSelectionInfo key) {
            if (_keys.Remove(key) && key.OneOfNList == this) key.OneOfNList = null;
        }

        public IEnumerator<IOneOfNSelectionInfo> GetEnumerator() {
            return _keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>Makes the key the chosen one: its ButtonData goes to the bound parameter.</summary>
        public void Select(IOneOfNSelectionInfo key) {
            if (BindParameter != null && key.ButtonData != null) BindParameter.Value = key.ButtonData;
        }

        /// <summary>True when the key's list is bound and the parameter holds the key's ButtonData.</summary>
        public static bool IsSelected(IOneOfNSelectionInfo key) {
            OneOfNInfoList list = key.OneOfNList;
            if (list == null || list.BindParameter == null) return false;
            // A branch key that stands for several values (an array) is chosen while the value is one of them.
            System.Array values = key.ButtonData as System.Array;
            if (values != null) {
                foreach (object value in values)
                    if (ParameterText.Same(value, list.BindParameter.Value)) return true;
                return false;
            }
            return ParameterText.Same(key.ButtonData, list.BindParameter.Value);
        }
    }
}
