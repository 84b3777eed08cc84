// Stand-in for the host's 1xEV-DO rho data modulation scheme: automatic, QPSK, 8PSK, 16QAM or 64QAM.
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum Enum_RhoCdma1xev_Meas_DataModScheme {
        Disabled,
        QPSK,
        PSK8,
        QAM16,
        QAM64,
        AUTO = Disabled,
        _8PSK = PSK8,
    }
}
