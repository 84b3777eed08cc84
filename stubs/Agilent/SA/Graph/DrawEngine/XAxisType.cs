// Stand-in for the host draw engine's XAxisType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XAxisType {
        ABSOLUTE, Auto, CENTERZERO, COARSE, Const, Full, INCREASE, Lin, Linear, LinearAutoRange, Normal, NormalScale, Ordinal, TripleLog, XAxisLinear, XAxisType_Rectangular, X_NORMAL
    }
}
