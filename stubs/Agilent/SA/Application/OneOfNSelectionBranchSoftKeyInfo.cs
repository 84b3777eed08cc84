// Stand-in for the host's one-of-N branch choice: a press selects it in its list, then opens its panel.
namespace Agilent.SA.Application {
    public class OneOfNSelectionBranchSoftKeyInfo : BranchSoftKeyInfo, IOneOfNSelectionBranchSoftKeyInfo {
        public OneOfNInfoList OneOfNList { get; set; }

        public override string StateText {
            get { return OneOfNInfoList.IsSelected(this) ? "selected" : base.StateText; }
        }

        protected override void OnPress() {
            if (OneOfNList != null) OneOfNList.Select(this);
            base.OnPress();
        }
    }
}
