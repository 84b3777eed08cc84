// Stand-in for the host draw engine's BorderType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum BorderType {
        NONEBORDER,
        None,
        none,
        NONE,
        Raised,
    }
}
