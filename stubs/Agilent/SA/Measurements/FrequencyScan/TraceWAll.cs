// Stand-in for the host's trace choice with All of the FrequencyScan measurement (export): its three traces or all.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum TraceWAll {
        Trace1,
        Trace2,
        Trace3,
        All,
    }
}
