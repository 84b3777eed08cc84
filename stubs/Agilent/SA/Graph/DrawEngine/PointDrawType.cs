// Stand-in for the host draw engine's PointDrawType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum PointDrawType {
        PointLine,
    }
}
