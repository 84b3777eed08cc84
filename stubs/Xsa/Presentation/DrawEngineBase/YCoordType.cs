// Stand-in for the host draw engine's YCoordType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum YCoordType {
        YCT_ARS,
        linear,
        BLeft,
        dBm,
        LOG,
        User = 900,
        Cartesian = 901,
        CoordLinear = 902,
        Decibel = 903,
        LinY = 904,
        Log = 905,
        YGenericCoord = 906,
        LinearCoord,
        LinearY,
        DB,
        Polar,
        dBmPerMHz,
        normal, Imag,
        YType_FIXED,
        Linear,
        Proportional,
        LOGPoynting,
    }
}
