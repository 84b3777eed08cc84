// Stand-in for the host's AbsRelType: whether a limit is absolute or relative.
namespace Agilent.SA.Measurements {
    public enum AbsRelType {
        Absolute, Relative,
    }
}
