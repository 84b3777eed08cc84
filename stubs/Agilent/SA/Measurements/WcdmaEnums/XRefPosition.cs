// Stand-in for the host's W-CDMA position of the X reference on a graph: left, center or right.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum XRefPosition {
        Left,
        Center,
        Right,
    }
}
