// Stand-in for the host draw engine's StateType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum StateType {
        STE_BOX,
        SquareState,
        ShpFilledCircle,
        Trian,
        DIAMOND,
        Square,
        WideCross,
        CIRCLE = 900,
        Inherit = 901,
        NO_CHANGE = 902,
        NoLine = 903,
        State8PSK = 904,
        StateCircle = 905,
        X = 906,
        NoState,
        Circles,
        Line,
        Plus,
        SolidSquare,
        Squares,
        no_symbol,
        StateType_Circle,
        Shape,
        Sized,
    }
}
