// Stand-in for the host draw engine's BarDrawType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BarDrawType {
        BarNone,
    }
}
