// Stand-in for the host's reference positions of the RF envelope's time axis (in-band spurious).
namespace Agilent.SA.Measurements.IbspMeasurement {
    public enum XRefPositionRfEnv {
        Left,
        Center,
        Right,
    }
}
