// Stand-in for the host draw engine's raw trace data: the points of a basic trace (its x and y values), read and
// written in place.
namespace Agilent.SA.Graph.DrawEngine {
    public class RawTraceData {
        private readonly Xsa.Presentation.DrawEngineBase.BasicTrace _trace;

        public RawTraceData(Xsa.Presentation.DrawEngineBase.BasicTrace trace) {
            _trace = trace;
        }

        public int Length {
            get { return _trace.Data == null ? 0 : _trace.Data.Length; }
        }

        /// <summary>Point i: its x value (i where the trace has none) and its y value.</summary>
        public PointDStr this[int i] {
            get { return new PointDStr(_trace.XData != null && i < _trace.XData.Length ? _trace.XData[i] : i, _trace.Data[i]); }
        }

        /// <summary>Holds n points: those kept keep their values, new ones are 0.</summary>
        public void ReSize(int n) {
            double[] x = new double[n], y = new double[n];
            for (int i = 0; i < System.Math.Min(n, Length); i++) {
                x[i] = this[i].X;
                y[i] = this[i].Y;
            }
            _trace.XData = x;
            _trace.Data = y;
        }

        public void Update(int i, double x, double y) {
            if (_trace.XData == null || _trace.XData.Length != Length) ReSize(Length);
            _trace.XData[i] = x;
            _trace.Data[i] = y;
        }
    }
}
