// Stand-in for the host's IAlertImmediateActionSoftKeyInfo: an immediate action that the host confirms with a message box first (the stand-in takes it as confirmed).
using System.Windows.Forms;

namespace Agilent.SA.Application {
    public interface IAlertImmediateActionSoftKeyInfo : IImmediateActionSoftKeyInfo {
        MessageBoxButtons MsgBoxButtons { get; set; }
        string MsgBoxCaption { get; set; }
        MessageBoxIcon MsgBoxIcon { get; set; }
        string MsgBoxMessage { get; set; }
        bool MsgBoxCheckBox { get; set; }
        bool MsgBoxCheckBoxChecked { get; set; }
    }
}
