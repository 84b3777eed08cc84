// Stand-in for the host's digital cable EVM Y scale of the error traces (dB or linear percent; EVM or MER).
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum YScaleType {
        dB,
        LinearPercent,
        Evm,
        Mer,
        Value,
    }
}
