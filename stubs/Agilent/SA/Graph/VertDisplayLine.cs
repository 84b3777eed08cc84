// Stand-in for the host graph's vertical display line: a line at an x value (a trigger or burst edge), drawn when visible.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class VertDisplayLine {
        public VertDisplayLine() {
            LineColor = Color.White;
        }

        public Color LineColor { get; set; }
        public bool Visible { get; set; }
        public double Value { get; set; }
        public float LineWidth { get; set; } = 1;

        public void Draw(CoordMap map, Graphics g) {
            Draw(map, g, true, 0);
        }

        public void Draw(CoordMap map, Graphics g, bool fullHeight) {
            Draw(map, g, fullHeight, 0);
        }

        /// <summary>Draws the line at its value across the plot's height (the other arguments are kept by the host's drawing only).</summary>
        public void Draw(CoordMap map, Graphics g, bool fullHeight, int index) {
            if (map == null || g == null) return;
            int x = map.XTransform(Value);
            using (Pen pen = new Pen(LineColor, LineWidth))
                g.DrawLine(pen, x, map.VertIntRange.RangeBegin, x, map.VertIntRange.RangeEnd);
        }
    }
}
