// Stand-in for the engine's threshold kinds of the transmit power measurement: an absolute level, or relative to the burst's peak.
namespace Agilent.SA.Measurements.TxPower {
    public enum eThresholdType {
        Absolute,
        Relative,
    }
}
