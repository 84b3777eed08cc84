// Stand-in for the host WLAN demodulation engine's VecConstlnEnum enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum VecConstlnEnum {
        All,
        Constln,
        Lines,
        Points,
        PointsOnly,
        VecAndConstln,
        Vect,
        Vector, line, sym, }
}
