// Stand-in for the host draw engine's DrawLimitType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum DrawLimitType {
        Always, DrawNone, GTC_LIMIT, Limit, LimitNone, LimitOff, LowerAndUpperLimit, NONE, NORMAL, None, SOLID,
    }
}
