// Stand-in for the host draw engine's BorderType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BorderType {
        None,
    }
}
