// Stand-in for the host's W-CDMA frequency tolerance range of the demodulator.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum FrequencyToleranceRangeType {
        Normal,
        Wide,
    }
}
