// Stand-in for the host's BooleanValues: the elements of a boolean parameter array, read by index
// either as the element's value (a bool) or as the element parameter itself.
using System.Collections;
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public class BooleanValues : ArrayList, IList<bool> {
        public BooleanValues(IEnumerable<IBooleanParameter> elements) {
            foreach (IBooleanParameter e in elements) base.Add(e);
        }

        private IBooleanParameter Element(int index) { return (IBooleanParameter)base[index]; }

        public new IBooleanParameter this[int index] { get { return Element(index); } }

        bool IList<bool>.this[int index] {
            get { return Element(index).Value; }
            set { Element(index).Value = value; }
        }

        public int IndexOf(bool item) { return Values.IndexOf(item); }
        public void Insert(int index, bool item) { throw new System.NotSupportedException(); }
        public void Add(bool item) { throw new System.NotSupportedException(); }
        public bool Contains(bool item) { return Values.Contains(item); }
        public void CopyTo(bool[] array, int arrayIndex) { Values.CopyTo(array, arrayIndex); }
        public bool Remove(bool item) { throw new System.NotSupportedException(); }

        private List<bool> Values {
            get { List<bool> v = new List<bool>(); for (int i = 0; i < Count; i++) v.Add(Element(i).Value); return v; }
        }

        IEnumerator<bool> IEnumerable<bool>.GetEnumerator() { return Values.GetEnumerator(); }
    }
}
