// Stand-in for the host draw engine's SymbolDrawType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum SymbolDrawType {
        Both, Ellipse, NONE, None, Normal, Point, RECTANGLE, Rect, STATE, StandardOffset, SymbolColored, SymsNone, Universal,
    }
}
