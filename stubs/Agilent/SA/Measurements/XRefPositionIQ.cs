// Stand-in for the host's XRefPositionIQ: where the x reference of an I/Q graph sits (the spellings the panels use).
namespace Agilent.SA.Measurements {
    public enum XRefPositionIQ {
        LEFT, CENTER, RIGHT, Left, Center, Right, Middle, center, ReferencePositionLeft, ReferencePositionCenter, ReferencePositionRight, XIQrefLeft, XIQrefCenter, XIQrefRight, XIntercept, XRef0, XRef50, XRef100, XRefPos_Left, XRefPos_Middle, XRefPos_Right, XRefPositionIQ_TOP, XRefPositionIQ_CENTER, XRefPositionIQ_BOTTOM, leftOfScreen, rightOfScreen,
    }
}
