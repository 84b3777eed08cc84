// Stand-in for the host draw engine's StateType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum StateType {
        SquareState,
    }
}
