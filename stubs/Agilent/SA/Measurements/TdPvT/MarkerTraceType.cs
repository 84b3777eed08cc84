// Stand-in for the host's TD-SCDMA power vs time marker traces: the 1-based trace a marker sits on.
namespace Agilent.SA.Measurements.TdPvT {
    public enum MarkerTraceType {
        RfEnvelope = 1,
        MaxHold = 2,
        MinHold = 3,
        UpperMask = 4,
        LowerMask = 5,
        Data,
        Error,
        NoiseDensity,
        PssNorm,
        TraceEvmPowerSpectralDensity,
    }
}
