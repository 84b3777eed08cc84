// Stand-in for the host draw engine's DrawLimitType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum DrawLimitType {
        Auto, CICRLE, Clip, DrawLimitType_NoDrawLimit, DrawNoLimits, LimitByYValue, LimitLine, LimitOnLimit, Line, LineAndFlagged, LineTrace, NONE, Never, None, Normal, UPPER
    }
}
