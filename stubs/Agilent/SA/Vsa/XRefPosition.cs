// Stand-in for the host's X reference position of the frequency graphs (amplitude, phase and group delay against
// frequency): divisions from the left edge, under each name those graphs give it.
namespace Agilent.SA.Vsa {
    public enum XRefPosition {
        Left = 0,
        Center = 5,
        Right = 10,
        LOWEST = Left,
        CENTER = Center,
        HIGHEST = Right,
        leftcenter = Left,
        center = Center,
        rightcenter = Right,
    }
}
