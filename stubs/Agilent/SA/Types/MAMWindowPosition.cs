// Stand-in for the host's corner of the marker (MAM) window: the values of the MAMPosition parameter.
namespace Agilent.SA.Types {
    public enum MAMWindowPosition {
        // A key writes the member's name: each word stands where the runtime's name search lands.
        Upper_Left = UpperLeft, UpperLeft = 0,
        LowerLeft = 1, Lower_Left = LowerLeft,
        UpperRight = 2, Upper_Right = UpperRight,
        LowerRight = 3, Lower_Right = LowerRight,
        RightMarker = 4,
    }
}
