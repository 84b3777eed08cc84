// Stand-in for the host's ParameterLabel: a label that shows a numeric parameter's value (fixed
// decimals, or the custom format when UseCustomFormat is set, with the terminator after it) and
// follows its changes.
using System;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Application.Controls {
    [System.ComponentModel.DesignerCategory("")]
    public class ParameterLabel : Label {
        private IParameter _parameter;

        public int NumberDecimalPlaces { get; set; } = 2;
        public bool ShowTerminator { get; set; }
        public string Terminator { get; set; } = string.Empty;
        public bool ShowEngineeringFormat { get; set; }
        public string CustomFormat { get; set; } = "{0}";
        public bool UseCustomFormat { get; set; }

        /// <summary>The parameter shown; null unbinds the label.</summary>
        public IParameter Parameter {
            get { return _parameter; }
            set {
                if (_parameter != null) _parameter.AfterValueChanged -= ParameterChanged;
                _parameter = value;
                if (_parameter != null) {
                    _parameter.AfterValueChanged += ParameterChanged;
                    Text = ParameterValueText.Format(_parameter.Value, NumberDecimalPlaces, UseCustomFormat ? CustomFormat : null, ShowTerminator ? Terminator : null);
                }
            }
        }

        private void ParameterChanged(object sender, EventArgs e) {
            Text = ParameterValueText.Format(_parameter.Value, NumberDecimalPlaces, UseCustomFormat ? CustomFormat : null, ShowTerminator ? Terminator : null);
        }
    }

    /// <summary>The text of a parameter's value in a parameter label or text box.</summary>
    internal static class ParameterValueText {
        public static string Format(object value, int decimals, string customFormat, string terminator) {
            string text;
            if (customFormat != null) text = string.Format(customFormat, value);
            else if (value is double) text = ((double)value).ToString("F" + decimals);
            else text = Convert.ToString(value);
            return string.IsNullOrEmpty(terminator) ? text : text + " " + terminator;
        }
    }
}
