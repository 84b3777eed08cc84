// Stand-in for the host's VSA FftWindowType enum: the FFT window choices.
namespace Agilent.SA.Measurements.VSA {
    public enum FftWindowType {
        Uniform,
        Hanning,
        Gaussian,
        FlatTop,
    }
}
