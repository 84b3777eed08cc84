// Stand-in for the host's RotaryButton: a key control that steps through its choices (label and value) on each press.
using System.Collections.Generic;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class RotaryButton : SoftKey {
        private readonly List<KeyValuePair<string, object>> _elements = new List<KeyValuePair<string, object>>();

        /// <summary>True when the key's owner handles the press itself instead of the key stepping its choice.</summary>
        public bool OwnerClick { get; set; }

        /// <summary>True once the key has choices.</summary>
        protected bool HasChoices { get { return _elements.Count > 0; } }

        /// <summary>The index of the choice shown.</summary>
        public int SelectedIndex { get; private set; }

        /// <summary>Adds a choice; the key steps through them in the order added.</summary>
        public void AddElement(string label, object value) {
            _elements.Add(new KeyValuePair<string, object>(label, value));
        }

        /// <summary>Adds each choice of an enum setting, labelled with its shown name, and binds the key to it.</summary>
        public void AddElement(Keysight.SA.Data.IEnumParameter parameter) {
            foreach (object value in System.Enum.GetValues(parameter.Value.GetType()))
                AddElement(Agilent.SA.Utils.EnumUtils.GetGuiName((System.Enum)value), value);
            SelectedEnumParameter = parameter;
        }

        /// <summary>Adds the two choices of an on/off setting and binds the key to it.</summary>
        public void AddElement(string onLabel, string offLabel, Keysight.SA.Data.IBooleanParameter parameter) {
            AddElement(onLabel, true);
            AddElement(offLabel, false);
            SelectedBooleanParameter = parameter;
        }

        // The choice the bound setting holds, or -1.
        private int Current() {
            object value = SelectedEnumParameter != null ? SelectedEnumParameter.Value : SelectedBooleanParameter != null ? (object)SelectedBooleanParameter.Value : null;
            return _elements.FindIndex(c => Agilent.SA.Application.ParameterText.Same(c.Value, value));
        }

        /// <summary>The label of the choice the bound setting holds, else the setting's value.</summary>
        public override string ValueText {
            get { int i = Current(); return i >= 0 ? _elements[i].Key : base.ValueText; }
        }

        protected override void OnClick(System.EventArgs e) {
            if (!OwnerClick && _elements.Count > 0) {
                int current = Current();
                SelectedIndex = ((current >= 0 ? current : SelectedIndex) + 1) % _elements.Count;
                object value = _elements[SelectedIndex].Value;
                SupplementalText = _elements[SelectedIndex].Key;
                if (SelectedBooleanParameter != null && value is bool)
                    SelectedBooleanParameter.Value = (bool)value;
                else if (SelectedEnumParameter != null && value != null)
                    SelectedEnumParameter.Value = value;
            } else if (!OwnerClick && SelectedBooleanParameter != null) {
                SelectedBooleanParameter.Value = !SelectedBooleanParameter.Value;
            }
            base.OnClick(e);
        }
    }
}
