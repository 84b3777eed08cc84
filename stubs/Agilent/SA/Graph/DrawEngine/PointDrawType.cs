// Stand-in for the host draw engine's PointDrawType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum PointDrawType {
        DOT, IGNORE, Line, NONE, NonConnect, None, Normal, POINT_CIRCLE, PointDraw10by10, Random, Solid, Square, Star,
    }
}
