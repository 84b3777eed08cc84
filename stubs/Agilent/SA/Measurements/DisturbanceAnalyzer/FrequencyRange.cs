// Stand-in for the host's FrequencyRange choices of the DisturbanceAnalyzer measurement: the members its panels name.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum FrequencyRange {
        Band1,
        Band2,
        Band3,
        Band4,
        Cispr1,
        Cispr2,
        Cispr3,
        Cispr4,
        Freq,
    }
}
