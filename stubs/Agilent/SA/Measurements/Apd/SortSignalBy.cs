// Stand-in for the host's APD signal list sort keys: frequency, disturbance level, probability, time.
namespace Agilent.SA.Measurements.Apd {
    public enum SortSignalBy {
        ByFreq,
        ByDistLevel,
        ByProb,
        ByTime,
    }
}
