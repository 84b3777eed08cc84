// Stand-in for the host's SearchCriteria choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum SearchCriteria {
        LimitLines,
        MaximumSubrange,
        PeakCritAndLimits,
        PeakCriteria,
        PeakCriteriaOnly,
        Subrange,
        SubrngAndLimits,
    }
}
