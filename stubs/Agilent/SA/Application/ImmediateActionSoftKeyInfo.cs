// Stand-in for the host's immediate-action key: a press selects it in its one-of-N group (if any), runs its Click handlers (sent from its ImmediateActionButton once it has one), then opens its BranchContext if it has one.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public class ImmediateActionSoftKeyInfo : SoftKeyInfo, IImmediateActionSoftKeyInfo, IOneOfNSelectionInfo {
        public ImmediateActionStyle ButtonStyle { get; set; }
        /// <summary>The one-of-N group of keys the key belongs to, if any (a paging key tells its kind by ButtonData).</summary>
        public OneOfNInfoList OneOfNList { get; set; }
        public SoftPanelActivationInfo BranchContext { get; set; }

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
