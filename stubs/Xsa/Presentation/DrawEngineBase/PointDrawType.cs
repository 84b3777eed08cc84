// Stand-in for the host draw engine's PointDrawType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum PointDrawType {
        PointLine,
    }
}
