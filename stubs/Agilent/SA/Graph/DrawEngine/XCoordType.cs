// Stand-in for the host draw engine's XCoordType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XCoordType {
        linear,
    }
}
