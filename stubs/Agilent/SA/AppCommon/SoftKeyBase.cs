// Stand-in for the host's SoftKeyBase: a soft key control with its data and help number.
using System.Windows.Forms;

namespace Agilent.SA.AppCommon {
    [System.ComponentModel.DesignerCategory("")]
    public class SoftKeyBase : Button {
        public SoftKeyBase() {
            HelpContext = -1;
        }

        public object ButtonData { get; set; }
        public int HelpContext { get; set; }
    }
}
