// Stand-in for the draw engine's MkrShapeType enum: the marker shape a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum MkrShapeType {
        TriangleUp,
        TriangleDown,
        Diamond
    }
}
