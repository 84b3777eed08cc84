// Stand-in for the host's GsmHsrModSchemeType: the GSM higher symbol rate modulation schemes.
namespace Agilent.SA.Measurements {
    public enum GsmHsrModSchemeType {
        QPSK,
        QAM16,
        QAM32,
    }
}
