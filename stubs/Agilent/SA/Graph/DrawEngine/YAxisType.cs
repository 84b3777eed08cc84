// Stand-in for the host's YAxisType enum: the style of the y axis.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YAxisType {
        AbsoluteLinear,
        Decibel,
        Linear,
        Normal,
        NormalYAxis,
        Auto,
        NoRef,
    }
}
