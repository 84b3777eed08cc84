// Stand-in for the host's IAlertRotarySoftkeyInfo: a toggle key the host confirms with a message box first (taken as confirmed here).
using System.Windows.Forms;

namespace Agilent.SA.Application {
    public interface IAlertRotarySoftkeyInfo : IRotarySoftKeyInfo {
        MessageBoxButtons MsgBoxButtons { get; set; }
        string MsgBoxCaption { get; set; }
        MessageBoxIcon MsgBoxIcon { get; set; }
        string MsgBoxMessage { get; set; }
        bool MsgBoxCheckBox { get; set; }
        bool MsgBoxCheckBoxChecked { get; set; }
    }
}
