// Stand-in for the host's CMMB EVM mode (video): its value the FFT size, as the mode parameter holds it.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum enumVMode {
        Video = 4096,
    }
}
