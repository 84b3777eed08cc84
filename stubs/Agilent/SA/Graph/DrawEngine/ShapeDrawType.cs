// Stand-in for the draw engine's ShapeDrawType enum: the shape drawing a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum ShapeDrawType {
        None,
        Circle,
        Square
    }
}
