// Stand-in for the host's VecConstlnType: how the polar graph draws the symbols (vector lines, constellation dots or both).
namespace Agilent.SA.Measurements.GmskPfer {
    public enum VecConstlnType {
        VecConstln,
        Vector,
        Constellation,
        Symbol = Constellation,
    }
}
