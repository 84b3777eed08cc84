// Stand-in for the draw engine's SymbolDrawType enum: the symbol drawing a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum SymbolDrawType {
        None,
        Dot,
        Cross
    }
}
