// Stand-in for the host's 1xEV-DO reverse link rho code order: Hadamard (Walsh) or bit reverse (OVSF).
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum Enum_RhoCdma1xev_Disp_CodeOrder {
        Hadamard,
        Bit,
        _Hadamard = Hadamard,
        Walsh = Hadamard,
        Wcode = Hadamard,
        _BitReverse = Bit,
        OVCode = Bit,
        Ovfs = Bit,
    }
}
