// Stand-in for the host draw engine's YCoordType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YCoordType {
        linear,
    }
}
