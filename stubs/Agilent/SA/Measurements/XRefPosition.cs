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
        Centre = Center,
        XRefCenter = Center,
        XRefLeft = Left,
        XRefRight = Right,
        _0 = Left,
        _100 = Right,
        _50 = Center,
    }
}
