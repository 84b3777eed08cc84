// Stand-in for the host draw engine's DrawLimitType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum DrawLimitType {
        LimitOff,
    }
}
