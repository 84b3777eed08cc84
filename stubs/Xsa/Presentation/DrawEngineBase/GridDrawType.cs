// Stand-in for the host draw engine's GridDrawType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum GridDrawType {
        Dot_line,
    }
}
