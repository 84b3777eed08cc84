// Stand-in for the host's x reference position of a time or IQ graph: where the reference value sits on the x axis, in divisions from the left.
namespace Agilent.SA.Measurements {
    public enum XRefPositionIQ {
        Left = 0,
        Center = 5,
        Right = 10
    }
}
