// Stand-in for the host's DVB-T/H EVM X scale of the subcarrier traces.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum XScaleType {
        Subcarriers, FrequencySpan,
        Carrier = Subcarriers, Number = Subcarriers, scale_inSubcarrier = Subcarriers,
    }
}
