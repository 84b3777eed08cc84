// Stand-in for the engine's x reference positions of a time axis (the other spellings the panels use are aliases).
namespace Agilent.SA.Measurements {
    public enum XRefPosition {
        LeftEdge,
        Center,
        RightEdge,
        Left = LeftEdge,
        Right = RightEdge,
        LEFT = LeftEdge, CENTER = Center, RIGHT = RightEdge, Ctr = Center,
    }
}
