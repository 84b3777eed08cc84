// Stand-in for the host draw engine's SymbolDrawType: a graph setting that the designer code sets; the plain drawing here keeps it.
namespace Agilent.SA.Graph.DrawEngine {
    public enum SymbolDrawType {
        Dot, NoSymbol,
        Center,
        None,
    }
}
