// Stand-in for the host's EventConnectionManager: keeps parameter/handler pairs and hooks them to AfterValueChanged only while connected.
using System;
using System.Collections.Generic;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class EventConnectionManager {
        private readonly List<KeyValuePair<IDataObject, EventHandler>> _entries = new List<KeyValuePair<IDataObject, EventHandler>>();
        private bool _connected;

        public EventConnectionManager() {
        }

        /// <summary>A manager that starts connected when asked (the first flag, weak references, is not needed here).</summary>
        public EventConnectionManager(bool weakReferences, bool connected) {
            _connected = connected;
        }

        public bool IsConnected {
            get { return _connected; }
        }

        public void Add(IDataObject param, EventHandler handler) {
            if (param == null || handler == null)
                return;
            _entries.Add(new KeyValuePair<IDataObject, EventHandler>(param, handler));
            if (_connected)
                param.AfterValueChanged += handler;
        }

        /// <summary>Hooks the handler to each write of the parameter's value, changed or not (while connected).</summary>
        /// <summary>Hooks the handler to the parameter's DataTouched event (a value set, changed or not).</summary>
        public void AddToDataTouched(IDataObject param, EventHandler handler) {
            Add(param, handler, "DataTouched");
        }

        /// <summary>Hooks the handler to the source's event of that name (while connected).</summary>
        public void Add(object source, EventHandler handler, string eventName) {
            Add(source, (Delegate)handler, eventName);
        }

        /// <summary>Hooks a handler of the event's own delegate type (KeyPressEventHandler, ...) to the source's event of that name.</summary>
        public void Add(object source, Delegate handler, string eventName) {
            System.Reflection.EventInfo info = source == null ? null : source.GetType().GetEvent(eventName);
            if (info == null || handler == null)
                return;
            _named.Add(Tuple.Create(source, info, handler));
            if (_connected)
                info.AddEventHandler(source, handler);
        }

        private readonly List<Tuple<object, System.Reflection.EventInfo, Delegate>> _named = new List<Tuple<object, System.Reflection.EventInfo, Delegate>>();

        public void Remove(IDataObject param) {
            for (int i = _entries.Count - 1; i >= 0; i--) {
                if (_entries[i].Key == param) {
                    if (_connected)
                        param.AfterValueChanged -= _entries[i].Value;
                    _entries.RemoveAt(i);
                }
            }
        }

        public void Remove(IDataObject param, EventHandler handler) {
            Remove(param, handler, null);
        }

        /// <summary>Removes the handler of the event of this kind.</summary>
        public void Remove(IDataObject param, EventHandler handler, Keysight.SA.Data.ParameterEventType eventType) {
            Remove(param, handler, eventType.ToString());
        }

        /// <summary>Removes the handler of a parameter's event (the event is named for the reader only).</summary>
        public void Remove(IDataObject param, EventHandler handler, string eventName) {
            for (int i = _entries.Count - 1; i >= 0; i--) {
                if (_entries[i].Key == param && _entries[i].Value == handler) {
                    if (_connected)
                        param.AfterValueChanged -= handler;
                    _entries.RemoveAt(i);
                }
            }
        }

        public void Connect() {
            if (_connected)
                return;
            _connected = true;
            foreach (KeyValuePair<IDataObject, EventHandler> e in _entries)
                e.Key.AfterValueChanged += e.Value;
            foreach (Tuple<object, System.Reflection.EventInfo, Delegate> e in _named)
                e.Item2.AddEventHandler(e.Item1, e.Item3);
        }

        public void Disconnect() {
            if (!_connected)
                return;
            _connected = false;
            foreach (KeyValuePair<IDataObject, EventHandler> e in _entries)
                e.Key.AfterValueChanged -= e.Value;
            foreach (Tuple<object, System.Reflection.EventInfo, Delegate> e in _named)
                e.Item2.RemoveEventHandler(e.Item1, e.Item3);
        }
    
        /// <summary>Same as Connect.</summary>
        public void ConnectEvents() {
            Connect();
        }

        /// <summary>Same as Disconnect.</summary>
        public void DisconnectEvents() {
            Disconnect();
        }

        /// <summary>Unhooks every handler and forgets them; Add and ConnectEvents start anew.</summary>
        public void DisconnectClearEvents() {
            Disconnect();
            _entries.Clear();
            _named.Clear();
        }

        /// <summary>Hooks the handler to each element of the array.</summary>
        public void Add(Agilent.SA.InstInterfaces.IParameterArray array, EventHandler handler) {
            if (array == null)
                return;
            foreach (object element in array)
                Add(element as IDataObject, handler);
        }

        /// <summary>Hooks the handler to each list of a row of result lists.</summary>
        public void Add<T>(Keysight.SA.Data.SAListParameterArray<T> lists, EventHandler handler) {
            if (lists == null)
                return;
            foreach (Keysight.SA.Data.SAListParameter<T> list in lists)
                Add(list, handler);
        }
    }
}
