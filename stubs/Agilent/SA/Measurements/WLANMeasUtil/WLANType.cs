// Stand-in for the host's WLAN licensed feature names.
namespace Agilent.SA.Measurements.WLANMeasUtil {
    public enum WLANType {
        AX,
        OFDMA_FORMAT,
        Std80211axRx1,
        WLAN80211ah
    }
}
