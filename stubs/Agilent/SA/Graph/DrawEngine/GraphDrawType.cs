// Stand-in for the host draw engine's GraphDrawType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GraphDrawType {
        Trace,
    }
}
