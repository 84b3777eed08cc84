// Stand-in for the LTE measurements' PUCCH decode type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePUCCHDecodeType {
        SymbolSource,
        SymbolDecode,
        BitVector,
    }
}
