// Stand-in for the host's ParameterTextBox: a text box that shows a numeric parameter's value with
// fixed decimals, follows its changes, and writes a number typed and confirmed with Enter (or on
// leaving the box) back to the parameter.
using System;
using System.Globalization;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class ParameterTextBox : TextBox {
        private IParameter _parameter;

        public int NumberDecimalPlaces { get; set; } = 2;
        public bool ShowTerminator { get; set; }

        /// <summary>The parameter shown and set; null unbinds the box.</summary>
        public IParameter Parameter {
            get { return _parameter; }
            set {
                if (_parameter != null) _parameter.AfterValueChanged -= ParameterChanged;
                _parameter = value;
                if (_parameter != null) {
                    _parameter.AfterValueChanged += ParameterChanged;
                    ParameterChanged(this, EventArgs.Empty);
                }
            }
        }

        private void ParameterChanged(object sender, EventArgs e) {
            Text = ParameterValueText.Format(_parameter.Value, NumberDecimalPlaces, null, null);
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter) Commit();
        }

        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
            Commit();
        }

        /// <summary>Writes the number typed to a double parameter; other text restores the value shown.</summary>
        private void Commit() {
            IDoubleParameter number = _parameter as IDoubleParameter;
            double value;
            if (number != null && !ReadOnly && double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                number.Value = value;
            if (_parameter != null) ParameterChanged(this, EventArgs.Empty);
        }
    }
}
