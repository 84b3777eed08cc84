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
    }
}
