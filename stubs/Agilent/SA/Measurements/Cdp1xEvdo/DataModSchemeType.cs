// Stand-in for the host's 1xEV-DO forward link data modulation scheme: automatic, QPSK, 8PSK (OPSK), 16QAM or 64QAM.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum DataModSchemeType {
        Auto,
        QPSK,
        OPSK,
        QAM16,
        QAM64,
    }
}
