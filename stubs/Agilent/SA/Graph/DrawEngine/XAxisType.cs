// Stand-in for the host draw engine's XAxisType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XAxisType {
        AutoXAxis,
    }
}
