// Stand-in for the host's W-CDMA y reference position: where an error graph's reference value sits.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum YRefPosition {
        Top,
        Center,
        Bottom,
        Zero,
        Centered,
        Max,
        MID,
        MIN,
        center = 900,
        top = 901,
    }
}
