// Stand-in for the host's draw engine marker mode: how a graph draws a marker.
namespace Agilent.SA.Graph {
    public enum MarkerMode {
        Off,
        Normal,
        Delta,
        Absolute,
        Marker,
        Ordinary,
        MKR_OFF = Off,
        MKR_NORMAL = Normal,
        MKR_DELTA = Delta,
        Ref,
        Span,
        Reference = Ordinary + 1,
        Fixed,
        Off_callout,
        Discrete,
        DeltaV3,
        PolarMarker,
        PolarDeltaMarker,
        DeltaMarker,
    }
}
