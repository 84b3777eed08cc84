// Stand-in for the host's ACP offset fail conditions: which limits an offset fails on.
namespace Agilent.SA.Measurements.Acpr {
    public enum FailCondition {
        Absolute,
        Relative,
        Both,
        Either,
        AbsAndRel = Both,
        AbsOrRel = Either,
    }
}
