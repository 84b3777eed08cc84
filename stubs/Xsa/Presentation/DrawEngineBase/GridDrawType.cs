// Stand-in for the host draw engine's GridDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum GridDrawType {
        GRIDLINE_SOLID,
        Dot_line,
        solid,
        NORMAL,
        DashLine,
        AllFine = 900,
        Auto = 901,
        GridLine = 902,
        GridSolid = 903,
        LinearLog = 904,
        Log = 905,
        Plus,
        DotNoExendAxis,
        Fine,
        FineDot,
        Linear,
        Normal,
        Solid,
        percentageDisplay,
        GridType_Auto,
        Lines,
        Dot,
    }
}
