// Stand-in for the host draw engine's YCoordType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YCoordType {
        CoordUnits, Default, Float, Generic, LINEAR, LOG, Lin, Linear, LinearLeft, Normal, Proportional, Volt, YCoordType_Linear
    }
}
