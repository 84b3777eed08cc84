// Stand-in for the host's graph refresh kinds of the engine's graphs: a selective repaint or a new layout; each repaints the whole graph here.
namespace Agilent.SA.GpsaEngine.Classes {
    public enum RefreshType {
        SELECTIVE,
        LAYOUT,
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
