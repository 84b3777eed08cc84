// Stand-in for the engine's analog demod marker trace menu choices, numbered as MarkerTrace.
namespace Agilent.SA.Measurements.ADemod {
    public enum MarkerTrace1Choices {
        Spectrum,
        DemodCurrentTrace,
        DemodAvgTrace,
        DemodMaxTrace,
        DemodMinTrace,
        AfSpectrum,
        Envelope,
        DemodRaw,
    }
}
