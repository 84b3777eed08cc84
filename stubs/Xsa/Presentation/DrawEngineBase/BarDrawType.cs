// Stand-in for the host draw engine's BarDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum BarDrawType {
        LINE_BAR,
        BarNone,
        Blob,
        Original,
        Outline,
        NORMAL,
        AllBarPositive,
        Foreground,
    }
}
