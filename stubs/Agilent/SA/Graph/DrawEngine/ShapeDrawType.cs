// Stand-in for the host draw engine's ShapeDrawType: a graph setting that the designer code sets; the plain drawing here keeps it.
namespace Agilent.SA.Graph.DrawEngine {
    public enum ShapeDrawType {
        NoShape, Solid,
        ShpFilledCircle,
        None,
    }
}
