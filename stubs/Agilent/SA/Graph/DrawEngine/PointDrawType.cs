// Stand-in for the host draw engine's PointDrawType: a graph setting that the designer code sets; the plain drawing here keeps it.
namespace Agilent.SA.Graph.DrawEngine {
    public enum PointDrawType {
        NoPoint, Vector,
        Dot,
        None,
    }
}
