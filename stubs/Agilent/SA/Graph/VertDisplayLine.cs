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
    }
}
