// Stand-in for the draw engine base's scale limit choice of a graph's data scale: none, the code domain trace's limits, or the maximum only.
namespace Xsa.Presentation.DrawEngineBase {
    public enum ScaleLimitType {
        Disable,
        CdmaTrace,
        OnlyMaxLimitOn,
    }
}
