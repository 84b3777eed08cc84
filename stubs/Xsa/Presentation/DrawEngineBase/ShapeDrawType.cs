// Stand-in for the host draw engine's ShapeDrawType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum ShapeDrawType {
        ShapeFill,
    }
}
