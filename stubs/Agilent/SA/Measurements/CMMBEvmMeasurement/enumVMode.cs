// Stand-in for the host's CMMB EVM mode (video).
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum enumVMode {
        Video,
    }
}
