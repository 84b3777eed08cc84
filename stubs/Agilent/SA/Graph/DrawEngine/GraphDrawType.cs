// Stand-in for the draw engine's GraphDrawType enum: the graph drawing a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GraphDrawType {
        Line,
        Points,
        Bars
    }
}
