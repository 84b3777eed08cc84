// Stand-in for the host WLAN demodulation engine's BurstInfoType11af enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum BurstInfoType11af {
        TVHT_SU,
        TVHT_MU,
    }
}
