// Stand-in for the noise figure engine's PeakSearchType enum: what a peak search looks for (Positive and Negative are the highest and lowest point, as Max and Min).
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum PeakSearchType {
        Max,
        Min,
        PkToPk,
        Positive = Max,
        Negative = Min,
    }
}
