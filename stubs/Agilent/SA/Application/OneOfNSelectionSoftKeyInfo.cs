// Stand-in for the host's one-of-N choice key: a press writes its ButtonData to its list's parameter, runs Click, then branches.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public class OneOfNSelectionSoftKeyInfo : ImmediateActionSoftKeyInfo, IOneOfNSelectionSoftKeyInfo, IBranchInfo {
        public OneOfNSelectionSoftKeyInfo() {
        }

        /// <summary>A key made as the factory makes one of the interface type given.</summary>
        public OneOfNSelectionSoftKeyInfo(System.Type infoType) {
        }

        public override string StateText {
            get {
                // A list bound to a parameter shows the parameter's choice; an unbound one the key the panel lit.
                bool bound = OneOfNList != null && OneOfNList.BindParameter != null;
                return (bound ? OneOfNInfoList.IsSelected(this) : IsLit(KeyState)) ? "selected" : base.StateText;
            }
        }

        /// <summary>True for the key states a panel sets to light the chosen key of an unbound list.</summary>
        public static bool IsLit(SoftKeyStates state) {
            const SoftKeyStates lit = SoftKeyStates.NormalOn | SoftKeyStates.Highlighted | SoftKeyStates.activeCurrent
                | SoftKeyStates.Selected | SoftKeyStates.On | SoftKeyStates.RadioChecked | SoftKeyStates.KeyOn;
            return (state & lit) != 0;
        }

        protected override SoftKey CreateButton() {
            return new OneOfNSelectionButton();
        }

        public OneOfNInfoList OneOfNList { get; set; }

        protected override void OnPress() {
            // The key's control carries its ButtonData, as Click handlers read it from the sender.
            if (SoftKey != null) SoftKey.ButtonData = ButtonData;
            if (OneOfNList != null) OneOfNList.Select(this);
            base.OnPress();
        }
    }
}
