// Stand-in for the host's immediate-action key: a press selects it in its one-of-N group (if any), runs its Click handlers (sent from its ImmediateActionButton once it has one), then opens its BranchContext if it has one.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public class ImmediateActionSoftKeyInfo : SoftKeyInfo, IImmediateActionSoftKeyInfo {
        public ImmediateActionStyle ButtonStyle { get; set; }
        public SoftPanelActivationInfo BranchContext { get; set; }
        /// <summary>The one-of-N group the key is a choice of, if any: a press selects it there first.</summary>
        public OneOfNInfoList OneOfNList { get; set; }

        protected override SoftKey CreateButton() {
            return new ImmediateActionButton();
        }

        protected override void OnPress() {
            if (OneOfNList != null) OneOfNList.Select(this);
            RaiseClick();
            // A key drawn to keep its panel open stays there whatever its branch.
            if (ButtonStyle != ImmediateActionStyle.KeepInCurrentPanel) OpenBranch(BranchContext);
        }
    }
}
