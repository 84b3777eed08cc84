// Stand-in for the host draw engine's GraphDrawType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum GraphDrawType {
        Trace,
    }
}
