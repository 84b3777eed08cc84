// Stand-in for the host draw engine's XCoordType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XCoordType {
        CoordAbsolute, LINEAR, Lin, Linear, Normal, RealData, UInt2, User, XCoordType_Linear
    }
}
