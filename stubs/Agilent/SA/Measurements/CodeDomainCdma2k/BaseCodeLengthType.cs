// Stand-in for the host's cdma2000 code domain base code lengths: 64 or 128 codes.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum BaseCodeLengthType {
        Type64,
        Type128,
    }
}
