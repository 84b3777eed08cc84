// Stand-in for the host's in-band emission result windows the Amplitude menu binds to: the RF envelope (arbitrary), the FFT spectrum, the spectrogram.
namespace Agilent.SA.Measurements.IbemMeasurement {
    public enum Windows {
        Arbitrary,
        Fft,
        Spectrogram,
    }
}
