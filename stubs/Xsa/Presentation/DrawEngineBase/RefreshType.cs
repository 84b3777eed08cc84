// Stand-in for the base draw engine's refresh request kinds; every kind repaints the whole display here.
namespace Xsa.Presentation.DrawEngineBase {
    public enum RefreshType {
        DrawAfterBkgd,
        Overlay,
        Graphics,
        Immediate,
        Normal,
        TraceCurrent,
        AllCachesandPlots,
        PlotsOnly,
        Both,
        Static,
        UPDATE_DATA,
        UPDATE_LAYOUT_AND_DATA,
        WaveformAndXAndYAxis,
        WaveformOnly,
        csRefreshAll,
        csRefreshData,
        Total,
        TotalWithErasingBackground,
        Update,
        Markers,
        Draw = 900,
        DrawRefresh = 901,
        Erase = 902,
        GridRefresh = 903,
    }
}
