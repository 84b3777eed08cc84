// Stand-in for the host's enumT2FEC_Type: the DVB-T2 PLP modulation codes that "PLP Modulation Vec" holds.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumT2FEC_Type {
        MOD_QPSK,
        MOD_16QAM,
        MOD_64QAM,
        MOD_256QAM,
    }
}
