// Stand-in for the host's PeakSearchType enum: what a peak search looks for (the highest point, the lowest, or both); in the order of the noise figure engine's own.
namespace Agilent.SA.Types {
    public enum PeakSearchType {
        Positive,
        Negative,
        PkToPk,
    }
}
