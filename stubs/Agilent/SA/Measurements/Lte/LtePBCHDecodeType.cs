// Stand-in for the LTE measurements' PBCH decode type enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePBCHDecodeType {
        SymbolSource,
        SymbolDecode,
        BitVector,
        Mib,
    }
}
