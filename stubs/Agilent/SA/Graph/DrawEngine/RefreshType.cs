// Stand-in for the host draw engine's refresh request kinds; every kind repaints the whole display here.
namespace Agilent.SA.Graph.DrawEngine {
    public enum RefreshType {
        Background,
        ReCalc,
        RefreshMarkers,
        ScreenOnly,
        TextDisplay,
        Window,
        OnDataChanged,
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
    }
}
