// Stand-in for the host draw engine's XCoordType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum XCoordType {
        linear,
    }
}
