// Stand-in for the host's LanPanelInfo: the base of the LXI LAN event panel, one on/off key per LAN event and a Disable All key.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class LanPanelInfo : SoftPanelInfo {
        protected IImmediateActionSoftKeyInfo _disableAll;
        protected Dictionary<int, IRotarySoftKeyInfo> _keys = new Dictionary<int, IRotarySoftKeyInfo>();
        private readonly string _eventListKey;
        private readonly string _keyedEnableKey;

        public LanPanelInfo(IDataDictionary data, string eventListKey, string keyedEnableKey) : base(data, eventListKey, keyedEnableKey) {
            _eventListKey = eventListKey;
            _keyedEnableKey = keyedEnableKey;
            AddKeys();
        }

        /// <summary>Builds the keys: one for each event the event list names, bound to the event's enable, then Disable All.</summary>
        protected virtual void AddKeys() {
            IBooleanParameterArray enables = _dataDictionary == null ? null : _dataDictionary[_keyedEnableKey] as IBooleanParameterArray;
            System.Collections.IEnumerable events = _dataDictionary == null ? null : _dataDictionary[_eventListKey] as System.Collections.IEnumerable;
            int index = 0;
            if (events != null && !(events is string)) {
                foreach (object e in events) {
                    IRotarySoftKeyInfo key = new RotarySoftKeyInfo();
                    key.SetMultilineLabels(Convert.ToString(e));
                    if (enables != null && index < enables.Size) key.SelectedBooleanParameter = enables[index];
                    _keys[index] = key;
                    Add(key);
                    index++;
                }
            }
            _disableAll = new ImmediateActionSoftKeyInfo();
            _disableAll.SetMultilineLabels("Disable All");
            _disableAll.Click = OnDisableAll;
            Add(_disableAll);
        }

        private void OnDisableAll(object sender, EventArgs e) {
            foreach (IRotarySoftKeyInfo key in _keys.Values) {
                if (key.SelectedBooleanParameter != null) key.SelectedBooleanParameter.Value = false;
            }
        }
    }
}
