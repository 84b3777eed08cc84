// Stand-in for the host draw engine's DrawLimitType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum DrawLimitType {
        LimitOff,
    }
}
