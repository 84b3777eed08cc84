// Stand-in for the host draw engine's StateType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum StateType {
        CIRCLE, Center, Circle, NONE, Normal, Shape, Square, Star, StateInverseTriangleHollow, SymbolStateCircle, Unknown,
    }
}
