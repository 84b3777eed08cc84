// Stand-in for the host's WLAN OFDM equalizer training enum: the choices the code names.
namespace Agilent.SA.Measurements.WlanOfdm {
    public enum OfdmEqTraining {
        ChanEst,
        ChanEstData,
    }
}
