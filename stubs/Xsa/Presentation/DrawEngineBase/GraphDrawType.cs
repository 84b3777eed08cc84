// Stand-in for the host draw engine's GraphDrawType: a drawing setting the graphs are given and keep.
namespace Xsa.Presentation.DrawEngineBase {
    public enum GraphDrawType {
        SYMBOL_GRAPH,
        Trace,
        Mask,
        Point,
        CONNECT,
        line,
        Scatter = 900,
        DrawBar = 901,
        DrawStickBar = 902,
        GraphBar = 903,
        GraphPower = 904,
        LineAndDot = 905,
        Rectangular = 906,
        SymbolVsMag = 907,
        Colored,
        Thin_line,
        Points,
        Line,
        Symbols,
        Texture,
        Tracking,
        drawLine,
        drawLine_Points,
        TDGraph,
    }
}
