// Stand-in for the host's enumFFTSize: the DVB-T2 FFT size: each size's value is its number of points, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumFFTSize {
        FFT8k = 8192,
        Size_1024 = 1024,
        Size_2048 = 2048,
        Size_4096 = 4096,
        Size_16384 = 16384,
        Size_32768 = 32768,
        Size_8192 = FFT8k,
    }
}
