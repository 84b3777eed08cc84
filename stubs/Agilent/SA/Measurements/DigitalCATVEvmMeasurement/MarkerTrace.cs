// Stand-in for the host's digital cable EVM marker trace choice: the trace a marker reads.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum MarkerTrace {
        dot,
        EVMVSym,
        MagErrorVSym,
        PhErrorVSym,
        AmptdVsFreq,
        PhaseVsFreq,
        GroupDelayVsFreq,
        AmptdVsTime,
        PolarTrace = dot,
        Evm = EVMVSym,
        MagError = MagErrorVSym,
        PhaseError = PhErrorVSym,
        GdVsFreq = GroupDelayVsFreq,
    }
}
