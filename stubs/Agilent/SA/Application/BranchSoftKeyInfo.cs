// Stand-in for the host's branch key: a press runs its Click handlers and opens its BranchContext through the panel manager.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public class BranchSoftKeyInfo : SoftKeyInfo, IBranchSoftKeyInfo, IBranchInfo {
        public BranchStyle ButtonStyle { get; set; }
        /// <summary>The texts a rotary branch key steps through; kept as set.</summary>
        public System.Collections.Generic.List<string> RotaryTexts { get; set; } = new System.Collections.Generic.List<string>();
        public SoftPanelActivationInfo BranchContext { get; set; }
        public string IndirectText { get; set; }
        public OneOfNMenuInfo OneOfNMenuInfo { get; set; }
        public bool AutoExpandOneOfNMenu { get; set; }
        public OneOfNInfoList OneOfNList { get; set; }

        public override string StateText {
            get { return string.IsNullOrEmpty(IndirectText) ? base.StateText : IndirectText; }
        }

        protected override void OnPress() {
            RaiseClick();
            // A key with a menu of choices and no panel of its own opens its menu.
            OpenBranch(BranchContext == null && OneOfNMenuInfo != null ? new SoftPanelActivationInfo(OneOfNMenuInfo) : BranchContext);
        }
    }
}
