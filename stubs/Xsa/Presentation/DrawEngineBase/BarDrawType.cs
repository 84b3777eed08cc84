// Stand-in for the host draw engine's BarDrawType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum BarDrawType {
        BarNone,
    }
}
