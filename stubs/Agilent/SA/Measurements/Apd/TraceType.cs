// Stand-in for the host's APD traces: the measured trace, the second one and the exceeded-limit trace, numbered from 1 as the graph's traces are.
namespace Agilent.SA.Measurements.Apd {
    public enum TraceType {
        Current = 1,
        Second,
        Exceed,
        MEASURED = Current,
        MEASURED2 = Second,
        EXCESSLIMITEXCEEDED = Exceed,
        FromTrace1 = Current,
        FromTrace2 = Second,
    }
}
