// Stand-in for the host's raw data of a graph trace: its points (x and y each), how many there are, and the x of the first point and the step between points.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class TracePoints {
        private readonly PointF[] _points;

        public TracePoints(PointF[] points, double xFirst, double xDelta) {
            _points = points;
            XFirst = xFirst;
            XDelta = xDelta;
        }

        public PointF this[int index] { get { return _points[index]; } }

        public int Length { get { return _points.Length; } }

        public double XFirst { get; private set; }

        public double XDelta { get; private set; }

        /// <summary>Drops the trace's points (those of the trace they were taken from).</summary>
        public void Clear() {
            Cleared?.Invoke();
        }

        internal System.Action Cleared;
    }
}
