// Stand-in for the host's WLAN licensed feature names (the checks always answer not licensed).
namespace Agilent.SA.LogicalLicenseInterfaces {
    public enum WLANType {
        AX,
        OFDMA_FORMAT,
        Std80211axRx1,
        WLAN80211ah
    }
}
