// Stand-in for the host's synchronized markers; the control that names it uses none of its members.
namespace Obelix.SA.Measurements {
    public static class SynchronizedMarkers {
    }
}
