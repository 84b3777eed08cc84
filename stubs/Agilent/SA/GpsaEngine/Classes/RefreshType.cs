// Stand-in for the host's graph refresh kinds of the engine's graphs: a selective repaint or a new layout; each repaints the whole graph here.
namespace Agilent.SA.GpsaEngine.Classes {
    public enum RefreshType { SELECTIVE, LAYOUT,
        Draw,
        FullPaint,
        NoBufferDestruction,
        Serial,
        UpdateGridAndRefreshAll,
    }
}
