// Stand-in for the host's SymbolDrawType enum: the symbol drawn at a point.
namespace Agilent.SA.Graph.DrawEngine {
    public enum SymbolDrawType {
        AllState,
        Circle,
        NoSymbol,
        None,
        Normal,
        Point,
        Dot,
    }
}
