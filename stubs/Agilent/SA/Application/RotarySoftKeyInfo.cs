// Stand-in for the host's rotary (toggle) key: a press steps the bound boolean or enum parameter to its next element.
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class RotarySoftKeyInfo : SoftKeyInfo, IRotarySoftKeyInfo {
        private readonly List<KeyValuePair<string, object>> _elements = new List<KeyValuePair<string, object>>();

        public RotaryStyle ButtonStyle { get; set; }
        public IBooleanParameter SelectedBooleanParameter { get; set; }
        public IEnumParameter SelectedEnumParameter { get; set; }

        public void AddElement(string label, object value) {
            _elements.Add(new KeyValuePair<string, object>(label, value));
        }

        /// <summary>The choices, each labelled with the member's name.</summary>
        public void AddElement(params Enum[] values) {
            foreach (Enum value in values) AddElement(value.ToString(), value);
        }

        public void AddElement(IEnumParameter param) {
            if (param == null || param.EnumType == null) return;
            ArrayList added = new ArrayList();
            foreach (object value in Enum.GetValues(param.EnumType)) {
                if (param.Members != null && !param.Members.ContainsKey(value)) continue;
                // A member with two names is one choice.
                if (added.Contains(value)) continue;
                added.Add(value);
                EnumMemberInfo member = param.GetEnumMemberInfo(value);
                AddElement(member == null ? value.ToString() : member.DisplayName, value);
            }
        }

        public List<string> RotaryTexts {
            get { return _elements.ConvertAll(e => e.Key); }
            set {
                for (int i = 0; value != null && i < value.Count; i++) {
                    if (i < _elements.Count) _elements[i] = new KeyValuePair<string, object>(value[i], _elements[i].Value);
                    else _elements.Add(new KeyValuePair<string, object>(value[i], null));
                }
            }
        }

        public void CreateSoftKey() {
            if (SoftKey == null) SoftKey = new SoftKey();
        }

        public override string StateText {
            get {
                if (SelectedBooleanParameter != null) return BooleanLabel(SelectedBooleanParameter.Value);
                if (SelectedEnumParameter != null) {
                    for (int i = 0; i < _elements.Count; i++) {
                        if (ParameterText.Same(ValueOf(i), SelectedEnumParameter.Value)) return _elements[i].Key;
                    }
                    return ParameterText.Format(SelectedEnumParameter);
                }
                return base.StateText;
            }
        }

        protected override void OnPress() {
            if (SelectedBooleanParameter != null) {
                SelectedBooleanParameter.Value = !SelectedBooleanParameter.Value;
            } else if (SelectedEnumParameter != null) {
                object next = NextValue(SelectedEnumParameter);
                if (next != null) SelectedEnumParameter.Value = next;
            }
            RaiseClick();
        }

        private string BooleanLabel(bool value) {
            foreach (KeyValuePair<string, object> e in _elements) {
                if (e.Value is bool && (bool)e.Value == value) return e.Key;
            }
            // AddElement(onLabel, offLabel) names both states in one call.
            if (_elements.Count == 1 && _elements[0].Value is string) return value ? _elements[0].Key : (string)_elements[0].Value;
            if (_elements.Count == 2 && !(_elements[0].Value is bool)) return value ? _elements[0].Key : _elements[1].Key;
            return value ? "On" : "Off";
        }

        private object NextValue(IEnumParameter param) {
            List<object> values = new List<object>();
            for (int i = 0; i < _elements.Count; i++) values.Add(ValueOf(i));
            if (values.Count == 0 && param.EnumType != null) {
                // With no choices of its own, the key steps through the parameter's members, each value once.
                foreach (object v in Enum.GetValues(param.EnumType)) {
                    if (!values.Contains(v) && (param.Members == null || param.Members.ContainsKey(v))) values.Add(v);
                }
            }
            if (values.Count == 0) return null;
            for (int i = 0; i < values.Count; i++) {
                if (ParameterText.Same(values[i], param.Value)) return values[(i + 1) % values.Count];
            }
            return values[0];
        }

        // A choice given by its text alone (RotaryTexts) stands for the enum's member in its place.
        private object ValueOf(int i) {
            object value = _elements[i].Value;
            if (value != null || SelectedEnumParameter == null || SelectedEnumParameter.EnumType == null || !SelectedEnumParameter.EnumType.IsEnum) return value;
            Array members = Enum.GetValues(SelectedEnumParameter.EnumType);
            return i < members.Length ? members.GetValue(i) : null;
        }
    }
}
