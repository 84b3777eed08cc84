// Stand-in for the host's StateType enum: the state symbol drawn at a point.
namespace Agilent.SA.Graph.DrawEngine {
    public enum StateType {
        Downward,
        NoShape,
        Normal,
        Off,
        Point,
        Unknown,
        Circle,
        StateData,
    }
}
