// Stand-in for the host's one-of-N menu key: shows the label of the parameter's current choice; a press opens its panel, or a menu of its choices.
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class OneOfNMenuSoftKeyInfo : SoftKeyInfo, IOneOfNMenuSoftKeyInfo {
        private readonly List<string> _readback = new List<string>();
        private readonly List<KeyValuePair<string, object>> _items = new List<KeyValuePair<string, object>>();

        public OneOfNBranchStyle ButtonStyle { get; set; }
        public SoftPanelActivationInfo BranchContext { get; set; }
        public string MenuTitle { get; set; }
        public IParameter Param { get; set; }

        public IList<KeyValuePair<string, object>> Items {
            get { return _items; }
        }

        public void Add(string label, object value) {
            _items.Add(new KeyValuePair<string, object>(label, value));
        }

        public void SetMultilineReadback(params string[] lines) {
            SetLines(_readback, lines);
        }

        public override string StateText {
            get {
                if (Param != null) {
                    foreach (KeyValuePair<string, object> item in _items) {
                        if (ParameterText.Same(item.Value, Param.Value)) return item.Key;
                    }
                }
                string readback = Join(_readback);
                return readback.Length > 0 ? readback : ParameterText.Format(Param);
            }
        }

        protected override void OnPress() {
            RaiseClick();
            if (BranchContext != null) {
                OpenBranch(BranchContext);
            } else if (_items.Count > 0 && Param != null) {
                OpenBranch(new SoftPanelActivationInfo(new OneOfNMenuChoicesPanelInfo(this)));
            }
        }
    }
}
