// Stand-in for the host's 1xEV-DO forward link channel (burst) type: pilot, MAC, data (traffic) or preamble.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum BurstType {
        Pilot,
        MAC,
        Data,
        Preamble,
        PILOT = Pilot,
        Sync = Pilot,
        Mac = MAC,
        DATA = Data,
        Traffic = Data,
        PREAMBLE = Preamble,
    }
}
