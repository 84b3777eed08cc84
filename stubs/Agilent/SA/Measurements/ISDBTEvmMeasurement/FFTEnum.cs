// Stand-in for the host's ISDB-T FFT size (mode 1, 2, 3).
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum FFTEnum {
        Size2048, Size4096, Size8192,
    }
}
