// Stand-in for the host draw engine's PointDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum PointDrawType {
        PNT_BOXTYPE,
        PointLine,
        Thin,
        FILL,
        plus,
        DrawXPoints,
        DataSymbolLine = 900,
        PointCircle = 901,
        PointsNone = 902,
        SmallSquare = 903,
        pdotMinus1 = 904,
        RectPoints,
        Connected,
        IQ,
        None,
        circle,
        PointType_Dot,
        Points,
        Y,
        Small,
    }
}
