// Stand-in for the host's one-of-N menu key: shows the label of the parameter's current choice; a press opens its panel, or the menu of its choices.
using System.Collections.Generic;
using System.Drawing;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class OneOfNMenuSoftKeyInfo : SoftKeyInfo, IOneOfNMenuSoftKeyInfo {
        /// <summary>One entry of the menu: a choice (Value and labels), or a key of its own (Key).</summary>
        public sealed class MenuItem {
            /// <summary>The choice as the menu's Key lists it: its value and its label.</summary>
            public readonly object[] Entry = new object[2];
            public object Value { get { return Entry[0]; } set { Entry[0] = value; } }
            public string Label { get { return Entry[1] as string; } set { Entry[1] = value; } }
            public string Label2;
            public string Supplemental;
            public int HelpContext;
            public ISoftKeyInfo Key;
            /// <summary>The choice's key on the menu's OneOfNMenuInfo, once that is made.</summary>
            public IOneOfNSelectionSoftKeyInfo Choice;
        }

        private readonly List<string> _readback = new List<string>();
        private readonly List<MenuItem> _items = new List<MenuItem>();
        private readonly List<object> _key = new List<object>();

        public OneOfNBranchStyle ButtonStyle { get; set; }
        public SoftPanelActivationInfo BranchContext { get; set; }
        public string MenuTitle { get; set; }
        public AutoReturnValue AutoReturn { get; set; }
        public IParameter Param { get; set; }

        /// <summary>The entries still in Key (an entry taken out of Key leaves the menu).</summary>
        public IList<MenuItem> Items {
            get { return _items.FindAll(i => _key.Contains(i.Key != null ? (object)i.Key : i.Entry)); }
        }

        /// <summary>The menu's entries in order: each choice as its { value, label } pair, whose label may be
        /// rewritten in place, and each key of its own (a sub-menu) as that key.</summary>
        public List<object> Key {
            get { return _key; }
        }

        private OneOfNMenuInfo _menuInfo;

        /// <summary>The menu's choice keys as a panel, made at first use; the menu the key opens takes their enabled states.</summary>
        public OneOfNMenuInfo OneOfNMenuInfo {
            get {
                if (_menuInfo == null) {
                    _menuInfo = new OneOfNMenuInfo();
                    _menuInfo.StateObject = Param;
                    foreach (MenuItem item in Items)
                        if (item.Key == null) item.Choice = _menuInfo.Add(item.Value, item.Label, item.Label2);
                }
                return _menuInfo;
            }
        }

        public void Add(object value, string label, string label2 = null, string supplemental = null, int helpContext = -1, Image image = null) {
            MenuItem item = new MenuItem { Value = value, Label = label, Label2 = label2, Supplemental = supplemental, HelpContext = helpContext };
            _items.Add(item);
            _key.Add(item.Entry);
        }

        public void Add(object value, string label, int helpContext) {
            Add(value, label, null, null, helpContext);
        }

        public void Add(object value, string label, string label2, int helpContext) {
            Add(value, label, label2, null, helpContext);
        }

        public void Add(ISoftKeyInfo key) {
            if (key == null) return;
            _items.Add(new MenuItem { Key = key });
            _key.Add(key);
        }

        // The menu's settings take effect as they are set: nothing is left to apply.
        public void ApplyProperties() {
        }

        public void RefreshReadback() {
            if (SoftKey != null) SoftKey.Invalidate();
        }

        public void SetMultilineReadback(params string[] lines) {
            SetLines(_readback, lines);
        }

        /// <summary>The first and second readback lines.</summary>
        public string Readback1 {
            get { return _readback.Count > 0 ? _readback[0] : null; }
            set { SetReadbackLine(0, value); }
        }

        public string Readback2 {
            get { return _readback.Count > 1 ? _readback[1] : null; }
            set { SetReadbackLine(1, value); }
        }

        private void SetReadbackLine(int index, string line) {
            while (_readback.Count <= index) _readback.Add(string.Empty);
            _readback[index] = line ?? string.Empty;
            RefreshReadback();
        }

        public override string StateText {
            get {
                string label = Param == null ? null : ChoiceLabel(Param.Value);
                if (label != null) return label;
                string readback = Join(_readback);
                return readback.Length > 0 ? readback : ParameterText.Format(Param);
            }
        }

        /// <summary>The label of the choice holding the value, searched through the sub-menus too; null when none does.</summary>
        private string ChoiceLabel(object value) {
            foreach (MenuItem item in Items) {
                if (item.Key == null) {
                    if (ParameterText.Same(item.Value, value)) return item.Label;
                } else {
                    OneOfNMenuSoftKeyInfo sub = item.Key as OneOfNMenuSoftKeyInfo;
                    string label = sub == null ? null : sub.ChoiceLabel(value);
                    if (label != null) return label;
                }
            }
            return null;
        }

        protected override void OnPress() {
            RaiseClick();
            if (BranchContext != null) {
                OpenBranch(BranchContext);
            } else if (_key.Count > 0 && Param != null) {
                OpenBranch(new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), this));
            }
        }

        public void Add(object value) {
            Add(value, -1);
        }

        public void Add(object value, int helpContext) {
            Add(value, value == null ? string.Empty : value.ToString(), null, null, helpContext);
        }
    }
}
