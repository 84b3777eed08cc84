// Stand-in for the host's DANTraceWOAll choices of the DisturbanceAnalyzer measurement: the members its panels name.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum DANTraceWOAll {
        DANPEAK = 1,
        DANQPEAK = 2,
    }
}
