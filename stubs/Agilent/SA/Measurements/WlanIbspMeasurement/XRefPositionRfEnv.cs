// Stand-in for the host's reference positions of the RF envelope's time axis.
namespace Agilent.SA.Measurements.WlanIbspMeasurement {
    public enum XRefPositionRfEnv {
        Left,
        Center,
        Right,
    }
}
