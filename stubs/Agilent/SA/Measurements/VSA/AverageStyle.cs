// Stand-in for the host's VSA average style enum: how successive results are averaged.
namespace Agilent.SA.Measurements.VSA {
    public enum AverageStyle {
        Off,
        RMSNonExp,
        RMSExp,
        TimeNonExp,
        TimeExp,
        Peak,
        PeakExp,
        Time = TimeNonExp,
    }
}
