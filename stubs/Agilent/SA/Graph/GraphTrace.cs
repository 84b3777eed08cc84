// Stand-in for the host's graph trace: one line of y values drawn across the display's x range.
using System.Collections.Generic;
using System.Drawing;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Graph {
    public class GraphTrace {
        public double[] Data;
        public bool Visible = true;
        public Color CurrentColor = Color.Yellow;

        /// <summary>The colour the trace is drawn in while it is not the selected one.</summary>
        public Color NormalColor { get { return CurrentColor; } set { CurrentColor = value; } }

        /// <summary>Whether the trace is drawn.</summary>
        public bool On { get { return Visible; } set { Visible = value; } }

        /// <summary>X of the first point and the spacing of the points given by Update.</summary>
        public double StartX { get; private set; }
        public double StepX { get; private set; }

        /// <summary>Takes the first valid points of values, the first at start and each step further on.</summary>
        public void Update(double start, double step, IList<float> values, int count, int valid) {
            StartX = start;
            StepX = step;
            int n = System.Math.Max(0, System.Math.Min(valid, values == null ? 0 : values.Count));
            double[] data = new double[n];
            for (int i = 0; i < n; i++) data[i] = values[i];
            Data = data;
        }

        public void Update(double start, double step, IList<double> values, int count, int valid) {
            StartX = start;
            StepX = step;
            int n = System.Math.Max(0, System.Math.Min(valid, values == null ? 0 : values.Count));
            double[] data = new double[n];
            for (int i = 0; i < n; i++) data[i] = values[i];
            Data = data;
        }

        public void Update(double start, double step, SpannedArray<float> values, int count, int valid) {
            Update(start, step, values == null ? null : values.ToArray(), count, valid);
        }

        /// <summary>Drops the points held.</summary>
        public void ReleaseResources() {
            Data = null;
        }
    }
}
