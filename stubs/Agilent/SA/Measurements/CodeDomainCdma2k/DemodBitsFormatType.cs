// Stand-in for the host's cdma2000 code domain demodulated bits formats: binary or hexadecimal.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum DemodBitsFormatType {
        Binary,
        Hex,
    }
}
