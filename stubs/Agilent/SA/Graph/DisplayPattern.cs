// Stand-in for the host's DisplayPattern enum: which signal the LTE power vs time numeric display shows results of.
namespace Agilent.SA.Graph {
    public enum DisplayPattern {
        TDD_Common,
        FDD_Common,
        FDD_OpenLoop,
        FDD_SRS,
    }
}
