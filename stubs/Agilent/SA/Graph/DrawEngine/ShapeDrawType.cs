// Stand-in for the host's ShapeDrawType enum: the shape drawn at a point.
namespace Agilent.SA.Graph.DrawEngine {
    public enum ShapeDrawType {
        Circle,
        DrawShapeCircle,
        NoShape,
        Rectangle,
        SH,
        Square,
        Solid,
        Auto,
        Cross,
        DEFAULT,
        DIAMOND,
        Default,
        HealthBarRGB,
        NORMAL,
        None,
        Point,
        RECTANGLE,
        RECT_SOLID,
        Rect,
        ShapeDrawType_FilledCircle,
        ShapeNone,
        Shapes,
    }
}
