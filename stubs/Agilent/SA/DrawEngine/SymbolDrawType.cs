// Stand-in for the host's point symbol kinds of the W-CDMA graphs.
namespace Agilent.SA.DrawEngine {
    public enum SymbolDrawType {
        SymbolDrawType_DrawCircle,
        BothSym,
        DrawNone,
        Pilot,
    }
}
