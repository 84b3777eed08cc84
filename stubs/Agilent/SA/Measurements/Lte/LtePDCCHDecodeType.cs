// Stand-in for the LTE measurements' PDCCH decode type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePDCCHDecodeType {
        SymbolSource,
        SymbolDecode,
        BitVector,
        DciMessage,
        CandidateSource,
        CandidateDecode,
    }
}
