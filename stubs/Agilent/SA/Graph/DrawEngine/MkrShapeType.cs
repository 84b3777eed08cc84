// Stand-in for the host draw engine's MkrShapeType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum MkrShapeType {
        Arrow, Circle, Cross, Delta, Diamond, Line, MkrCtr, MkrVertical, NONE, Normal, NormalMarker, RECTANGLE, TRIANGLE,
    }
}
