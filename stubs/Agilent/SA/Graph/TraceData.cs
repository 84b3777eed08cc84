// Stand-in for the host's graph trace data: a graph trace as the markers name the trace they stand on, with its points as values.
namespace Agilent.SA.Graph {
    public class TraceData : GraphTrace {
        public float[] Values { get; set; }
    }
}
