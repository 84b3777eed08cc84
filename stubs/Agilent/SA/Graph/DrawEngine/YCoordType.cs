// Stand-in for the host draw engine's YCoordType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YCoordType {
        Dbm, Grids, LINEAR, Linear, LinearAxis, Normal, STANDARD,
    }
}
