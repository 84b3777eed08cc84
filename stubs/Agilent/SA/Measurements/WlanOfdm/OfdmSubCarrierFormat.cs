// Stand-in for the host's WLAN OFDM data modulation enum: the choices the code names.
namespace Agilent.SA.Measurements.WlanOfdm {
    public enum OfdmSubCarrierFormat {
        BPSK,
        QPSK,
        QAM16,
        QAM64,
    }
}
