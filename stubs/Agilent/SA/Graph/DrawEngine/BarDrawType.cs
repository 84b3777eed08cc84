// Stand-in for the draw engine's BarDrawType enum: the bar drawing a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BarDrawType {
        None,
        Bar
    }
}
