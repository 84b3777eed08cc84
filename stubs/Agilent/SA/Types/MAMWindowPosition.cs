// Stand-in for the host's corner of the marker (MAM) window: the values of the MAMPosition parameter.
namespace Agilent.SA.Types {
    public enum MAMWindowPosition {
        UpperLeft,
        LowerLeft,
        UpperRight,
        LowerRight,
        RightMarker,
        Upper_Left = UpperLeft,
        Lower_Left = LowerLeft,
        Upper_Right = UpperRight,
        Lower_Right = LowerRight,
    }
}
