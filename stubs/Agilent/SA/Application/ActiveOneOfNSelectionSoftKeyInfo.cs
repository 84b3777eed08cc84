// Stand-in for the host's active one-of-N key: a press selects it in its list and makes its parameter the active function.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public class ActiveOneOfNSelectionSoftKeyInfo : SoftKeyInfo, IActiveOneOfNSelectionSoftKeyInfo {
        public ActiveOneOfNSelectionStyle ButtonStyle { get; set; }
        public object SelectedDataParameter { get; set; }
        public OneOfNInfoList OneOfNList { get; set; }

        public override string StateText {
            get {
                string value = ParameterText.Format(SelectedDataParameter);
                return OneOfNInfoList.IsSelected(this) ? ("selected " + value).Trim() : value;
            }
        }

        protected override void OnPress() {
            if (OneOfNList != null) OneOfNList.Select(this);
            SoftPanelContainer container = PanelInfo == null ? null : PanelInfo.ParentControl as SoftPanelContainer;
            if (container != null && SelectedDataParameter != null) container.ActiveFunction.SelectedObject = SelectedDataParameter;
            RaiseClick();
        }
    }
}
