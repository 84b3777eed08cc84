// Stand-in for the host's WiMAX data modulation enum: the choices the code names.
namespace Agilent.SA.Measurements.Wimax {
    public enum WimaxSubCarrierFormat {
        BPSK,
        QPSK,
        QAM16,
        QAM64,
    }
}
