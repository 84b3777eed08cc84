// Stand-in for the host draw engine's NumberType: a drawing setting the graphs are given and keep.
namespace Agilent.SA.Graph.DrawEngine {
    public enum NumberType {
        Auto, Decimal, ENG, Float, Manualy, Normal, Number, Real, SINGLE,
    }
}
