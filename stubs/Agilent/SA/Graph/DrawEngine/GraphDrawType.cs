// Stand-in for the host draw engine's GraphDrawType enum: the choices the code names.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GraphDrawType {
        BARGRAPH, Bar, BarGraph, Both, Dot, GraphDrawType_DrawDots, GraphDrawXYLine, Histogram, LINE, Line, LineSymbols, LinearGraph, POINT_JOIN, POLYLINE, Spectrum, SpectrumBar, Stem, Stick, Symbol, TCdpBar, TDGraph, TPlotOnly, TRACE, XY
    }
}
