// Stand-in for the host WLAN demodulation engine's BurstInfoType11ah enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum BurstInfoType11ah {
        S1G_1MHz,
        S1G_Short,
        S1G_LongSU,
        S1G_LongMU,
    }
}
