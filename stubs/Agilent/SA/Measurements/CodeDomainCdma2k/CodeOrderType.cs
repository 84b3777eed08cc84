// Stand-in for the host's cdma2000 code order of the code domain graphs: Hadamard or bit reverse.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum CodeOrderType {
        Hadamard,
        BitReverse,
        HADM = Hadamard,
        WalshLength = BitReverse,
    }
}
