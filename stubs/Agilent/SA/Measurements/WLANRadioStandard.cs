// Stand-in for the host's WLAN radio standards: the standards a WLAN measurement follows (in Agilent.SA.Measurements, where all the code that names it sits, whether it imports Agilent.SA.Types or Agilent.SA.Vsa.WLAN1X).
namespace Agilent.SA.Measurements {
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
