// Stand-in for the host's StringUpdater: keeps a key's supplemental text in step with a parameter, through the panel's text function, until released.
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class StringUpdater {
        private readonly ISoftKeyInfo _key;
        private readonly IParameter _parameter;
        private readonly Func<IParameter, string> _text;
        private readonly Agilent.SA.AppCommon.SoftKeyBase _button;

        public StringUpdater(Agilent.SA.AppCommon.SoftKeyBase button, IParameter parameter, Func<IParameter, string> text) : this((ISoftKeyInfo)null, parameter, text) {
            _button = button;
        }

        public StringUpdater(ISoftKeyInfo key, IParameter parameter, Func<IParameter, string> text) {
            _key = key;
            _parameter = parameter;
            _text = text;
            if (_parameter != null)
                _parameter.AfterValueChanged += OnValueChanged;
        }

        /// <summary>Stops following the parameter.</summary>
        public void Release() {
            if (_parameter != null)
                _parameter.AfterValueChanged -= OnValueChanged;
        }

        private void OnValueChanged(object sender, EventArgs e) {
            if (_button != null) _button.SupplementalText = _text(_parameter);
            else _key.SetMultilineSupplemental(_text(_parameter));
        }
    }
}
