// Stand-in for the host graph's slot lines: a set of vertical lines from X on, one every Width points, in its colour.
namespace Agilent.SA.Graph {
    public class SlotLine {
        public bool Visible { get; set; }
        public double X { get; set; }
        public double Width { get; set; }
        public System.Drawing.Color LineColor { get; set; } = System.Drawing.Color.Gray;
    }
}
