// Stand-in for the engine's key positions of the complex spectrum's marker trace menu.
namespace Agilent.SA.Measurements.ComplexSpectrum {
    public enum MarkerTraceKeyPosition {
        Spectrum = 1,
        AvgSpectrum,
        RealI,
        ImaginaryQ,
    }
}
