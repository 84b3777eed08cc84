// Stand-in for the host's graph trace: one line of y values drawn across the display's x range.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class GraphTrace {
        public double[] Data;
        public bool Visible = true;
        public Color CurrentColor = Color.Yellow;

        /// <summary>The trace's legend label.</summary>
        public readonly GraphTraceLabel Label = new GraphTraceLabel();

        /// <summary>The colour of the trace while it is the one viewed; drawn as CurrentColor.</summary>
        public Color NormalColor {
            get { return CurrentColor; }
            set { CurrentColor = value; }
        }

        /// <summary>The colour of the trace in view (held) mode, kept.</summary>
        public Color ViewColor { get; set; }

        /// <summary>Whether the trace is drawn (the same as Visible).</summary>
        public bool On {
            get { return Visible; }
            set { Visible = value; }
        }

        /// <summary>The trace's x position of its first point and the step between points.</summary>
        public double XStart;
        public double XStep;

        /// <summary>Takes the first <paramref name="count"/> points of <paramref name="data"/>, the first at <paramref name="xStart"/>, each <paramref name="xStep"/> apart.</summary>
        public void Update(double xStart, double xStep, float[] data, int count, int size) {
            int n = System.Math.Min(count, data == null ? 0 : data.Length);
            double[] d = new double[n];
            for (int i = 0; i < n; i++)
                d[i] = data[i];
            XStart = xStart;
            XStep = xStep;
            Data = d;
        }
    }
}
