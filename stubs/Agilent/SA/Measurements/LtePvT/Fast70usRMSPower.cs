// Stand-in for the host's off power measurement rule of LTE-Advanced power vs time: fast (70 us RMS) for speed, or full for accuracy.
namespace Agilent.SA.Measurements.LtePvT {
    public enum Fast70usRMSPower {
        Speed,
        Accuracy,
    }
}
