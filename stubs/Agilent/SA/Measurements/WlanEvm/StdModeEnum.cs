// Stand-in for the host WLAN demodulation engine's StdModeEnum enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum StdModeEnum {
        Ax,
        Draft11ahNarrowBand1MHz,
        Draft11axHe,
        Ieee80211ax,
        StdModeMuOfdma,
        UserInfo_80p80_160,
        k11ax_20,
        k11ax_Extended80,
        k11ax_MU,
        k11ax_TriggerBased
    }
}
