// Stand-in for the host's MarkerMode enum: the choices the code names. The panels and the marker
// table name the same modes in two spellings (OFF, DELTA, DeltaMarker), which are one value each.
namespace Agilent.SA.InstInterfaces {
    public enum MarkerMode {
        Off,
        Fixed,
        Reference,
        Normal,
        Delta,
        NoiseMarker,
        // The graph's drawing kinds of a marker.
        Discrete,
        DeltaV3,
        Mkr,
        DeltaPolar,
        NormalPolar,
        Polar,
        PolarDelta,
        PolarMkr,
        NoMarker,
        TraceData,
        OFF = Off,
        REFERENCE = Reference,
        DELTA = Delta,
        DeltaMarker = Delta,
    }
}
