// Stand-in for the host draw engine's XAxisType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum XAxisType {
        XAT_DIFF,
        AutoXAxis,
        off,
        Center,
        Scale,
        NONE,
        Border,
        Manual,
        System,
    }
}
