// Stand-in for the host's W-CDMA code domain UplinkDpchConfigType choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum UplinkDpchConfigType {
        Config1,
        Config2NoDpdch,
        Config2WithDpdch,
        Config3,
    }
}
