// Stand-in for the host draw engine's DrawLimitType: a graph setting that the designer code sets; the plain drawing here keeps it.
namespace Agilent.SA.Graph.DrawEngine {
    public enum DrawLimitType {
        LimitFail, Mask,
        off,
        None,
    }
}
