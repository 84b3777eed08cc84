// Stand-in for the host's DataDictionary: holds a measurement's parameters (under their names) and other named data.
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;

namespace Keysight.SA.Data {
    public class DataDictionary : IDataDictionary, ISaveRecallable {
        private readonly Dictionary<string, object> _entries = new Dictionary<string, object>();

        public DataDictionary(string name) {
            Name = name;
        }

        public string Name { get; set; }

        public IDataDictionary Parent { get; set; }

        // A missing name reads as null.
        public object this[string name] {
            get {
                object value;
                lock (DataObject.SyncRoot) {
                    return name != null && _entries.TryGetValue(name, out value) ? value : null;
                }
            }
            set {
                lock (DataObject.SyncRoot) {
                    _entries[name] = value;
                }
            }
        }

        public IEnumerable<string> Names {
            get { return _entries.Keys; }
        }

        public void Add(IParameter p) { this[p.Name] = p; }

        public bool Contains(string name) {
            lock (DataObject.SyncRoot) {
                return name != null && _entries.ContainsKey(name);
            }
        }

        public bool Contains(string name, bool reportMissing) { return Contains(name); }

        public object SafeGet(string name) { return this[name]; }

        // The entry as T; default(T) when it is missing or of another type.
        public T SafeGet<T>(string name) {
            object value = this[name];
            return value is T ? (T)value : default(T);
        }

        public T SafeGetIfExists<T>(string name) { return SafeGet<T>(name); }

        public event System.EventHandler Presetted;

        /// <summary>Tells the subscribers that the settings went back to their presets.</summary>
        public void OnPresetted() {
            Presetted?.Invoke(this, System.EventArgs.Empty);
        }

        // The value of the entry (a parameter's Value, or the entry itself) as T.
        public T SafeGetValue<T>(string name) {
            object value = this[name];
            IDataObject data = value as IDataObject;
            if (data != null) value = data.Value;
            return value is T ? (T)value : default(T);
        }

        public object SafeBind(string name, System.Type type) {
            object value = Contains(name) ? this[name] : null;
            return value != null && type.IsInstanceOfType(value) ? value : null;
        }
    }
}
