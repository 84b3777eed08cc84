// Stand-in for the host draw engine's YAxisType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YAxisType {
        ABSOLUTE_EDGES, AUTOSTYLE, DATAAXIS, GTC_AUTO_Y_MIN_MAX, GridLines, LINEAR, Left, LeftScale, Linear, None, Normal, Outside, SpecifyRangeOfEntireData,
    }
}
