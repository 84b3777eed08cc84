// Stand-in for the engine's marker helper of the complex spectrum: which traces are spectra (drawn on the spectrum graph).
namespace Agilent.SA.Measurements.ComplexSpectrum {
    public static class MarkerCommon {
        public static bool IsTraceSpecOrSpecAvg(MarkerTraceType trace) {
            return trace == MarkerTraceType.Spectrum || trace == MarkerTraceType.AvgSpectrum;
        }
    }
}
