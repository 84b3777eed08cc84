// Stand-in for the engine's CCDF trace numbers: the measured, Gaussian and reference curves' places in the result trace array.
namespace Agilent.SA.Measurements.Ccdf {
    public enum Traces {
        MeasTraceNum,
        GaussTraceNum,
        RefTraceNum,
    }
}
