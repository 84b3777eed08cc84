// Stand-in for the host's DTMB EVM Y scale choice (the YScaleType setting): logarithmic (dB) or linear.
namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    public enum ScaleType {
        Log = 0,
        Logarithmic = 0,
        dB = 0,
        LogMERvsSubcarr = 0,
        Linear = 1,
        LinEVMvsSubcarr = 1,
    }
}
