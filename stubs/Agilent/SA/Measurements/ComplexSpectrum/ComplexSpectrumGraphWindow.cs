// Stand-in for the engine's complex spectrum windows: which result window is active (numbered from 1, as
// the results view numbers its windows: the spectrum first, then the I/Q waveform).
namespace Agilent.SA.Measurements.ComplexSpectrum {
    public enum ComplexSpectrumGraphWindow {
        Spectrum = 1,
        IQAndSpectrum,
    }
}
