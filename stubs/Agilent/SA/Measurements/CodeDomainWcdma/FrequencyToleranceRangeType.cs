// Stand-in for the host's W-CDMA code domain frequency error tolerance range choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum FrequencyToleranceRangeType {
        Normal,
        Wide,
    }
}
