// Stand-in for the host's graph trace data: the points of one trace, from the first x and the spacing.
namespace Agilent.SA.Graph {
    public class TraceData {
        public double StartX { get; set; }
        public double StepX { get; set; }
        public float[] Values { get; set; }
    }
}
