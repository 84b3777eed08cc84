// Stand-in for the host's Slope enum: the trigger slope, positive or negative, under each name the trigger menus use.
namespace Agilent.SA.Types {
    public enum Slope {
        Pos = 0,
        Neg = 1,
        Rising = Pos,
        Falling = Neg,
        SlopePositive = Pos,
        SlopeNegative = Neg,
        Positive = Pos,
        Negative = Neg
    }
}
