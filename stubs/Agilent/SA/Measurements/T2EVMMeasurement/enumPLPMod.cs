// Stand-in for the host's enumPLPMod: the DVB-T2 PLP modulation, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumPLPMod {
        QAM256,
        QPSK,
        QAM16,
        QAM64,
    }
}
