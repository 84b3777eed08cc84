// Stand-in for the host's graph trace: one line of y values drawn across the display's x range.
using System.Drawing;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Graph {
    public class GraphTrace {
        public double[] Data;
        public bool Visible = true;
        public Color CurrentColor = Color.Yellow;
        /// <summary>The x of the first point and the x step between points, as the last Update gave them.</summary>
        public double X0;
        public double DX = 1;

        public TraceLabel Label = new TraceLabel();
        public Color ViewColor = Color.Gray;

        public bool On {
            get { return Visible; }
            set { Visible = value; }
        }

        public Color NormalColor {
            get { return CurrentColor; }
            set { CurrentColor = value; }
        }

        /// <summary>Takes count points of data, the first at x0 and each next dx further.</summary>
        public void Update(double x0, double dx, SpannedArray<float> data, int length, int count) {
            int n = System.Math.Min(count, data == null ? 0 : data.Length);
            double[] values = new double[n];
            for (int i = 0; i < n; i++) values[i] = data[i];
            X0 = x0;
            DX = dx;
            Data = values;
        }

        /// <summary>The index of the point nearest x, within the data.</summary>
        public int IndexOf(double x) {
            if (Data == null || Data.Length == 0 || DX == 0) return 0;
            int i = (int)System.Math.Round((x - X0) / DX);
            return System.Math.Max(0, System.Math.Min(Data.Length - 1, i));
        }
    }
}
