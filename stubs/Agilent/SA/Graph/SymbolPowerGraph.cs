// Stand-in for the host's symbol (chip) power graph: a draw engine graph of the power of each symbol or chip,
// with the slot boundary lines (the first slot's offset and the slot interval) drawn over it; the X axis edges read
// the symbols the graph's edge texts are given (the graph spans chips), with no unit.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SymbolPowerGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public SymbolPowerGraph() : base(2) {
            Name = "SymbolPowerGraph";
            XUnit = "";
        }

        public SlotLine SlotLineOffset { get; } = new SlotLine();
        public SlotLine SlotLineInterval { get; } = new SlotLine();
        public Label XAxisTitle { get; } = new Label();

        protected override void OnPaint(PaintEventArgs e) {
            LowerLeftText = double.IsNaN(XLeftText.Value) ? null : XLeftText.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            LowerRightText = double.IsNaN(XRightText.Value) ? null : XRightText.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            base.OnPaint(e);
            double span = StopX - StartX;
            Rectangle r = Graticule.DrawArea;
            if (span <= 0 || r.Width < 1) return;
            foreach (SlotLine line in new[] { SlotLineOffset, SlotLineInterval }) {
                if (!line.Visible) continue;
                using (Pen p = new Pen(line.LineColor)) {
                    double step = line == SlotLineInterval && line.Width > 0 ? line.Width : span;
                    for (double x = line.X; x <= StopX && x >= StartX - step; x += step) {
                        if (x < StartX) continue;
                        float px = (float)(r.Left + (x - StartX) / span * r.Width);
                        e.Graphics.DrawLine(p, px, r.Top, px, r.Bottom);
                    }
                }
            }
        }
    }
}
