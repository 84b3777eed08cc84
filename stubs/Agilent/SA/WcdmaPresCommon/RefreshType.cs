// Stand-in for the host's refresh kinds of the W-CDMA error graphs: the traces only, or a forced full redraw.
namespace Agilent.SA.WcdmaPresCommon {
    public enum RefreshType {
        RefreshType_Traces,
        RefreshType_Forced,
        Draw = 900,
        DrawRefresh = 901,
        Erase = 902,
        GridRefresh = 903,
        Full = 904,
        Legend = 905,
        Paint = 906,
        RefreshDisplay = 907,
        Scale = 908,
        TraceNormal = 909,
        FullPaint,
        NoBufferDestruction,
        Serial,
        UpdateGridAndRefreshAll,
    }
}
