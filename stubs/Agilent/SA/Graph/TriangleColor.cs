// Stand-in for the host graph's colour index of a code domain bar (its marker triangle): the first bar colour.
namespace Agilent.SA.Graph {
    public enum TriangleColor {
        Black,
    }
}
