// Stand-in for the host's corner of the marker (MAM) window: the values of the MAMPosition parameter.
namespace Agilent.SA.Types {
    public enum MAMWindowPosition {
        UpperLeft,
        LowerLeft,
        UpperRight,
        LowerRight,
        RightMarker,
    }
}
