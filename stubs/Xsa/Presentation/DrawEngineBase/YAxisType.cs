// Stand-in for the host draw engine's YAxisType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum YAxisType {
        YAT_DIFF,
        AutoYAxis,
        off,
        Log,
        Scale,
        NONE,
        Border,
        Manual,
        System,
    }
}
