// Stand-in for the host's x reference positions of an I/Q graph (Left, Center and Right in divisions from the left, as
// Agilent.SA.Measurements.XRefPositionIQ's).
namespace Agilent.SA.Types {
    public enum XRefPositionIQ { ReferencePositionLeft, ReferencePositionCenter, ReferencePositionRight,
        Left = 0,
        Center = 5,
        Right = 10,
        LEFT = Left,
        CENTER = Center,
        RIGHT = Right,
        XIQrefLeft = Left,
        XIQrefCenter = Center,
        XIQrefRight = Right,
        XRefPos_Left = Left,
        XRefPos_Middle = Center,
        XRefPos_Right = Right,
    }
}
