// Stand-in for the host's W-CDMA code domain SpectrumType choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum SpectrumType {
        Inverted,
        Normal,
    }
}
