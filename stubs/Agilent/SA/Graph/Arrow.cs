// Stand-in for the host's Arrow symbol: a vertical double-headed arrow drawn between two heights of a graph.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class Arrow {
        public bool On { get; set; }
        public Color SymColor { get; set; } = Color.White;

        /// <summary>Draws the arrow at x from yTop to yBottom (pixels), with a head at each end.</summary>
        public void DrawSymbol(System.Drawing.Graphics g, int x, int yTop, int yBottom) {
            if (!On) return;
            using (Pen pen = new Pen(SymColor)) {
                g.DrawLine(pen, x, yTop, x, yBottom);
                g.DrawLine(pen, x - 3, yTop + 4, x, yTop);
                g.DrawLine(pen, x + 3, yTop + 4, x, yTop);
                g.DrawLine(pen, x - 3, yBottom - 4, x, yBottom);
                g.DrawLine(pen, x + 3, yBottom - 4, x, yBottom);
            }
        }
    }
}
