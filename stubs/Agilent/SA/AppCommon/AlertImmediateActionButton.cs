// Stand-in for the host's AlertImmediateActionButton: the control of an alert key; the host asks first with a message box, the stand-in takes it as confirmed.
using System;
using System.Windows.Forms;
using Keysight.SA.Data;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class AlertImmediateActionButton : ImmediateActionButton {
        public MessageBoxButtons MsgBoxButtons { get; set; }
        public string MsgBoxCaption { get; set; }
        public MessageBoxIcon MsgBoxIcon { get; set; }
        public string MsgBoxMessage { get; set; }
        public bool MsgBoxCheckBox { get; set; }
        public IBooleanParameter MsgBoxCheckBoxChecked { get; set; }

        /// <summary>Clicks the key from code: the confirmation is taken as given and the click runs.</summary>
        public void PsuedoClick(EventArgs e) {
            OnClick(e ?? EventArgs.Empty);
        }
    }
}
