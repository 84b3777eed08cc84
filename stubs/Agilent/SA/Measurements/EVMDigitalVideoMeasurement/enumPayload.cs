// Stand-in for the host's DVB-T/H EVM transport stream payload.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumPayload {
        NullPacket, Data,
    }
}
