// Stand-in for the host's code domain I/Q error metrics display: the channel's code, EVM, magnitude and phase
// error, power ratio and channel power, each a label and its value, drawn one line each while visible.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IqErrorMetrics : MetricsDisplayBase {
        public TextDisplay LabelTDpch { get; } = new TextDisplay("T Dpch", "") { Visible = true };
        public TextDisplay LabelTHSDpcch { get; } = new TextDisplay("T HS-Dpcch", "") { Visible = true };
        public TextDisplay ValueTau { get; } = new TextDisplay("Tau", "") { Visible = true };
        public TextDisplay ValueSymbsAndSlot { get; } = new TextDisplay("Symbols/Slot", "") { Visible = true };
        public TextDisplay ValueCode { get; } = new TextDisplay("Code", "") { Visible = true };
        public TextDisplay ValueEvmRms { get; } = new TextDisplay("EVM", "%") { Visible = true };
        public TextDisplay ValueEvmPeak { get; } = new TextDisplay("Peak EVM", "%") { Visible = true };
        public TextDisplay ValueMagError { get; } = new TextDisplay("Mag Error", "%") { Visible = true };
        public TextDisplay ValuePhaseError { get; } = new TextDisplay("Phase Error", "deg") { Visible = true };
        public TextDisplay ValueTotalPower { get; } = new TextDisplay("Total Power Ratio", "dB") { Visible = true };
        public TextDisplay ValueChannelPower { get; } = new TextDisplay("Channel Power", "") { Visible = true };

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            int y = 5;
            using (Font font = new Font("Arial", 9)) {
                foreach (TextDisplay t in new[] { LabelTDpch, LabelTHSDpcch, ValueTau, ValueSymbsAndSlot, ValueCode, ValueEvmRms,
                    ValueEvmPeak, ValueMagError, ValuePhaseError, ValueTotalPower, ValueChannelPower }) {
                    if (!t.Visible) continue;
                    e.Graphics.DrawString(t.Name + ": " + t.Text, font, WhiteBrush, 5, y);
                    y += font.Height + 2;
                }
            }
        }
    }
}
