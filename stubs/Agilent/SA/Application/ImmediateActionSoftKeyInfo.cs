// Stand-in for the host's immediate-action key: a press runs its Click handlers (sent from its ImmediateActionButton once it has one), then opens its BranchContext if it has one.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public class ImmediateActionSoftKeyInfo : SoftKeyInfo, IImmediateActionSoftKeyInfo {
        public ImmediateActionStyle ButtonStyle { get; set; }
        public SoftPanelActivationInfo BranchContext { get; set; }

        protected override SoftKey CreateButton() {
            return new ImmediateActionButton();
        }

        protected override void OnPress() {
            RaiseClick();
            // A key drawn to keep its panel open stays there whatever its branch.
            if (ButtonStyle != ImmediateActionStyle.KeepInCurrentPanel) OpenBranch(BranchContext);
        }
    }
}
