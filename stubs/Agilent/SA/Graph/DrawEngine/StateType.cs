// Stand-in for the host draw engine's StateType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum StateType {
        SquareState,
    }
}
