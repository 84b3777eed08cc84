// Stand-in for the host's FrequencyRange choices of the DisturbanceAnalyzer measurement: the four CISPR click
// measurement frequencies (the panels name them Band and Cispr) or a manual frequency.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum FrequencyRange {
        Band1,
        Band2,
        Band3,
        Band4,
        Freq,
        Cispr1 = Band1,
        Cispr2 = Band2,
        Cispr3 = Band3,
        Cispr4 = Band4,
    }
}
