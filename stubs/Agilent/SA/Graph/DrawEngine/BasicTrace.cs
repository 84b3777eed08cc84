// Stand-in for the host draw engine's basic trace: the Xsa draw engine's trace (values, colour, state, the I/Q
// pairs of a complex trace), under this draw engine's name, with its points as x/y pairs and the font of its labels.
using System.Drawing;

namespace Agilent.SA.Graph.DrawEngine {
    public class BasicTrace : Xsa.Presentation.DrawEngineBase.BasicTrace {
        /// <summary>The points held, each its x and y value; empty when there are none.</summary>
        public PointDStr[] RawData {
            get {
                if (Data == null) return new PointDStr[0];
                PointDStr[] points = new PointDStr[Data.Length];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new PointDStr(XData != null && i < XData.Length ? XData[i] : i, Data[i]);
                return points;
            }
        }

        public Agilent.SA.Graph.TraceDrawMode DrawMode { get; set; }

        /// <summary>Whether a trace of one point is drawn as a line across the graph; kept as set.</summary>
        public bool OnePointLine { get; set; }

        /// <summary>The font of the labels drawn beside the trace.</summary>
        public Font LabelFont { get; set; } = SystemFonts.DefaultFont;

        /// <summary>Takes a new trace: the y values at the x values.</summary>
        public void Update(double[] x, double[] y) {
            XData = x;
            Data = y;
            NumValidPoints = y == null ? 0 : y.Length;
        }
    }
}
