// Stand-in for the host's view choice of LTE power vs time: the RF envelope or the rise and fall edges.
namespace Agilent.SA.Measurements.LtePvT {
    public enum ViewSelect {
        RfEnvelope,
        RiseAndFall,
        RiseFall = RiseAndFall,
    }
}
