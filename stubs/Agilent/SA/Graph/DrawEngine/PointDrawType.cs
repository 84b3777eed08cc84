// Stand-in for the host's PointDrawType enum: how points are drawn.
namespace Agilent.SA.Graph.DrawEngine {
    public enum PointDrawType {
        Dot,
        Filled,
        Normal,
        Pixels,
        Rectangle,
        NoPoint,
        Vector,
        Auto,
        CROSS,
        DOT,
        DataPoint,
        FreePoint,
        Mark,
        NONE,
        NORMAL,
        None,
        Pixel,
        Point,
        PointDrawType_DrawDot,
        PointNone,
        PointTriangle,
        Points,
        SingleDot,
    }
}
