// Stand-in for the host's WLAN EVM segment choice: which segment of a two-segment (80+80 MHz) signal the results show.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum SegmentType {
        Segment1,
        Segment2,
    }
}
