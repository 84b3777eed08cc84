// Stand-in for the LTE measurements' PCFICH decode type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePCFICHDecodeType {
        SymbolSource,
        SymbolDecode,
        BitVector,
    }
}
