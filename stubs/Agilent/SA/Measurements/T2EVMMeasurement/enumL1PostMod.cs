// Stand-in for the host's enumL1PostMod: the DVB-T2 L1-post modulation, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumL1PostMod {
        BPSK,
        QPSK,
        QAM16,
        QAM64,
    }
}
