// Stand-in for the draw engine's XCoordType enum: the x coordinate a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XCoordType {
        Linear,
        Log
    }
}
