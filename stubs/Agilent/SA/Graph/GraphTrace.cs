// Stand-in for the host's graph trace: one line of y values drawn across the display's x range.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class GraphTrace {
        public double[] Data;
        public bool Visible = true;
        public Color CurrentColor = Color.Yellow;
        public TraceDrawMode DrawMode { get; set; }

        /// <summary>Takes a new trace: the y values at the x values (evenly spaced across the graph).</summary>
        public void Update(double[] x, double[] y) {
            Data = y;
        }
    }
}
