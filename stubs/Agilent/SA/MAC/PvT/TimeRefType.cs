// Stand-in for the host's TimeRefType: the time reference of a power vs time measurement.
namespace Agilent.SA.MAC.PvT {
    public enum TimeRefType {
        Trigger,
        BurstRising,
        BurstCenter,
    }
}
