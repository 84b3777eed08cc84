// Stand-in for the host draw engine's BarDrawType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BarDrawType {
        BarBase, BarDrawLine, BarsNone, FILLED, Filled, NONE, NORMAL, NoBar, None, Normal, SingleColor, SingleLine, Solid,
    }
}
