// Stand-in for the host's XAxisType enum: the style of the x axis.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XAxisType {
        AbsoluteUnit,
        General,
        Linear,
        Normal,
        NormalXAxis,
        Auto,
        ABSOLUTE,
        CENTERZERO,
        COARSE,
        Const,
        Full,
        INCREASE,
        Lin,
        LinearAutoRange,
        NormalScale,
        Ordinal,
        TripleLog,
        XAxisLinear,
        XAxisType_Rectangular,
        X_NORMAL,
    }
}
