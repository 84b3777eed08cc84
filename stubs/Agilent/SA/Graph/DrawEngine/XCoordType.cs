// Stand-in for the host draw engine's XCoordType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XCoordType {
        LINEAR, Linear, LinearAxis, MinMax, OneZero, Rectangular, STANDARD,
    }
}
