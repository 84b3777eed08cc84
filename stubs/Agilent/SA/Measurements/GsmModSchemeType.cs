// Stand-in for the host's GsmModSchemeType: the GSM/EDGE modulation schemes.
namespace Agilent.SA.Measurements {
    public enum GsmModSchemeType {
        Gmsk,
        Epsk,
        Qpsk,
        AlphaQpsk,
        _16Qam,
        _32Qam,
        TANAQPSK16,
        TANAQPSK32,
    }
}
