// Stand-in for the host's one-of-N menu of a branch key: a panel of choice keys, one a value, bound to the state object; choosing one writes its value there and goes back to the key's panel.
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class OneOfNMenuInfo : SoftPanelInfo {
        private readonly OneOfNInfoList _choices = new OneOfNInfoList();

        /// <summary>The parameter the chosen value is written to.</summary>
        public object StateObject {
            get { return _choices.BindParameter; }
            set { _choices.BindParameter = value as IParameter; }
        }

        /// <summary>Adds a choice key for the value, with its label and an optional second label line.</summary>
        public IOneOfNSelectionSoftKeyInfo Add(object value, string label, string label2 = null) {
            OneOfNSelectionSoftKeyInfo key = new OneOfNSelectionSoftKeyInfo();
            key.SetMultilineLabels(label, label2);
            key.ButtonData = value;
            key.BranchContext = ReturnToPrevious;
            _choices.Add(key);
            Add(key);
            return key;
        }

        /// <summary>Adds a choice key as above, with its help context; the image and tag are kept by the host's drawing only.</summary>
        public IOneOfNSelectionSoftKeyInfo Add(object value, string label, string label2, object image, int helpContext, object tag) {
            IOneOfNSelectionSoftKeyInfo key = Add(value, label, label2);
            key.HelpContext = helpContext;
            return key;
        }

        public IOneOfNSelectionSoftKeyInfo Add(object value, string label, string label2, object image, int helpContext) {
            return Add(value, label, label2, image, helpContext, null);
        }

        public IOneOfNSelectionSoftKeyInfo Add(object value, string label, string label2, int helpContext) {
            return Add(value, label, label2, null, helpContext, null);
        }

        public IOneOfNSelectionSoftKeyInfo Add(object value, string label, int helpContext) {
            return Add(value, label, null, null, helpContext, null);
        }
    }
}
