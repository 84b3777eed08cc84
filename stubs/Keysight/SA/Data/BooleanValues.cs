// Stand-in for the host's list of a boolean array's values: the values in order, readable as
// booleans or as the untyped list older views take.
using System.Collections;
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public class BooleanValues : ArrayList, IList<bool> {
        public BooleanValues(IEnumerable<bool> values) {
            foreach (bool v in values) base.Add(v);
        }

        public new bool this[int index] {
            get { return (bool)base[index]; }
            set { base[index] = value; }
        }

        public int IndexOf(bool item) { return base.IndexOf(item); }
        public void Insert(int index, bool item) { base.Insert(index, item); }
        public void Add(bool item) { base.Add(item); }
        public bool Contains(bool item) { return base.Contains(item); }
        public void CopyTo(bool[] array, int arrayIndex) { base.CopyTo(array, arrayIndex); }
        public bool Remove(bool item) { bool found = base.Contains(item); base.Remove(item); return found; }

        IEnumerator<bool> IEnumerable<bool>.GetEnumerator() {
            foreach (object v in (ArrayList)this) yield return (bool)v;
        }
    }
}
