// Stand-in for the host draw engine's MkrShapeType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum MkrShapeType {
        FlagShapeInverted,
    }
}
