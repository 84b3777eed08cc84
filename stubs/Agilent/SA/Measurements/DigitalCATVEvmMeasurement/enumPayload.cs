// Stand-in for the host's digital cable EVM BER payload.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum enumPayload {
        Data,
        NullPacket,
    }
}
