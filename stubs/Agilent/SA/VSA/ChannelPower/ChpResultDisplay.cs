// Stand-in for the host's channel power result text: a metrics control that builds its text items and controls, then draws on its background.
using System.Windows.Forms;
using Agilent.SA.Graph;

namespace Agilent.SA.VSA.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class ChpResultDisplay : MetricsDisplayBase {
        public ChpResultDisplay() {
            BackColor = System.Drawing.Color.Black;
            InitializeTextDisplay();
            InitializeComponent();
        }

        protected virtual void InitializeTextDisplay() {
        }

        protected virtual void InitializeComponent() {
            SuspendLayout();
            Name = "ChpResultDisplay";
            Size = new System.Drawing.Size(800, 150);
            ResumeLayout(false);
        }

        /// <summary>Sets a value item from any thread and redraws.</summary>
        protected void SetTextDisplayValue(TextDisplay t, double value) {
            if (InvokeRequired) {
                BeginInvoke(new MethodInvoker(delegate { SetTextDisplayValue(t, value); }));
                return;
            }
            t.Value = value;
            Invalidate();
        }
    }
}
