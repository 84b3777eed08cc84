// Stand-in for the host's x reference position of a time or IQ graph: where the reference value sits on the x axis, in divisions from the left (the other spellings the panels use are aliases).
namespace Agilent.SA.Measurements {
    public enum XRefPositionIQ {
        Left = 0,
        Center = 5,
        Right = 10,
        LEFT = Left, CENTER = Center, RIGHT = Right, Middle = Center, center = Center, ReferencePositionLeft = Left, ReferencePositionCenter = Center, ReferencePositionRight = Right, XIQrefLeft = Left, XIQrefCenter = Center, XIQrefRight = Right, XIntercept = Center, XRef0 = Left, XRef50 = Center, XRef100 = Right, XRefPos_Left = Left, XRefPos_Middle = Center, XRefPos_Right = Right, XRefPositionIQ_TOP = Left, XRefPositionIQ_CENTER = Center, XRefPositionIQ_BOTTOM = Right, leftOfScreen = Left, rightOfScreen = Right,
    }
}
