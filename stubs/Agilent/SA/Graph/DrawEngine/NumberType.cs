// Stand-in for the host draw engine's NumberType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum NumberType {
        Auto,
    }
}
