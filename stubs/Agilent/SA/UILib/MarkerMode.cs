// Stand-in for the host graph library's marker kinds: off, a normal marker, the reference of a delta pair, a span marker.
namespace Agilent.SA.UILib {
    public enum MarkerMode {
        Off,
        Normal,
        Ref,
        Span
    }
}
