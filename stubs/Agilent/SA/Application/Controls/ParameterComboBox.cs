// Stand-in for the host's ParameterComboBox: a drop-down bound to a parameter; for an enum parameter it
// lists the parameter's enabled choices, for a parameter whose choices are given as DataSource (a boolean
// shown as Off/On, ...) it shows those; a pick writes the parameter, and a change of the parameter moves
// the selection.
using System;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class ParameterComboBox : ComboBox {
        private IParameter _parameter;
        private bool _filling;

        public ParameterComboBox() {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>The parameter shown and set; null unbinds the box.</summary>
        public IParameter Parameter {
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
                IEnumParameter choices = _parameter as IEnumParameter;
                if (DataSource == null) {
                    Items.Clear();
                    if (choices == null || choices.Members == null) return;
                    foreach (EnumMemberInfo info in choices.Members.GetEnumMemberInfo())
                        if (info.Enabled) Items.Add(info.Member);
                }
                SelectValue();
            } finally {
                _filling = false;
            }
        }

        /// <summary>Selects the item that stands for the parameter's value (a boolean's On or Off item by name).</summary>
        private void SelectValue() {
            if (_parameter == null) return;
            object value = _parameter.Value;
            if (value is bool) {
                string name = (bool)value ? "On" : "Off";
                foreach (object item in Items)
                    if (string.Equals(Convert.ToString(item), name, StringComparison.OrdinalIgnoreCase)) { SelectedItem = item; return; }
            }
            foreach (object item in Items)
                if (Equals(item, value) || string.Equals(Convert.ToString(item), Convert.ToString(value), StringComparison.Ordinal)) { SelectedItem = item; return; }
        }

        protected override void OnDataSourceChanged(EventArgs e) {
            base.OnDataSourceChanged(e);
            _filling = true;
            try {
                SelectValue();
            } finally {
                _filling = false;
            }
        }

        private void ParameterChanged(object sender, EventArgs e) {
            _filling = true;
            try {
                SelectValue();
            } finally {
                _filling = false;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e) {
            if (!_filling && _parameter != null && SelectedItem != null) {
                object value = _parameter.Value is bool
                    ? (object)string.Equals(Convert.ToString(SelectedItem), "On", StringComparison.OrdinalIgnoreCase)
                    : SelectedItem;
                if (!Equals(_parameter.Value, value))
                    _parameter.Value = value;
            }
            base.OnSelectedIndexChanged(e);
        }
    }
}
