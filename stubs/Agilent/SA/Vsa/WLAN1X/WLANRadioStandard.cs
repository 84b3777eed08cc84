// Stand-in for the host's WLAN radio standards: the standards a WLAN measurement follows.
namespace Agilent.SA.Vsa.WLAN1X {
    public enum WLANRadioStandard {
        IEEE802_11a,
        IEEE802_11g,
        Standard80211b,
        Ofdm11n20MHz,
        Ofdm11n40MHz,
        Ofdm11ac20MHz,
        Ofdm11ac40MHz,
        Ofdm11ac80MHz,
        Ofdm11ac160MHz,
        Ofdm11ax20MHz,
        Ofdm11ax40MHz,
        Ofdm11ax80MHz,
        Ofdm11ax160MHz,
    }
}
