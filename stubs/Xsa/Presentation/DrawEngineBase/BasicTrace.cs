// Stand-in for the host draw engine's basic trace (the Xsa draw engine's, which the other draw engine's trace extends): the values, colour and state every graph trace has, and
// the I/Q pairs of a complex (polar) trace.
using System.Drawing;
using Agilent.Common.MemoryManager;

namespace Xsa.Presentation.DrawEngineBase {
    public class BasicTrace {
        /// <summary>The y values (for a complex trace, the Q values).</summary>
        public double[] Data;
        /// <summary>The I values of a complex trace; null for a trace of y values.</summary>
        public double[] XData;
        public bool Visible = true;
        public Color CurrentColor = Color.Yellow;

        /// <summary>The colour the trace is drawn in while it is not the selected one.</summary>
        public Color NormalColor { get { return CurrentColor; } set { CurrentColor = value; } }
        public Color ViewColor { get; set; }

        /// <summary>Whether the trace is drawn.</summary>
        public bool On { get { return Visible; } set { Visible = value; } }

        /// <summary>How many points of the trace are valid.</summary>
        public int NumValidPoints { get; set; }

        /// <summary>Takes the first length I/Q pairs; start and delta place them on the symbol axis.</summary>
        public void UpdateComplexTrace(double start, double delta, SpannedArray<float> i, SpannedArray<float> q, int length) {
            int n = System.Math.Max(0, System.Math.Min(length, System.Math.Min(i.Length, q.Length)));
            double[] x = new double[n], y = new double[n];
            for (int k = 0; k < n; k++) {
                x[k] = i[k];
                y[k] = q[k];
            }
            XData = x;
            Data = y;
            NumValidPoints = n;
        }
    }
}
