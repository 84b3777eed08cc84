// Stand-in for the host's W-CDMA spectrum sense: normal or inverted.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum SpectrumType {
        INV_SPECTRUM_OFF,
        INV_SPECTRUM_ON,
    }
}
