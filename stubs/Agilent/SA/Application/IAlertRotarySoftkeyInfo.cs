// Stand-in for the host's IAlertRotarySoftkeyInfo: a toggle key the host confirms with a message box first (taken as confirmed here).
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public interface IAlertRotarySoftkeyInfo : IRotarySoftKeyInfo {
        MessageBoxButtons MsgBoxButtons { get; set; }
        string MsgBoxCaption { get; set; }
        MessageBoxIcon MsgBoxIcon { get; set; }
        string MsgBoxMessage { get; set; }
        bool MsgBoxCheckBox { get; set; }
        /// <summary>The "do not ask again" state of the confirmation box.</summary>
        IBooleanParameter MsgBoxCheckBoxChecked { get; set; }
    }
}
