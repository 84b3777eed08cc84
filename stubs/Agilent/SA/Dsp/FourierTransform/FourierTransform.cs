// Stand-in for the host's Fourier transform library: the window shapes an FFT measurement chooses from.
namespace Agilent.SA.Dsp.FourierTransform {
    public static class FourierTransform {
        public enum WindowShape {
            Flattop,
            Uniform,
            Hann,
            Hamming,
            Gaussian,
            Blackman,
            BlackmanHarris,
            Kb70Db,
            Kb90Db,
            Kb110Db,
        }
    }
}
