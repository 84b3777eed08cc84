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
        ABSOLUTE,
        CENTERZERO,
        COARSE,
        Const,
        Full,
        Lin,
        LinearAutoRange,
        NORMAL,
        NormalScale,
        YAxisLinear,
        YAxisType_InnerLinear,
        Y_NORMAL,
    }
}
