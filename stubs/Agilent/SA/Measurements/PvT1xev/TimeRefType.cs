// Stand-in for the host's 1xEV-DO power vs time engine: the time references of the burst (short names the same values).
namespace Agilent.SA.Measurements.PvT1xev {
    public enum TimeRefType {
        BurstRising,
        BurstCenter,
        Trigger,
        Rising = BurstRising,
        Center = BurstCenter,
    }
}
