// Stand-in for the host's TD-SCDMA demodulated bits format.
namespace Agilent.SA.Measurements.TdCdp {
    public enum DemodBitsFormatType {
        Binary,
        Hex,
        Multiplexed,
    }
}
