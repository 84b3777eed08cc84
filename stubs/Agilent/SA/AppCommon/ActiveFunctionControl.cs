// Stand-in for the host's ActiveFunctionControl: shows the active function's parameter and takes typed entry into it.
using System;
using System.Text;
using System.Windows.Forms;
using Agilent.SA.Application;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class ActiveFunctionControl : Label {
        private object _selectedObject;
        private readonly StringBuilder _input = new StringBuilder();

        public event EventHandler SelectedObjectChanged;

        /// <summary>The parameter that entered values go to; null when there is no active function. Dynamic, as callers read its Key.</summary>
        public dynamic SelectedObject {
            get { return _selectedObject; }
            set {
                object selected = value;
                if (_input.Length > 0) EndInput();
                if (ReferenceEquals(_selectedObject, selected)) return;
                _selectedObject = selected;
                UpdateText();
                if (SelectedObjectChanged != null) SelectedObjectChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>True while typed characters wait for Enter.</summary>
        /// <summary>Leaves no active function.</summary>
        public void Clear() {
            SelectedObject = null;
        }

        public bool InputInProgress() {
            return _input.Length > 0;
        }

        /// <summary>Takes a typed key: digits, sign, point and unit letters gather; Enter writes them, Escape drops them.</summary>
        public void InputText(Keys key) {
            if (key == Keys.Enter) {
                EndInput();
            } else if (key == Keys.Escape) {
                _input.Length = 0;
                UpdateText();
            } else if (key == Keys.Back) {
                if (_input.Length > 0) _input.Length--;
                UpdateText();
            } else {
                char c = KeyChar(key);
                if (c != '\0') {
                    _input.Append(c);
                    Text = _input.ToString();
                }
            }
        }

        public void InputText(string text) {
            _input.Append(text);
            Text = _input.ToString();
        }

        /// <summary>Writes what was typed to the selected parameter.</summary>
        public void EndInput() {
            string text = _input.ToString();
            _input.Length = 0;
            if (text.Trim().Length > 0 && _selectedObject != null) ParameterText.Write(_selectedObject, text);
            UpdateText();
        }

        /// <summary>Ends the entry with a unit terminator (G, M, k, ...): the unit is added to what was typed.</summary>
        public void TerminateInput(string terminator) {
            if (_input.Length > 0) _input.Append(" " + terminator);
        }

        private bool _parameterHidden;

        /// <summary>True while a parameter is the active function and its entry is not hidden (a dialog that takes the
        /// entry itself hides it while it is open).</summary>
        public bool ParameterVisible {
            get { return _selectedObject != null && !_parameterHidden; }
            set { _parameterHidden = !value; }
        }

        public void UpdateText() {
            Text = ParameterText.Format(_selectedObject);
        }

        private static char KeyChar(Keys key) {
            if (key >= Keys.D0 && key <= Keys.D9) return (char)('0' + (key - Keys.D0));
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9) return (char)('0' + (key - Keys.NumPad0));
            if (key == Keys.OemPeriod || key == Keys.Decimal) return '.';
            if (key == Keys.OemMinus || key == Keys.Subtract) return '-';
            if (key >= Keys.A && key <= Keys.Z) return (char)('a' + (key - Keys.A));
            return '\0';
        }
    }
}
