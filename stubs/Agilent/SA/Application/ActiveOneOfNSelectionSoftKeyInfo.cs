// Stand-in for the host's active one-of-N key: an active-function key that is one choice of a one-of-N list; a press selects it and makes its parameter the active function.
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public class ActiveOneOfNSelectionSoftKeyInfo : ActiveFunctionSoftKeyInfo, IActiveOneOfNSelectionSoftKeyInfo {
        public new ActiveOneOfNSelectionStyle ButtonStyle { get; set; }

        public override string StateText {
            get {
                string value = ParameterText.Format(SelectedDataParameter);
                return OneOfNInfoList.IsSelected(this) ? ("selected " + value).Trim() : value;
            }
        }
    }
}
