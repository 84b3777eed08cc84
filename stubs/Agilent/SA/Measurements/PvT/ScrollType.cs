// Stand-in for the host's ScrollType: how the region table scrolls.
namespace Agilent.SA.Measurements.PvT {
    public enum ScrollType {
        Prev_Line, Next_Line, Prev_Page, Next_Page, First, Last,
    }
}
