// Stand-in for the host's DANTraceWAll choices of the DisturbanceAnalyzer measurement: the members its panels name.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum DANTraceWAll {
        eAll,
        ePeak,
        eQuasiPeak,
    }
}
