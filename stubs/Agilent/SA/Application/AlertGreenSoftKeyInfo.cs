// Stand-in for the host's alert green key: the host's confirmation box is taken as confirmed and the action runs.
using System.Windows.Forms;

namespace Agilent.SA.Application {
    public class AlertGreenSoftKeyInfo : GreenSoftKeyInfo, IAlertGreenSoftKeyInfo {
        public MessageBoxButtons MsgBoxButtons { get; set; }
        public string MsgBoxCaption { get; set; }
        public MessageBoxIcon MsgBoxIcon { get; set; }
        public string MsgBoxMessage { get; set; }
    }
}
