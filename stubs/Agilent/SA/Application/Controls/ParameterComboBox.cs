// Stand-in for the host's ParameterComboBox: a drop-down bound to an enum parameter; it lists the parameter's enabled choices, a pick writes the parameter, and a change of the parameter moves the selection.
using System;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class ParameterComboBox : ComboBox {
        private IEnumParameter _parameter;
        private bool _filling;

        public ParameterComboBox() {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>The enum parameter shown and set; null unbinds the box.</summary>
        public IEnumParameter Parameter {
            get { return _parameter; }
            set {
                if (_parameter != null) _parameter.AfterValueChanged -= ParameterChanged;
                _parameter = value;
                if (_parameter != null) _parameter.AfterValueChanged += ParameterChanged;
                Fill();
            }
        }

        private void Fill() {
            _filling = true;
            try {
                Items.Clear();
                if (_parameter == null || _parameter.Members == null) return;
                foreach (EnumMemberInfo info in _parameter.Members.GetEnumMemberInfo())
                    if (info.Enabled) Items.Add(info.Member);
                SelectedItem = _parameter.Value;
            } finally {
                _filling = false;
            }
        }

        private void ParameterChanged(object sender, EventArgs e) {
            _filling = true;
            try {
                SelectedItem = _parameter.Value;
            } finally {
                _filling = false;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e) {
            if (!_filling && _parameter != null && SelectedItem != null && !Equals(_parameter.Value, SelectedItem))
                _parameter.Value = SelectedItem;
            base.OnSelectedIndexChanged(e);
        }
    }
}
