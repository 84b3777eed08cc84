// Stand-in for the host's 1xEV-DO code order: Hadamard (Walsh) or bit reversed.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum CodeOrder {
        Hadamard,
        BitReverse,
        Walsh = Hadamard,
        BitReversed = BitReverse,
        Bit_Chip = BitReverse,
    }
}
