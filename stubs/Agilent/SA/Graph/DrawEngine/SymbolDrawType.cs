// Stand-in for the host draw engine's SymbolDrawType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum SymbolDrawType {
        Auto, CHARACTER, Circle, Color, Constellation, ConstellationSymbol, Cross, CrossCircle, DOT, Default, Dot, LINE, Line, Mark, NONE, NORMAL, NoSymbol, None, Normal, Pixel, Plus, Rectangle, STATE, SYMBOL_PLUS, SymbolDrawCross, SymbolDrawType_DrawCircle, SymbolDrawType_FilledCircle, Traffic, X
    }
}
