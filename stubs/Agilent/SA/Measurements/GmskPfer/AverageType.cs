// Stand-in for the host's average type of GMSK phase and frequency error: which results a limit test's fail marks.
namespace Agilent.SA.Measurements.GmskPfer {
    public enum AverageType {
        Average,
        Maximum,
        OFF,
        Fail,
    }
}
