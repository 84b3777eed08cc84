// Stand-in for the host's TraceWOAll choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum TraceWOAll {
        Trace1,
        Trace2,
        Trace3,
    }
}
