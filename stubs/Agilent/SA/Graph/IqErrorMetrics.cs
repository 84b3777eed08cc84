// Stand-in for the host's code domain I/Q error metrics display: the channel's code, EVM, magnitude and phase
// error, power ratio and channel power, each a name and its value, drawn one line each while visible, within the pane.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IqErrorMetrics : MetricsDisplayBase {
        public TextDisplay LabelTDpch { get; } = new TextDisplay("T Dpch", "") { Visible = true };
        public TextDisplay LabelTHSDpcch { get; } = new TextDisplay("T HS-Dpcch", "") { Visible = false };
        public TextDisplay ValueTau { get; } = new TextDisplay("Tau", "") { Visible = true };
        public TextDisplay ValueSymbsAndSlot { get; } = new TextDisplay("Symbols/Slot", "") { Visible = true };
        public TextDisplay ValueCode { get; } = new TextDisplay("Code", "") { Visible = true };
        public TextDisplay ValueEvmRms { get; } = new TextDisplay("EVM", "%") { Visible = true };
        public TextDisplay ValueEvmPeak { get; } = new TextDisplay("Peak EVM", "%") { Visible = true };
        public TextDisplay ValueMagError { get; } = new TextDisplay("Mag Error", "%") { Visible = true };
        public TextDisplay ValuePhaseError { get; } = new TextDisplay("Phase Error", "deg") { Visible = true };
        public TextDisplay ValueTotalPower { get; } = new TextDisplay("Total Power Ratio", "dB") { Visible = true };
        public TextDisplay ValueChannelPower { get; } = new TextDisplay("Channel Power", "") { Visible = true };

        // Each shown item: its name in the left column, its value (the item's text after its name) in the right,
        // the font made smaller until both columns and all lines fit the pane.
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            TextDisplay[] shown = Shown();
            for (float size = 9; ; size -= 0.5f) {
                using (Font font = new Font("Arial", size)) {
                    float names = 0, values = 0;
                    foreach (TextDisplay t in shown) {
                        names = System.Math.Max(names, e.Graphics.MeasureString(t.Name + ":", font).Width);
                        values = System.Math.Max(values, e.Graphics.MeasureString(ValueText(t), font).Width);
                    }
                    if (size > 6 && (names + values + 14 > Width || shown.Length * (font.Height + 2) + 5 > Height)) continue;
                    int y = 5;
                    foreach (TextDisplay t in shown) {
                        e.Graphics.DrawString(t.Name + ":", font, WhiteBrush, 5, y);
                        e.Graphics.DrawString(ValueText(t), font, WhiteBrush, 9 + names, y);
                        y += font.Height + 2;
                    }
                    return;
                }
            }
        }

        private TextDisplay[] Shown() {
            return new[] { LabelTDpch, LabelTHSDpcch, ValueTau, ValueSymbsAndSlot, ValueCode, ValueEvmRms, ValueEvmPeak,
                ValueMagError, ValuePhaseError, ValueTotalPower, ValueChannelPower }.Where(t => t.Visible).ToArray();
        }

        /// <summary>The lines drawn: each shown item's name and its value.</summary>
        public string[] Lines {
            get { return Shown().Select(t => t.Name + ": " + ValueText(t)).ToArray(); }
        }

        private static string ValueText(TextDisplay t) {
            string text = t.Text, name = t.Name ?? string.Empty;
            return text.StartsWith(name) ? text.Substring(name.Length) : text;
        }
    }
}
