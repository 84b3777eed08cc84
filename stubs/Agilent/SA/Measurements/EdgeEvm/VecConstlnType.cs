// Stand-in for the host's EDGE EVM I/Q polar drawing choice: the vector (lines), the constellation (dots) or both; the graph and the
// panel name the same three choices in several spellings.
namespace Agilent.SA.Measurements.EdgeEvm {
    public enum VecConstlnType {
        Both,
        Vector,
        Constellation,
        VecConstln = Both,
        Line_Dot = Both,
        Alpha_Beta = Both,
        Line = Vector,
        Alpha = Vector,
        Dot = Constellation,
        Beta = Constellation,
    }
}
