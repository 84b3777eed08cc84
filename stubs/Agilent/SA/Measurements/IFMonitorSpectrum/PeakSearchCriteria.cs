// Stand-in for the host's PeakSearchCriteria choices of the IFMonitorSpectrum measurement: the members its panels name.
namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public enum PeakSearchCriteria {
        HIGHEST_PEAK,
        SAME_AS_NEXT_PEAK,
    }
}
