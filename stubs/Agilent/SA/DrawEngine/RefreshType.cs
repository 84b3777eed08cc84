// Stand-in for the draw engine's refresh kinds named under Agilent.SA.DrawEngine: every kind repaints the graph here.
namespace Agilent.SA.DrawEngine {
    public enum RefreshType {
        NoErase,
        Trace,
        Full,
        Eraser,
        Max,
        Always,
        Changed,
        Create,
        InvalidateGraphDataOnly,
        Metrics,
        NoCreate,
        NoRescale,
        RefreshAll,
        Screen,
        Data,
        Overlay,
        DisplayTrace = Trace,
    }
}
