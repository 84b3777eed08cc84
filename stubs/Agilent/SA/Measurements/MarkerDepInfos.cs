// Stand-in for the host's marker type info: the marker types the marker panels name.
namespace Agilent.SA.Measurements {
    namespace MarkerDepInfos {
        public enum MarkerType {
        Normal,
        Delta,
        Off,
        ReferencedToMarker,
        Discrete,
        TraceData,
        Reference,
        Fixed,
        Absolute,
        Relative,
        Span,
        NORMAL,
        REF,
        FIX,
        DELTA,
        Function,
        MODE_ABSOLUTE,
        MODE_DELTA,
        MODE_RESULTVIEW,
        POWER,
        AllOff,
        REF_ONLY,
        Noise,
        DeltaDual,
        NoiseMarker,
        NoiseDensity,
        Trace = Normal,
        normal = Normal,
        delta = Delta,
        off = Off,
        Mkr = Normal,
        OFF = Off,
    }
    }
}
