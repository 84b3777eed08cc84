// Stand-in for the host draw engine's BorderType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum BorderType {
        None,
    }
}
