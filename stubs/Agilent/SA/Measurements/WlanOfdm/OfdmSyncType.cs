// Stand-in for the host's WLAN OFDM sync sequence enum: the choices the code names.
namespace Agilent.SA.Measurements.WlanOfdm {
    public enum OfdmSyncType {
        IEEE802_11a,
        HIPERLAN2,
    }
}
