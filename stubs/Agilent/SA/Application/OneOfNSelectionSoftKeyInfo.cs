// Stand-in for the host's one-of-N choice key: a press writes its ButtonData to its list's parameter, runs Click, then branches.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public class OneOfNSelectionSoftKeyInfo : ImmediateActionSoftKeyInfo, IOneOfNSelectionSoftKeyInfo {
        public OneOfNInfoList OneOfNList { get; set; }

        public override string StateText {
            get { return OneOfNInfoList.IsSelected(this) ? "selected" : base.StateText; }
        }

        protected override SoftKey CreateButton() {
            return new OneOfNSelectionButton();
        }

        protected override void OnPress() {
            if (OneOfNList != null) OneOfNList.Select(this);
            base.OnPress();
        }
    }
}
