// Stand-in for the host's 802.11a/g/n modulation formats: the choices the code names.
namespace Agilent.SA.Measurements {
    public enum WLAN11agnModFormat {
        BPSK,
        QPSK,
        QAM16,
        QAM64,
        PSK,
    }
}
