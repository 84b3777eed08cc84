// Stand-in for the host's CMMB EVM Y scale (log or linear, EVM or MER).
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum ScaleType {
        Log,
        EVM,
        MER,
        LOG = Log,
        DECIBEL = Log,
    }
}
