// Stand-in for the host draw engine's BorderType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum BorderType {
        Etched, Full, GTC_SIMPLE, NONE, None, RAISED, Rectangular, SingleLine, Solid,
    }
}
