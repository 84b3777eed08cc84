// Stand-in for the host draw engine's StateType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum StateType {
        STE_BOX,
        SquareState,
        ShpFilledCircle,
        Trian,
        DIAMOND,
        NoState,
    }
}
