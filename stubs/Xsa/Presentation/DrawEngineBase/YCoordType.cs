// Stand-in for the host draw engine's YCoordType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum YCoordType {
        linear,
    }
}
