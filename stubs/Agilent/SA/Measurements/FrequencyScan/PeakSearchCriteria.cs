// Stand-in for the host's PeakSearchCriteria choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum PeakSearchCriteria {
        Highest,
        SameAsNextPeak,
    }
}
