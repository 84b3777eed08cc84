// Stand-in for the host's graph trace label: the legend name of a trace and whether it is shown.
namespace Agilent.SA.Graph {
    public class GraphTraceLabel {
        public string Name { get; set; }
        public bool Visible { get; set; }
    }
}
