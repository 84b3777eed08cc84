// Stand-in for the host's 1xEV-DO reverse link sync type: pilot or MAC.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLSyncType {
        Pilot,
        MAC,
        Polit = Pilot,
    }
}
