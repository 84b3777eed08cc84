// Stand-in for the host's CMMB EVM impulse response X reference position.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum XRefPositionAmpVsTime {
        Left,
        Center,
        Right,
    }
}
