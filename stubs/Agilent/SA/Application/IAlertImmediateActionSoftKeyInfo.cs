// Stand-in for the host's IAlertImmediateActionSoftKeyInfo: an immediate action that the host confirms with a message box first (the stand-in takes it as confirmed).
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public interface IAlertImmediateActionSoftKeyInfo : IImmediateActionSoftKeyInfo {
        MessageBoxButtons MsgBoxButtons { get; set; }
        string MsgBoxCaption { get; set; }
        MessageBoxIcon MsgBoxIcon { get; set; }
        string MsgBoxMessage { get; set; }
        bool MsgBoxCheckBox { get; set; }
        /// <summary>The "do not ask again" state of the confirmation box.</summary>
        IBooleanParameter MsgBoxCheckBoxChecked { get; set; }
    }
}
