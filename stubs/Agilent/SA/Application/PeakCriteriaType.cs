// Stand-in for the host's PeakCriteriaType enum: the choices the code names.
namespace Agilent.SA.Application {
    public enum PeakCriteriaType {
        Amplitude,
        Next,
        HighestPeak,
        Excursion,
        UserSettings,
    }
}
