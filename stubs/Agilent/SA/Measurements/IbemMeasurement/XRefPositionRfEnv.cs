// Stand-in for the host's reference positions of the RF envelope's time axis (in-band emission).
namespace Agilent.SA.Measurements.IbemMeasurement {
    public enum XRefPositionRfEnv {
        Left,
        Center,
        Right,
    }
}
