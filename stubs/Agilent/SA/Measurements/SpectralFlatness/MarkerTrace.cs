// Stand-in for the host's spectral flatness marker traces: the trace a marker reads.
namespace Agilent.SA.Measurements.SpectralFlatness {
    public enum MarkerTrace {
        Flatness,
        UpperLimit,
        LowerLimit,
        LoweLimit = LowerLimit,
    }
}
