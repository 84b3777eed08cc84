// Stand-in for the host's alert rotary key: the host's confirmation box is taken as confirmed, the rest is a rotary key.
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class AlertRotarySoftkeyInfo : RotarySoftKeyInfo, IAlertRotarySoftkeyInfo {
        public MessageBoxButtons MsgBoxButtons { get; set; }
        public string MsgBoxCaption { get; set; }
        public MessageBoxIcon MsgBoxIcon { get; set; }
        public string MsgBoxMessage { get; set; }
        public bool MsgBoxCheckBox { get; set; }
        public IBooleanParameter MsgBoxCheckBoxChecked { get; set; }
    }
}
