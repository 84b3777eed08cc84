// Stand-in for the host's spectrum inversion setting: normal or inverted.
namespace Agilent.SA.Measurements.Cdma2kRho {
    public enum SpectrumType {
        Normal,
        Invert,
    }
}
