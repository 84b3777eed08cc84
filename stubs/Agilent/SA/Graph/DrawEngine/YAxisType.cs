// Stand-in for the host draw engine's YAxisType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YAxisType {
        AutoYAxis,
    }
}
