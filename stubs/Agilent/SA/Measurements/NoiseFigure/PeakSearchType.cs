// Stand-in for the noise figure engine's PeakSearchType enum: what a peak search looks for.
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum PeakSearchType {
        Max,
        Min,
        PkToPk,
        Positive,
        Negative,
    }
}
