// Stand-in for the host draw engine's GraphDrawType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GraphDrawType {
        ConnectingLine, Connections, Dynamic, GraphLineConnected, LINE, Line, Linear, Lines, NotDrawn, Points, PointsVertical, TRACE_ONLY,
    }
}
