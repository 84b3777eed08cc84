// Stand-in for the VSA data library's state of a block of data: named flags and numbers, each with the
// default the reader gives when it is not set.
using System.Collections.Generic;

namespace TallalorVsaDataLib {
    public class DataState : IState {
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();

        public void Set(string name, object value) { _items[name] = value; }

        public bool get_BoolItem(string name, bool defaultValue) {
            object v;
            return _items.TryGetValue(name, out v) ? (bool)v : defaultValue;
        }

        public short get_ShrtItem(string name, short defaultValue) {
            object v;
            return _items.TryGetValue(name, out v) ? (short)v : defaultValue;
        }
    }
}
