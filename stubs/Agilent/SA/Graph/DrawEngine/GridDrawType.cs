// Stand-in for the draw engine's GridDrawType enum: the grid line drawing a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GridDrawType {
        None,
        Line,
        Minor
    }
}
