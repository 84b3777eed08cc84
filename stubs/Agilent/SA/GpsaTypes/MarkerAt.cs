// Stand-in for the host's marker position kind of the swept measurements: the marker sits on a trace point or between.
namespace Agilent.SA.GpsaTypes {
    public enum MarkerAt {
        TracePoint,
        Interpolated,
    }
}
