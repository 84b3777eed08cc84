// Stand-in for the host draw engine's XAxisType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XAxisType {
        ABSOLUTE_EDGES, AUTOSTYLE, Bottom, BottomScale, DATAAXIS, GTC_Y_AXIS, GridLines, LINEAR, Linear, Log, None, Normal, Outside, SpecifyMinMax,
    }
}
