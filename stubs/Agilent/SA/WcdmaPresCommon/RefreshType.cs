// Stand-in for the host's refresh kinds of the W-CDMA error graphs: the traces only, or a forced full redraw.
namespace Agilent.SA.WcdmaPresCommon {
    public enum RefreshType {
        RefreshType_Traces,
        RefreshType_Forced,
        Draw,
        FullPaint,
        NoBufferDestruction,
        Serial,
        UpdateGridAndRefreshAll,
    }
}
