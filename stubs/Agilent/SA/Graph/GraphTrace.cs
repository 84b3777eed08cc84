// Stand-in for the host's graph trace: one line of y values drawn across the display's x range.
using System.Collections.Generic;
using System.Drawing;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Graph {
    public class GraphTrace : Agilent.SA.Graph.DrawEngine.BasicTrace {

        /// <summary>The frequency range the trace's points span; kept as set.</summary>
        public double StartFreq { get; set; }
        public double StopFreq { get; set; }
        /// <summary>Whether the trace is drawn on its graph's x range rather than its own; kept as set.</summary>
        public bool UseParentCoordinate { get; set; }
        /// <summary>Whether the trace's x view follows its graph's; kept as set.</summary>
        public bool SyncViewXWithParent { get; set; }

        /// <summary>Takes the first valid points, each at its own x.</summary>
        public void Update(SpannedArray<double> x, SpannedArray<double> y, int count, int valid) {
            int n = System.Math.Max(0, System.Math.Min(valid, System.Math.Min(x == null ? 0 : x.Length, y == null ? 0 : y.Length)));
            double[] xs = new double[n], ys = new double[n];
            for (int i = 0; i < n; i++) { xs[i] = x[i]; ys[i] = y[i]; }
            XData = xs;
            Data = ys;
        }

        /// <summary>As the double form: the first valid points, each at its own x.</summary>
        public void Update(SpannedArray<float> x, SpannedArray<float> y, int count, int valid) {
            int n = System.Math.Max(0, System.Math.Min(valid, System.Math.Min(x == null ? 0 : x.Length, y == null ? 0 : y.Length)));
            double[] xs = new double[n], ys = new double[n];
            for (int i = 0; i < n; i++) { xs[i] = x[i]; ys[i] = y[i]; }
            XData = xs;
            Data = ys;
        }


        /// <summary>The newest points of a strip: the last of sweepPoints values, at most screenPoints of
        /// them, ending at xRef and stepping back by step; xStart is the screen's left edge.</summary>
        public void UpdateFromEnd(double xStart, double xRef, double step, SpannedArray<float> values, int screenPoints, int sweepPoints) {
            int total = System.Math.Min(sweepPoints, values == null ? 0 : values.Length);
            int count = System.Math.Max(0, System.Math.Min(screenPoints, total));
            double[] y = new double[count];
            double[] x = new double[count];
            for (int i = 0; i < count; i++) {
                y[i] = values[total - count + i];
                x[i] = xRef - (count - 1 - i) * step;
            }
            X0 = StartX = count > 0 ? x[0] : xStart;
            DX = StepX = step;
            Update(x, y);
        }

        /// <summary>The points of a run from its start: value i lies at i * step; those from xStart to xStop of the
        /// first sweepPoints values are drawn (at most screenPoints of them).</summary>
        public void UpdateFromBeginning(double xStart, double xStop, double step, SpannedArray<float> values, int screenPoints, int sweepPoints, bool running) {
            int total = System.Math.Min(sweepPoints, values == null ? 0 : values.Length);
            int first = System.Math.Max(0, (int)System.Math.Ceiling(xStart / step));
            int last = System.Math.Min(total - 1, (int)System.Math.Floor(xStop / step));
            int count = System.Math.Max(0, System.Math.Min(screenPoints, last - first + 1));
            double[] y = new double[count];
            double[] x = new double[count];
            for (int i = 0; i < count; i++) {
                y[i] = values[first + i];
                x[i] = (first + i) * step;
            }
            X0 = StartX = count > 0 ? x[0] : xStart;
            DX = StepX = step;
            XData = x;
            Update(x, y);
        }

        /// <summary>Takes a new trace: the y values at the x values (evenly spaced across the graph).</summary>
        public void Update(double[] x, double[] y) {
            Data = y;
        }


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

        /// <summary>Points of any numeric type, from start in steps of step.</summary>
        public void Update<T>(double start, double step, T[] values, int count, int valid) {
            Update(start, step, values == null ? null : (IList<double>)System.Array.ConvertAll(values, v => System.Convert.ToDouble(v)), count, valid);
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

        /// <summary>The points held, each its x (or I) and y (or Q) value; none (an empty set) before the trace has data.</summary>
        public TracePoints RawData {
            get {
                double[] data = Data ?? new double[0];
                PointF[] points = new PointF[data.Length];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new PointF((float)(XData != null && i < XData.Length ? XData[i] : XStart + i * XStep), (float)data[i]);
                return new TracePoints(points, XStart, XStep) { Cleared = ReleaseResources };
            }
        }

        /// <summary>Drops the points held.</summary>
        public void ReleaseResources() {
            Data = null;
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
            StartX = xStart;
            StepX = xStep;
            Data = d;
        }
        /// <summary>The x of the first point and the x step between points, as the last Update gave them.</summary>
        public double X0;
        public double DX = 1;

        public TraceLabel Label = new TraceLabel();
        public Color ViewColor = Color.Gray;

        /// <summary>The index of the point nearest x, within the data.</summary>
        public int IndexOf(double x) {
            if (Data == null || Data.Length == 0 || DX == 0) return 0;
            int i = (int)System.Math.Round((x - X0) / DX);
            return System.Math.Max(0, System.Math.Min(Data.Length - 1, i));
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

        /// <summary>Whether the trace is only viewed (held, not updated).</summary>
        public bool ViewMode { get; set; }
        /// <summary>The x range and scale the trace is viewed with in view mode.</summary>
        public DoubleRange ViewXRange { get; set; } = new DoubleRange(0, 1);
        public ScaleType ViewXScale { get; set; }


        /// <summary>New points of a trace: the first valid of data, spread one a step from x 0.</summary>
        public void Update(int traceIndex, float[] data, int count, int valid) {
            Update(0.0, 1.0, data, System.Math.Min(count, valid), count);
        }
    }
}
