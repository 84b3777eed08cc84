// Stand-in for the host's BurstSyncType: the burst synchronization of power vs time.
namespace Agilent.SA.MAC.PvT {
    public enum BurstSyncType {
        None,
        RfAmptd,
        RFBurstAmplitude = RfAmptd,
    }
}
