// Stand-in for the host's alert immediate-action key: the host's confirmation box is taken as confirmed and the action runs.
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class AlertImmediateActionSoftKeyInfo : ImmediateActionSoftKeyInfo, IAlertImmediateActionSoftKeyInfo {
        public MessageBoxButtons MsgBoxButtons { get; set; }
        public string MsgBoxCaption { get; set; }
        public MessageBoxIcon MsgBoxIcon { get; set; }
        public string MsgBoxMessage { get; set; }
        public bool MsgBoxCheckBox { get; set; }
        public IBooleanParameter MsgBoxCheckBoxChecked { get; set; }

        protected override SoftKey CreateButton() {
            return new AlertImmediateActionButton();
        }
    }
}
