// Stand-in for the host's horizontal display line of a graph (a trigger or display level): a value on the Y axis with its label.
namespace Agilent.SA.Graph {
    public class HorizDisplayLine {
        public HorizDisplayLine() : this("Line") {
        }

        public HorizDisplayLine(string name) {
            Label = new TextDisplay(name, "") { Visible = false };
        }

        public TextDisplay Label { get; private set; }
        public bool Visible { get; set; }
        public double Value { get; set; }
        public System.Drawing.Color LineColor { get; set; } = System.Drawing.Color.White;
        public float LineWidth { get; set; } = 1;

        /// <summary>Where a graph marks a stretch of its X axis (a measured interval) with the line: its start and width.</summary>
        public double X { get; set; }
        public double Width { get; set; }

        /// <summary>Draws the line across the plot at its value while visible, and its label while annotation is on.</summary>
        public void Draw(CoordMap map, System.Drawing.Graphics g, bool annotationOn, int trace) {
            if (!Visible || map == null || g == null)
                return;
            int y = map.YTransform(Value);
            using (System.Drawing.Pen p = new System.Drawing.Pen(LineColor))
                g.DrawLine(p, map.HorzIntRange.RangeBegin, y, map.HorzIntRange.RangeEnd, y);
            if (annotationOn && Label.Visible) {
                Label.X = map.HorzIntRange.RangeBegin + 2;
                Label.Y = y - 14;
                using (System.Drawing.Brush b = new System.Drawing.SolidBrush(LineColor))
                    Label.DrawString(g, System.Drawing.SystemFonts.DefaultFont, b, true);
            }
        }
    }
}
