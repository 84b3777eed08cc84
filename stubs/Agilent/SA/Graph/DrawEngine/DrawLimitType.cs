// Stand-in for the host's DrawLimitType enum: how limit lines are drawn.
namespace Agilent.SA.Graph.DrawEngine {
    public enum DrawLimitType {
        NoLimitCheck,
        None,
        Normal,
        NotActive,
        SingleLine,
        LimitFail,
        Mask,
        Auto,
        CICRLE,
        Clip,
        DrawLimitType_NoDrawLimit,
        DrawNoLimits,
        LimitByYValue,
        LimitLine,
        LimitOnLimit,
        Line,
        LineAndFlagged,
        LineTrace,
        NONE,
        Never,
        UPPER,
    }
}
