// Stand-in for the host draw engine's GridDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum GridDrawType {
        GRIDLINE_SOLID,
        Dot_line,
        solid,
        NORMAL,
        Plus,
    }
}
