// Stand-in for the host's CMMB EVM spectrum orientation.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum SpectrumEnum {
        Normal,
        Invert,
    }
}
