// Stand-in for the host's graph trace data: the points of one trace of a graph, from the first x and the spacing
// (a graph's traces are of this kind; a marker stands on one).
namespace Agilent.SA.Graph {
    public class TraceData : GraphTrace {
    }
}
