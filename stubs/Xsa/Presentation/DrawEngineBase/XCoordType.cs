// Stand-in for the host draw engine's XCoordType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum XCoordType {
        XCT_REALVAL,
        linear,
        BLeft,
        Log,
        LINEAR,
        Absolute = 900,
        Cartesian = 901,
        CoordLinear = 902,
        LogX = 903,
        Symbol = 904,
        XGenericCoord = 905,
        LinearCoord,
        LinearX,
        Linear,
        normal,
        XType_FIXED,
        RealData,
        LT,
        Rectangular,
        SPECTRAL_LOG,
    }
}
