// Stand-in for the host's graph trace: one line of y values drawn across the display's x range.
using System.Collections.Generic;
using System.Drawing;

namespace Agilent.SA.Graph {
    public class GraphTrace {
        public double[] Data;
        public bool Visible = true;
        public Color CurrentColor = Color.Yellow;
        public GraphTraceLabel Label = new GraphTraceLabel();

        // The x of the first point and the x step between points, as Update gives them.
        public double XStart;
        public double XStep;

        public bool On {
            get { return Visible; }
            set { Visible = value; }
        }

        public Color NormalColor {
            get { return CurrentColor; }
            set { CurrentColor = value; }
        }

        public Color ViewColor {
            get { return CurrentColor; }
            set { CurrentColor = value; }
        }

        /// <summary>New points: the first count of data, starting at xStart, xStep apart.</summary>
        public void Update(double xStart, double xStep, IEnumerable<float> data, int count, int capacity) {
            List<double> points = new List<double>();
            foreach (float v in data) { if (points.Count >= count) break; points.Add(v); }
            SetPoints(xStart, xStep, points);
        }

        public void Update(double xStart, double xStep, IEnumerable<double> data, int count, int capacity) {
            List<double> points = new List<double>();
            foreach (double v in data) { if (points.Count >= count) break; points.Add(v); }
            SetPoints(xStart, xStep, points);
        }

        private void SetPoints(double xStart, double xStep, List<double> points) {
            XStart = xStart;
            XStep = xStep;
            Data = points.ToArray();
        }

        public void ReleaseResources() { Data = null; }
    }
}
