// Stand-in for the host's AbsRelAndOrType: how a region limit combines its absolute and relative levels.
namespace Agilent.SA.Measurements.PvT {
    public enum AbsRelAndOrType {
        Absolute, Relative, And, Or,
    }
}
