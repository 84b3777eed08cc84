// Stand-in for the draw engine's YCoordType enum: the y coordinate a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YCoordType {
        Linear,
        Log
    }
}
