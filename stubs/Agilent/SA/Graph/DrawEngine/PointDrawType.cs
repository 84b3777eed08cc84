// Stand-in for the host draw engine's PointDrawType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum PointDrawType {
        Auto, CROSS, DOT, DataPoint, FreePoint, Mark, NONE, NORMAL, None, Normal, Pixel, Point, PointDrawType_DrawDot, PointNone, PointTriangle, Points, SingleDot
    }
}
