// Stand-in for the host draw engine's ShapeDrawType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum ShapeDrawType {
        ShapeFill,
    }
}
