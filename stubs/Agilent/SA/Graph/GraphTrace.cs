// Stand-in for the host's graph trace: one line of y values drawn across the display's x range.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class GraphTrace {
        public double[] Data;
        public bool Visible = true;
        public Color CurrentColor = Color.Yellow;
    }
}
