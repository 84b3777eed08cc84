// Stand-in for the host draw engine's YAxisType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum YAxisType {
        AutoYAxis,
    }
}
