// Stand-in for the host's DataDictionary: holds a measurement's parameters (under their names) and other named data.
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;

namespace Keysight.SA.Data {
    public class DataDictionary : IDataDictionary, ISaveRecallable, System.Collections.IDictionary {
        /// <summary>The lock every data object shares.</summary>
        public object SyncRoot { get { return DataObject.SyncRoot; } }

        private readonly Dictionary<string, object> _entries = new Dictionary<string, object>();

        public DataDictionary(string name) {
            Name = name;
        }

        public string Name { get; set; }

        public IDataDictionary Parent { get; set; }

        /// <summary>Tells the state's listeners it was preset or recalled (type: a SaveRecallType).</summary>
        public void OnPresetted(SaveRecallType type) {
            Presetted?.Invoke(this, new SaveRecallTypeArgs(type));
        }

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
        public void Add(string name, object item) { this[name] = item; }

        public bool Contains(string name) {
            lock (DataObject.SyncRoot) {
                return name != null && _entries.ContainsKey(name);
            }
        }

        public bool Contains(string name, bool reportMissing) { return Contains(name); }

        public dynamic SafeGet(string name) { return this[name]; }

        public dynamic SafeGet(string name, bool reportMissing) { return this[name]; }

        // The entry as T; default(T) when it is missing or of another type.
        public T SafeGet<T>(string name) {
            object value = this[name];
            return value is T ? (T)value : default(T);
        }

        public T SafeGetIfExists<T>(string name) { return SafeGet<T>(name); }

        public event System.EventHandler Presetted;

        /// <summary>Raised before the settings go back to their presets.</summary>
        public event System.EventHandler Presetting;

        public void OnPresetting() {
            Presetting?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>Tells the subscribers that the settings went back to their presets.</summary>
        public void OnPresetted() {
            Presetted?.Invoke(this, System.EventArgs.Empty);
        }

        // The entry, which must be there (else an error naming it).
        public object NullCheck(string name) {
            return Agilent.SA.InstInterfaces.DDUtil.NullCheck(this, name);
        }

        // The value of the entry (a parameter's Value, or the entry itself) as T; a parameter asked for as its own type is the entry.
        public T SafeGetValue<T>(string name) {
            object value = this[name];
            if (value is T) return (T)value;
            IDataObject data = value as IDataObject;
            if (data != null) value = data.Value;
            return value is T ? (T)value : default(T);
        }

        public object SafeBind(string name, System.Type type) {
            object value = Contains(name) ? this[name] : null;
            return value != null && type.IsInstanceOfType(value) ? value : null;
        }
    
        // The dictionary as a plain IDictionary (some views bind through it): names to entries.
        object System.Collections.IDictionary.this[object key] {
            get { return this[key as string]; }
            set { this[(string)key] = value; }
        }
        System.Collections.ICollection System.Collections.IDictionary.Keys { get { lock (DataObject.SyncRoot) return new List<string>(_entries.Keys); } }
        System.Collections.ICollection System.Collections.IDictionary.Values { get { lock (DataObject.SyncRoot) return new List<object>(_entries.Values); } }
        bool System.Collections.IDictionary.IsReadOnly { get { return false; } }
        bool System.Collections.IDictionary.IsFixedSize { get { return false; } }
        void System.Collections.IDictionary.Add(object key, object value) { this[(string)key] = value; }
        void System.Collections.IDictionary.Clear() { lock (DataObject.SyncRoot) _entries.Clear(); }
        bool System.Collections.IDictionary.Contains(object key) { return Contains(key as string); }
        void System.Collections.IDictionary.Remove(object key) { lock (DataObject.SyncRoot) _entries.Remove((string)key); }
        System.Collections.IDictionaryEnumerator System.Collections.IDictionary.GetEnumerator() {
            lock (DataObject.SyncRoot) return new Dictionary<string, object>(_entries).GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return ((System.Collections.IDictionary)this).GetEnumerator(); }
        int System.Collections.ICollection.Count { get { lock (DataObject.SyncRoot) return _entries.Count; } }
        object System.Collections.ICollection.SyncRoot { get { return DataObject.SyncRoot; } }
        bool System.Collections.ICollection.IsSynchronized { get { return true; } }
        void System.Collections.ICollection.CopyTo(System.Array array, int index) { ((System.Collections.ICollection)new Dictionary<string, object>(_entries)).CopyTo(array, index); }
}
}
