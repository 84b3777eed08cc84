// Stand-in for the host draw engine's refresh request kinds; every kind repaints the whole display here.
namespace Agilent.SA.Graph.DrawEngine {
    public enum RefreshType {
        Background,
        Graphics,
        Immediate,
        Normal,
        TraceCurrent,
        ReCalc,
        RefreshMarkers,
        ScreenOnly,
        TextDisplay,
        Window,
        OnDataChanged,
    }
}
