// Stand-in for the draw engine's code order of the code domain bar graphs: Hadamard or OVSF (bit reverse).
namespace Agilent.SA.Graph.DrawEngine {
    public enum CodeOrderType {
        Hadamard,
        Ovsf,
        Orthogonal = Hadamard,
        OVSF = Ovsf,
    }
}
