// Stand-in for the host's SwitchableParameterArray: holds switchable parameters by index.
using System.Collections;
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public class SwitchableParameterArray : ISwitchableParameterArray {
        private readonly List<ISwitchableParameter> _items;

        public SwitchableParameterArray(params ISwitchableParameter[] items) { _items = new List<ISwitchableParameter>(items); }

        public ISwitchableParameter this[int index] { get { return _items[index]; } }

        public int FindIndex(object element) { return _items.IndexOf(element as ISwitchableParameter); }

        public IEnumerator<ISwitchableParameter> GetEnumerator() { return _items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
