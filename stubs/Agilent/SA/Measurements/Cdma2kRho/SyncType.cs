// Stand-in for the host's cdma2000 base station sync type: the channel the measurement syncs to.
namespace Agilent.SA.Measurements.Cdma2kRho {
    public enum SyncType {
        ForwardChannel,
        TxDivFCH,
        TxDiv,
        Internal,
    }
}
