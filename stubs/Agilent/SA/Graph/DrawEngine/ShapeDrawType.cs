// Stand-in for the host draw engine's ShapeDrawType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum ShapeDrawType {
        Auto, Circle, Cross, DEFAULT, DIAMOND, Default, HealthBarRGB, NORMAL, None, Point, RECTANGLE, RECT_SOLID, Rect, Rectangle, ShapeDrawType_FilledCircle, ShapeNone, Shapes
    }
}
