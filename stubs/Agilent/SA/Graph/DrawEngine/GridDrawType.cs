// Stand-in for the host draw engine's GridDrawType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GridDrawType {
        Dot_line,
    }
}
