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
        // The spellings the 1xEV-DO power vs time graphs use: off and NONE hide a marker.
        off = Off,
        NONE = Off,
        NonDelta = Normal,
        NORMAL = Normal,
        DELTA = Delta,
        ActiveMarker = Normal,
        // The OBW marker handler: OFF hides a marker, TraceData puts it on the trace.
        OFF = Off,
        TraceData = Normal,
    }
}
