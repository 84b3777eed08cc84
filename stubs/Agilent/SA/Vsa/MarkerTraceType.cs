// Stand-in for the vector signal analyzer's marker trace choices: which trace window a marker sits on, numbered
// like the I/Q measurements' trace choices (its first trace is their spectrum trace).
namespace Agilent.SA.Vsa {
    public enum MarkerTraceType {
        Trace2,
        Trace3,
        Trace4,
        Data,
        Error,
        NoiseDensity,
        PssNorm,
        TraceEvmPowerSpectralDensity,
        Trace1 = Agilent.SA.Measurements.MarkerTraceType.Spectrum,
    }
}
