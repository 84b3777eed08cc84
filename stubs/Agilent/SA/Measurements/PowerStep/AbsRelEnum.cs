// Stand-in for the host's power step absolute or relative result.
namespace Agilent.SA.Measurements.PowerStep {
    public enum AbsRelEnum {
        Abs,
        Rel,
        ABS = Abs,
        REL = Rel,
    }
}
