// Stand-in for the host's 1xEV-DO forward link data modulation scheme.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum DataModSchemeType {
        Auto,
        QPSK,
        QAM16,
        QAM64,
        OPSK = QPSK,
    }
}
