// Stand-in for the host's SEM offset selection: the offsets of the table, A to E.
namespace Agilent.SA.Measurements.Sem {
    public enum SemOffset {
        A,
        B,
        C,
        D,
        E,
    }
}
