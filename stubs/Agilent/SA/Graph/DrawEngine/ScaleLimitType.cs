// Stand-in for the host draw engine's scale limit choice: what limits a graph's data scale.
namespace Agilent.SA.Graph.DrawEngine {
    public enum ScaleLimitType {
        NoLimit,
        Data,
        Disable,
        LimitDataMinMax,
        LimitScaleMap,
        Both,
        Full,
        RangeData,
        XDATA,
        Exceed,
        Incr,
        Right,
        DataMax,
    }
}
