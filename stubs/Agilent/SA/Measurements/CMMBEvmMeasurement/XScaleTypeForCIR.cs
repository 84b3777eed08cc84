// Stand-in for the host's CMMB EVM impulse response X scale (time or distance).
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum XScaleTypeForCIR {
        Time,
        Distance,
        VAL_NSEC = Time,
    }
}
