// Stand-in for the host's point symbol kinds of the W-CDMA graphs.
namespace Agilent.SA.DrawEngine {
    public enum SymbolDrawType {
        SymbolDrawType_DrawCircle,
        Normal,
        NoSymbol,
        box,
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
        Circles,
        Integer,
        Shape,
        SolidCircle,
        Square10Scale,
        Squares,
        Star,
        none,
    }
}
