// Stand-in for the engine's x reference positions of a time axis.
namespace Agilent.SA.Measurements {
    public enum XRefPosition {
        LeftEdge,
        Center,
        RightEdge,
        Left = LeftEdge,
        Right = RightEdge,
        LEFT,
        CENTER,
        RIGHT,
        Ctr = Center,
        Middle = Center,
    }
}
