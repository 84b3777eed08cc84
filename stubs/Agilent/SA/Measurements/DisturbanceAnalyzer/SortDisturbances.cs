// Stand-in for the host's SortDisturbances choices of the DisturbanceAnalyzer measurement: the members its panels name.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum SortDisturbances {
        ByDetectorAmptd,
        ByDuration,
        ByTime,
        ByTypeOfDist,
    }
}
