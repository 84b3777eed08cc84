// Stand-in for the host's FailMask enum: how a spectrum emission mask offset is judged against its absolute and relative limits.
namespace Agilent.SA.MAC.Sem {
    public enum FailMask {
        Absolute,
        Relative,
        And,
        Or,
        AbsAndRel,
        AbsOrRel,
        AbsoluteAndRelative = AbsAndRel,
        AbsoluteOrRelative = AbsOrRel,
    }
}
