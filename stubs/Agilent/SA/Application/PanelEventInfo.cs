// Stand-in helper of the host's SoftPanelInfo: one event subscription a panel holds while it is current (AddEventInfo).
using System;
using System.Reflection;

namespace Agilent.SA.Application {
    internal sealed class PanelEventInfo {
        private readonly object _source;
        private readonly EventHandler _handler;
        private readonly bool _callOnConnect;
        private readonly EventInfo _event;

        public PanelEventInfo(object source, EventHandler handler, string eventName, bool callOnConnect) {
            _source = source;
            _handler = handler;
            _callOnConnect = callOnConnect;
            Type t = source.GetType();
            _event = t.GetEvent(eventName ?? "AfterValueChanged");
            // A parameter tells a change through AfterValueChanged when it has no event of the given name.
            if (_event == null) _event = t.GetEvent("AfterValueChanged");
            if (_event != null && _event.EventHandlerType != typeof(EventHandler)) _event = null;
        }

        public void Connect() {
            if (_event != null) _event.AddEventHandler(_source, _handler);
            if (_callOnConnect) _handler(_source, EventArgs.Empty);
        }

        public void Disconnect() {
            if (_event != null) _event.RemoveEventHandler(_source, _handler);
        }
    }
}
