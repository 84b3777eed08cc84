// Stand-in for the host's DVB-T/H EVM X scale of the channel impulse response.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum XScaleTypeForCIR {
        Time, Distance, Samples,
        TIME = Time, scale_inTime = Time,
    }
}
