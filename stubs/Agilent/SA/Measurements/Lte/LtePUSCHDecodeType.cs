// Stand-in for the LTE measurements' PUSCH decode type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePUSCHDecodeType {
        SymbolSource,
        SymbolDecode,
        BitVector,
        BitVectorHarq,
        PuschMessage,
    }
}
