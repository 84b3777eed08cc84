// Stand-in for the host draw engine's marker drag mode: whether a marker may be dragged on the graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum MkrDragMode {
        None,
        Marker,
        OffDragMode,
        XOnly,
    }
}
