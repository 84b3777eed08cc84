// Stand-in for the draw engine's NumberType enum: the axis annotation number format a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum NumberType {
        Number,
        Engineering
    }
}
