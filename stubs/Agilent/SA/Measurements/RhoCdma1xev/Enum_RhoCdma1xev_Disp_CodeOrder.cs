// Stand-in for the host's 1xEV-DO rho code order: Hadamard (ascending) or bit reverse.
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum Enum_RhoCdma1xev_Disp_CodeOrder {
        HadamardCode,
        BitReverseOrder,
        ASCENDING = HadamardCode,
    }
}
