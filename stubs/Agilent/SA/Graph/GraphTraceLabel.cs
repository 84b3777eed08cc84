// Stand-in for the host's label of a graph trace: a name shown beside the trace.
namespace Agilent.SA.Graph {
    public class GraphTraceLabel {
        public string Name { get; set; }
        public bool Visible { get; set; }
    }
}
