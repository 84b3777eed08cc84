// Stand-in for the host's DVB-T/H EVM FFT size (2k, 4k, 8k mode).
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumFFTSize {
        x2048, x4096, x8192,
        _8192 = x8192,
    }
}
