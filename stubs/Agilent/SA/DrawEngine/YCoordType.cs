// Stand-in for the host draw engine's y coordinate type as the marker handlers compare it: the
// value a graph's scale holds (Agilent.SA.Graph.DrawEngine.YCoordType), read under this name.
namespace Agilent.SA.DrawEngine {
    public enum YCoordType {
        DBm = Agilent.SA.Graph.DrawEngine.YCoordType.DBm,
    }
}
