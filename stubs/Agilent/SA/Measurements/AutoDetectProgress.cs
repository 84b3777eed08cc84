// Stand-in for the host's auto-detection progress dialog that the digital video measurements report through.
using System.Windows.Forms;

namespace Agilent.SA.Measurements {
    [System.ComponentModel.DesignerCategory("")]
    public class AutoDetectProgress : Form {
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Fill };

        public AutoDetectProgress(bool topMost) {
            Text = "Auto Detect";
            TopMost = topMost;
            Controls.Add(_bar);
        }

        public void ResetProgressBar() {
            _bar.Value = _bar.Minimum;
        }
    }
}
