// Stand-in for the host's W-CDMA code domain DemodModSchemeType choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum DemodModSchemeType {
        Auto,
        Qam16,
        Qam64,
        Qpsk,
    }
}
