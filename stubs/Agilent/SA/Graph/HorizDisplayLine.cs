// Stand-in for the host's horizontal display line of a graph (a trigger or display level): a value on the Y axis with its label.
namespace Agilent.SA.Graph {
    public class HorizDisplayLine {
        public HorizDisplayLine() : this("") {
        }

        public HorizDisplayLine(string name) {
            Label = new TextDisplay(name, "") { Visible = false };
        }

        public TextDisplay Label { get; private set; }
        public bool Visible { get; set; }
        public double Value { get; set; }
        public System.Drawing.Color LineColor { get; set; } = System.Drawing.Color.White;

        /// <summary>Draws the line across the map's width at Value, with its label when visible and annotation is on.</summary>
        public void Draw(CoordMap map, System.Drawing.Graphics g, bool annotationOn, int labelX) {
            if (!Visible || map == null || g == null)
                return;
            int y = map.YTransform(Value);
            IntRange x = map.HorzIntRange;
            using (System.Drawing.Pen p = new System.Drawing.Pen(LineColor))
                g.DrawLine(p, x.RangeBegin, y, x.RangeEnd, y);
            if (annotationOn && Label.Visible)
                using (System.Drawing.Font f = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8f))
                using (System.Drawing.Brush b = new System.Drawing.SolidBrush(LineColor))
                    g.DrawString(Label.Text, f, b, labelX < 0 ? x.RangeBegin + 2 : labelX, y - f.Height);
        }
    }
}
