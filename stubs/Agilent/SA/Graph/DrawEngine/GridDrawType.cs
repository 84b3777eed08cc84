// Stand-in for the host's GridDrawType enum: how grid lines are drawn.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GridDrawType {
        Dash,
        Dashed,
        DrawFull,
        Lines,
        Normal,
        Tics,
        Auto,
        Dotted,
        Both,
        DASH,
        Dot,
        GridDrawType_Solid,
        GridYLine,
        HLin,
        HORI_LINE,
        LINE,
        Line,
        Linear,
        Major,
        Marker,
        None,
        SLID,
        SOLID,
        Solid,
    }
}
