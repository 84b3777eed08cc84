// Stand-in for the host draw engine's SymbolDrawType: a drawing style of a graph.
namespace Xsa.Presentation.DrawEngineBase {
    public enum SymbolDrawType {
        SymbolNone,
    }
}
