// Stand-in for the engine's x reference positions of a time axis.
namespace Agilent.SA.Measurements {
    public enum XRefPosition {
        LeftEdge,
        Center,
        RightEdge,
        LEFT,
        CENTER,
        RIGHT,
        Left = LeftEdge,
        Right = RightEdge,
        Ctr = Center,
        Middle = Center,
        XRefPositionLeft = LeftEdge,
        XRefPositionCenter = Center,
        XRefPositionRight = RightEdge,
    }
}
