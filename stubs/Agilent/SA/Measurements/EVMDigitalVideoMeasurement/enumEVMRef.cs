// Stand-in for the host's DVB-T/H EVM EVM reference.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumEVMRef {
        RMS, Max,
    }
}
