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
        SymbolFilledSquare = 900,
        Wide = 901,
        Custom = 902,
        PlusSign = 903,
        SimpleDot = 904,
        SymDiscrete = 905,
        SymbolsNone = 906,
        Triangle = 907,
        BothSym,
        DrawNone,
        Pilot,
        Square,
        CrossSquare,
    }
}
