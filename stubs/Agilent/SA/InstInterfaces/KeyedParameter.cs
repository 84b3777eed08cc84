// Stand-in for the host's keyed parameter base: one parameter per key (an LXI event name), made when the key is first asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public abstract class KeyedParameter : IEnumerable {
        private readonly Dictionary<string, IParameter> _items = new Dictionary<string, IParameter>();
        private readonly Func<string, IParameter> _create;

        protected KeyedParameter(string name, Func<string, IParameter> create) {
            Name = name;
            _create = create;
        }

        public string Name { get; private set; }

        public IParameter GetKeyedParameter(string key) {
            IParameter p;
            if (!_items.TryGetValue(key, out p)) {
                p = _create(Name + "." + key);
                _items[key] = p;
            }
            return p;
        }

        // Walks the parameters made so far, one per key.
        public IEnumerator GetEnumerator() {
            return _items.Values.GetEnumerator();
        }
    }
}
