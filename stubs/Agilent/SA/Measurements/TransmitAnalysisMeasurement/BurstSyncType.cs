// Stand-in for the host's transmit analysis burst synchronisation: on the packet header, the access code or the sync word.
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public enum BurstSyncType {
        Header,
        Access,
        Sync,
    }
}
