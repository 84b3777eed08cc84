// Stand-in for the host's GraphDrawType enum: the kind of graph drawn.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GraphDrawType {
        Bar,
        Line,
        Lines,
        Live,
        Normal,
        ColoredDots,
        LineData,
    }
}
