// Stand-in for the host's CMMB EVM EVM reference.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum EVMRefEnum {
        RMS,
        Max,
    }
}
