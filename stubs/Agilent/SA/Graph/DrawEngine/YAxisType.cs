// Stand-in for the host draw engine's YAxisType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YAxisType {
        ABSOLUTE, Auto, CENTERZERO, COARSE, Const, Full, Lin, Linear, LinearAutoRange, NORMAL, Normal, NormalScale, YAxisLinear, YAxisType_InnerLinear, Y_NORMAL
    }
}
