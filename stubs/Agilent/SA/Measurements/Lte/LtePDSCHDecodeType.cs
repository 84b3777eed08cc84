// Stand-in for the LTE measurements' PDSCH decode type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePDSCHDecodeType {
        SymbolSource,
        SymbolDecode,
        BitVector,
        BitVectorHarq,
        PdschMessage,
    }
}
