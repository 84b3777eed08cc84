// Stand-in for the host's APD traces: the measured trace, the second one and the exceeded-limit trace.
namespace Agilent.SA.Measurements.Apd {
    public enum TraceType {
        Current,
        Second,
        Exceed,
        MEASURED = Current,
        MEASURED2 = Second,
        EXCESSLIMITEXCEEDED = Exceed,
        FromTrace1 = Current,
        FromTrace2 = Second,
    }
}
