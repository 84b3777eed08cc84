// Stand-in for the host's WLAN OFDM standard enum: the choices the code names.
namespace Agilent.SA.Measurements.WlanOfdm {
    public enum OfdmStandards {
        Ieee11ag,
        Hiperlan,
        Ieee11g,
        Ieee11Turbo,
        Ieee11p,
        Ieee11j,
        Sta80211a = Ieee11ag,
        StaHIPERLAN2 = Hiperlan,
        Sta80211gCCKOFDM = Ieee11g,
        Sta80211aTurbo = Ieee11Turbo,
        StaAstmDsrc = Ieee11p,
        Sta80211jHalf = Ieee11j,
    }
}
