// Stand-in for the host's 1xEV-DO reverse link frequency error tolerance range.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLFreqTolerance {
        Normal,
        Narrow,
        Wide,
        FREQ_ERROR_TOLERANCE_NORMAL = Normal,
        FREQ_ERROR_TOLERANCE_NARROW = Narrow,
        FREQ_ERROR_TOLERANCE_WIDE = Wide,
    }
}
