// Stand-in for the host draw engine's GridDrawType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GridDrawType {
        Dot, GTC_DASHED_LINE, Graticule, Internal, LINEAR, Large, Line, LinearLine, Lines, Normal, OnMajor, SOLID, Semi, Solid,
    }
}
