// Stand-in for the host's 1xEV-DO channel types as the reverse link interface numbers them: pilot, MAC, data, preamble, and the ARQ channel of subtype 3 (modulation 4).
namespace Agilent.SA.Measurements.Cdma1xEvdoRLAPI {
    public enum BurstType {
        Pilot,
        MAC,
        Data,
        Preamble,
        Arq_Mod4,
    }
}
