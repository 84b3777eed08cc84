// Stand-in for the host draw engine's XAxisType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum XAxisType {
        AutoXAxis,
    }
}
