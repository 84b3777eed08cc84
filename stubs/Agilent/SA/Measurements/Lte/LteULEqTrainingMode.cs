// Stand-in for the LTE measurements' uplink equalizer training mode enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteULEqTrainingMode {
        LeastSquares,
        ZeroForcing,
    }
}
