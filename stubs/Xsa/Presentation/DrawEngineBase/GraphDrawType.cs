// Stand-in for the host draw engine's GraphDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum GraphDrawType {
        SYMBOL_GRAPH,
        Trace,
        Mask,
        Point,
        CONNECT,
        Points,
    }
}
