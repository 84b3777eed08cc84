// Stand-in for the host's x reference positions of an I/Q graph.
namespace Agilent.SA.Types {
    public enum XRefPositionIQ { ReferencePositionLeft, ReferencePositionCenter, ReferencePositionRight,
        Left,
        Center,
        Right,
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
