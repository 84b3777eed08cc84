// Stand-in for the LTE measurements' symbol timing adjustment enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteSymbolTimeAdj {
        Start,
        Center,
        End,
        Manual1,
        Manual2,
        Manual3,
        FFT_Size,
        MinEvm,
        MaxEvm,
        Min = MinEvm,
        Max = MaxEvm,
    }
}
