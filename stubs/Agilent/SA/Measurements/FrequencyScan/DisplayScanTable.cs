// Stand-in for the host's DisplayScanTable choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum DisplayScanTable {
        Manual10,
        Manual5,
        None,
        PeakList,
        Range1_5,
        Range6_10,
        RangeOff,
        TraceTable,
    }
}
