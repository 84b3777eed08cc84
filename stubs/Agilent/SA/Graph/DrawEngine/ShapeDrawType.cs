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
    }
}
