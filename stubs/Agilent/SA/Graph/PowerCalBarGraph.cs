// Stand-in for the host's time bar of a power calibration graph: a span of time (XStart..XStop) marked over the trace while Visible.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class PowerCalBarGraph {
        public Color BarPassColor { get; set; } = Color.Gray;
        public bool Visible { get; set; }
        public double XStart { get; set; }
        public double XStop { get; set; }
    }
}
