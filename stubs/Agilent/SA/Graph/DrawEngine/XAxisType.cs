// Stand-in for the host's XAxisType enum: the style of the x axis.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XAxisType {
        AbsoluteUnit,
        General,
        Linear,
        Normal,
        NormalXAxis,
        Auto,
    }
}
