// Stand-in for the host draw engine's MkrShapeType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum MkrShapeType {
        FlagShapeInverted,
    }
}
