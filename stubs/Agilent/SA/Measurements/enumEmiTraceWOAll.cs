// Stand-in for the host's enumEmiTraceWOAll enum: the three EMI traces.
namespace Agilent.SA.Measurements {
    public enum enumEmiTraceWOAll {
        One,
        Two,
        Three,
        Trace1 = One,
        Trace2 = Two,
        Trace3 = Three,
    }
}
