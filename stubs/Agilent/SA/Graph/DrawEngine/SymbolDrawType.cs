// Stand-in for the host draw engine's SymbolDrawType: a drawing style of a graph.
namespace Agilent.SA.Graph.DrawEngine {
    public enum SymbolDrawType {
        SymbolNone,
    }
}
