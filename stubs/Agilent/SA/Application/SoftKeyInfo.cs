// Stand-in for the host's soft key info base: keeps what a panel sets on a key (labels, state, handlers) and presses it.
using System;
using System.Collections.Generic;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public abstract class SoftKeyInfo : ISoftKeyInfo {
        /// <summary>What splits a label text into the key's lines (a written "\n" or a new line).</summary>
        public static readonly string[] LabelLineSeparators = { "\\n", "\n" };

        private object _buttonStyle;

        /// <summary>The parameter the key shows and sets (none on a key of no parameter).</summary>
        public virtual Keysight.SA.Data.IParameter SelectedDataParameter { get; set; }

        // The style as the kind of key holds it (its own ButtonStyle property), else kept here.
        object ISoftKeyInfo.ButtonStyle {
            get { System.Reflection.PropertyInfo p = StyleProperty(); return p == null || _buttonStyle != null ? _buttonStyle : p.GetValue(this, null); }
            set { System.Reflection.PropertyInfo p = StyleProperty(); if (p == null || value == null || !p.PropertyType.IsInstanceOfType(value)) _buttonStyle = value; else p.SetValue(this, value, null); }
        }

        private System.Reflection.PropertyInfo StyleProperty() {
            for (Type t = GetType(); t != null; t = t.BaseType) {
                System.Reflection.PropertyInfo p = t.GetProperty("ButtonStyle", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }

        private readonly List<string> _labels = new List<string>();
        private readonly List<string> _supplemental = new List<string>();
        private SoftKey _softKey;

        protected SoftKeyInfo() {
            Enabled = true;
            Visible = true;
            HelpContext = -1;
            Position = -1;
        }

        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool UserEnabled { get; set; }
        public int HelpContext { get; set; }
        HelpContextId ISoftKeyInfo.HelpContext { get { return HelpContext; } set { HelpContext = value; } }
        public SoftKeyInfoPosition Position { get; set; }
        public bool InAllPages { get; set; }

        public SoftKeyStates KeyState { get; set; }
        public bool SelectedKeyState { get; set; }
        /// <summary>The key's data, handed on to its button (a handler reads it from the sender).</summary>
        public object ButtonData {
            get { return _buttonData; }
            set {
                _buttonData = value;
                if (_softKey != null) _softKey.ButtonData = value;
            }
        }

        private object _buttonData;
        public EventHandler Click { get; set; }
        public EventHandler DisabledClick { get; set; }
        public SoftKey SoftKey {
            get { return _softKey; }
            protected set {
                _softKey = value;
                if (_softKey != null) _softKey.ButtonData = _buttonData;
                if (_softKey != null) UpdateSoftKeyLabels();
            }
        }

        /// <summary>A new empty, hidden key that holds a slot of a panel or menu.</summary>
        public static ISoftKeyInfo BlankKeyInfo {
            get {
                ImmediateActionSoftKeyInfo key = new ImmediateActionSoftKeyInfo();
                key.Visible = false;
                return key;
            }
        }
        public SoftPanelInfo PanelInfo { get; set; }

        /// <summary>The error number and message a press of the disabled key reports.</summary>
        public void SetDisabledMessage(int number, string message) {
            DisabledMessageNumber = number;
            DisabledMessage = message;
        }

        public int DisabledMessageNumber { get; private set; }
        public string DisabledMessage { get; private set; }

        public string LabelText1 { get { return Line(_labels, 0); } set { SetLine(_labels, 0, value); UpdateSoftKeyLabels(); } }
        public string LabelText2 { get { return Line(_labels, 1); } set { SetLine(_labels, 1, value); UpdateSoftKeyLabels(); } }
        public string LabelText3 { get { return Line(_labels, 2); } set { SetLine(_labels, 2, value); UpdateSoftKeyLabels(); } }
        public string SupplementalText { get { return Line(_supplemental, 0); } set { SetLine(_supplemental, 0, value); } }
        public string SupplementalText2 { get { return Line(_supplemental, 1); } set { SetLine(_supplemental, 1, value); } }


        public int DisabledErrorNumber { get; private set; }

        public void SetPropertiesFromResource(string prefix, System.Resources.ResourceManager resources) {
            string[] names = { "Label", "Label2", "Label3" };
            System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
            foreach (string name in names) {
                string text = resources.GetString(prefix + name);
                if (text == null)
                    break;
                lines.Add(text);
            }
            if (lines.Count > 0)
                SetMultilineLabels(lines.ToArray());
        }

        public void SetMultilineLabels(params string[] labels) {
            SetLines(_labels, labels);
            UpdateSoftKeyLabels();
        }

        public void SetMultilineSupplemental(params string[] lines) {
            SetLines(_supplemental, lines);
        }

        public string Label {
            get { return Join(_labels); }
        }

        public virtual string StateText {
            get { return Join(_supplemental); }
        }

        public void Press() {
            EnsureSoftKey();
            if (!Enabled) {
                if (DisabledClick != null) DisabledClick(Sender, EventArgs.Empty);
                return;
            }
            if (Controls.DialogBase.RouteSoftKey(this)) return;
            OnPress();
        }

        /// <summary>Makes the key's control, as the host does when the key's panel is shown; a kind of key that has none returns null.</summary>
        protected virtual SoftKey CreateButton() {
            return null;
        }

        /// <summary>Gives the key its control (once), whose click presses the key.</summary>
        internal void EnsureSoftKey() {
            if (_softKey != null) return;
            SoftKey button = CreateButton();
            if (button == null) return;
            button.Click += (s, e) => Press();
            SoftKey = button;
            BindEvents();
        }

        /// <summary>Hooks what a kind of key adds to its control, once the control is made.</summary>
        public virtual void BindEvents() {
        }

        /// <summary>Unhooks what BindEvents hooked.</summary>
        public virtual void UnbindEvents() {
        }

        /// <summary>The sender of Click and DisabledClick: the key's control, as in the host, or the key before it has one.</summary>
        private object Sender {
            get { return (object)_softKey ?? this; }
        }

        /// <summary>What a press of an enabled key does; the base runs the Click handlers.</summary>
        protected virtual void OnPress() {
            RaiseClick();
        }

        protected void RaiseClick() {
            if (Click != null) Click(Sender, EventArgs.Empty);
        }

        /// <summary>Opens the given panel through the panel manager that shows this key's panel.</summary>
        protected void OpenBranch(SoftPanelActivationInfo context) {
            if (context == null) return;
            SoftPanelContainer container = PanelInfo == null ? null : PanelInfo.ParentControl as SoftPanelContainer;
            if (container == null) return;
            if (context == SoftPanelInfo.ReturnToPrevious) {
                container.Previous();
            } else {
                container.SetContext(context);
            }
        }

        public virtual string DataText { get; set; }

        public void ApplyProperties() {
            UpdateSoftKeyLabels();
        }

        private void UpdateSoftKeyLabels() {
            if (_softKey == null) return;
            _softKey.LabelText1 = LabelText1;
            _softKey.LabelText2 = LabelText2;
        }

        public override string ToString() {
            return Label;
        }

        internal static string Join(List<string> lines) {
            List<string> parts = new List<string>();
            foreach (string l in lines) {
                if (!string.IsNullOrEmpty(l)) parts.Add(l.Trim());
            }
            return string.Join(" ", parts.ToArray());
        }

        internal static void SetLines(List<string> target, string[] lines) {
            target.Clear();
            if (lines == null) return;
            foreach (string l in lines) {
                if (l == null) continue;
                target.AddRange(l.Replace("\r", "").Split('\n'));
            }
        }

        private static string Line(List<string> lines, int index) {
            return index < lines.Count ? lines[index] : null;
        }

        private static void SetLine(List<string> lines, int index, string value) {
            while (lines.Count <= index) lines.Add(null);
            lines[index] = value;
        }
        /// <summary>A new hidden key that marks where a menu's next page begins.</summary>
        public static ISoftKeyInfo PageBreakInfo {
            get {
                ImmediateActionSoftKeyInfo key = new ImmediateActionSoftKeyInfo();
                key.Name = "PageBreak";
                key.Visible = false;
                return key;
            }
        }
    }
}
