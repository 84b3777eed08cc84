// Stand-in for the host's digital cable EVM EVM reference.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum enumEVMRef {
        RMS,
        Max,
        Rms = RMS,
    }
}
