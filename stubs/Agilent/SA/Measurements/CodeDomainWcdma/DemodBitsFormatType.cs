// Stand-in for the host's W-CDMA code domain DemodBitsFormatType choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum DemodBitsFormatType {
        Binary,
        Hex,
    }
}
