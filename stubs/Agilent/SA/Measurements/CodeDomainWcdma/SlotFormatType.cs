// Stand-in for the host's W-CDMA code domain SlotFormatType choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum SlotFormatType {
        Automatic,
        Sf0,
        Sf1,
        Sf2,
        Sf3,
        Sf4,
        Sf5,
    }
}
