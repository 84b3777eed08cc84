// Stand-in for the host's enumEmiTraceWAll enum: the three EMI traces, or all of them.
namespace Agilent.SA.Measurements {
    public enum enumEmiTraceWAll {
        One,
        Two,
        Three,
        All,
    }
}
