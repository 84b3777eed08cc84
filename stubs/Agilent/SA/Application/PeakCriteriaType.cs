// Stand-in for the host's PeakCriteriaType enum: the choices the code names.
namespace Agilent.SA.Application {
    public enum PeakCriteriaType {
        Amplitude,
        Next,
        // Highest Peak is the amplitude criterion and Same As Next Peak the next peak one: the
        // criteria panel names them by its keys, the readback by the criteria.
        HighestPeak = Amplitude,
        Excursion = Next,
        UserSettings,
    }
}
