// Stand-in for the host's one-of-N branch choice: a press selects it in its list, then opens its panel.
namespace Agilent.SA.Application {
    public class OneOfNSelectionBranchSoftKeyInfo : BranchSoftKeyInfo, IOneOfNSelectionBranchSoftKeyInfo {
        public OneOfNInfoList OneOfNList { get; set; }

        /// <summary>The key's control, made on first call.</summary>
        public Agilent.SA.AppCommon.SoftKey CreateSoftKey() {
            if (SoftKey == null) SoftKey = new Agilent.SA.AppCommon.SoftKey();
            return SoftKey;
        }

        public override string StateText {
            get { return OneOfNInfoList.IsSelected(this) ? "selected" : base.StateText; }
        }

        protected override void OnPress() {
            if (OneOfNList != null) OneOfNList.Select(this);
            base.OnPress();
        }
    }
}
