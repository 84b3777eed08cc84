// Stand-in for the host's 1xEV-DO demodulated bits format: bits or octets (bytes).
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum DemodBitsFormatType {
        Binary,
        OCTALS,
        Byte = OCTALS,
    }
}
