// Stand-in for the host's DVB-T/H EVM inner interleaver.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumInnerInterleaver {
        Native, In_depth,
    }
}
