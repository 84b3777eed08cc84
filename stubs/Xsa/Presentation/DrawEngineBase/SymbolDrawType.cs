// Stand-in for the host draw engine's SymbolDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum SymbolDrawType {
        SYM_CIRCLE,
        SymbolNone,
        Center,
        Full,
        State,
        CONST,
        syLine,
        Square,
        CrossSquare,
    }
}
