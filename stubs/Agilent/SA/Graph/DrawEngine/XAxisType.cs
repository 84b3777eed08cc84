// Stand-in for the draw engine's XAxisType enum: the x axis scaling a draw engine control is given.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XAxisType {
        Auto,
        Manual
    }
}
