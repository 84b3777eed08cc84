// Stand-in for the host draw engine's GridDrawType: a graph setting that the designer code sets; the plain drawing here keeps it.
namespace Agilent.SA.Graph.DrawEngine {
    public enum GridDrawType {
        Auto, Dotted,
        solid,
        Solid,
        SOLID,
    }
}
