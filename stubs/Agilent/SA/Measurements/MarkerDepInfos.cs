// Stand-in for the host's marker type info: the marker types the marker panels name.
namespace Agilent.SA.Measurements {
    public static class MarkerDepInfos {
        public enum MarkerType {
            Normal,
            Delta,
            Off,
            ReferencedToMarker,
            // A marker on a trace: the normal marker.
            Trace = Normal,
            normal = Normal,
            delta = Delta,
            off = Off,
            Discrete,
            Mkr = Normal,
            TraceData,
            Reference,
        }
    }
}
