// Stand-in for the host's IAlertGreenSoftKeyInfo: a green key the host confirms with a message box first (taken as confirmed here).
using System.Windows.Forms;

namespace Agilent.SA.Application {
    public interface IAlertGreenSoftKeyInfo : IGreenSoftKeyInfo {
        MessageBoxButtons MsgBoxButtons { get; set; }
        string MsgBoxCaption { get; set; }
        MessageBoxIcon MsgBoxIcon { get; set; }
        string MsgBoxMessage { get; set; }
    }
}
