// Stand-in for the host's SelectDetector choices of the DisturbanceAnalyzer measurement: the members its panels name.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum SelectDetector {
        Peak,
        Qpd,
    }
}
