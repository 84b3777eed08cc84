// Stand-in for the host's alert immediate-action key: the host's confirmation box is taken as confirmed and the action runs.
using System.Windows.Forms;

namespace Agilent.SA.Application {
    public class AlertImmediateActionSoftKeyInfo : ImmediateActionSoftKeyInfo, IAlertImmediateActionSoftKeyInfo {
        public MessageBoxButtons MsgBoxButtons { get; set; }
        public string MsgBoxCaption { get; set; }
        public MessageBoxIcon MsgBoxIcon { get; set; }
        public string MsgBoxMessage { get; set; }
        public bool MsgBoxCheckBox { get; set; }
        public bool MsgBoxCheckBoxChecked { get; set; }
    }
}
