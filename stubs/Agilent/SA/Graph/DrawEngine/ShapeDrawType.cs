// Stand-in for the host draw engine's ShapeDrawType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum ShapeDrawType {
        Circle, DiamondShape, NONE, NonFill, None, Normal, RECTANGLE, Shape, ShapeBox, ShapeNone, Square,
    }
}
