// Stand-in for the host's DVB-T/H EVM FFT size: each value is the number of points (the graphs read it as their length).
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumFFTSize {
        x2048 = 2048, x4096 = 4096, x8192 = 8192,
        _8192 = x8192,
    }
}
