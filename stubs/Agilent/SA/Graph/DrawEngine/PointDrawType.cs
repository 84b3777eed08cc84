// Stand-in for the draw engine's PointDrawType enum: the point drawing a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum PointDrawType {
        None,
        Dot
    }
}
