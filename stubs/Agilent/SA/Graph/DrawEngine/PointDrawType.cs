// Stand-in for the host's PointDrawType enum: how points are drawn.
namespace Agilent.SA.Graph.DrawEngine {
    public enum PointDrawType {
        Dot,
        Filled,
        Normal,
        Pixels,
        Rectangle,
        NoPoint,
        Vector,
    }
}
