// Stand-in for the draw engine's YAxisType enum: the y axis scaling a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YAxisType {
        Auto,
        Linear,
        Log
    }
}
