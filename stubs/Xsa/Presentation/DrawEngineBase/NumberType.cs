// Stand-in for the host draw engine's NumberType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum NumberType {
        Auto,
    }
}
