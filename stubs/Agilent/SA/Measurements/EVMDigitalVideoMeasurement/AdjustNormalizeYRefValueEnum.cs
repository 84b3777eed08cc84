// Stand-in for the host's DVB-T/H EVM normalize Y reference adjustment state.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum AdjustNormalizeYRefValueEnum {
        None, Enabled, Disabled, ToNormalize,
    }
}
