// Stand-in for the host's frequency conversion choices of a scan: the choices the code names.
namespace Agilent.SA.Types {
    public enum FreqConversionType {
        Auto,
        SingleHighSideLO,
        SingleLowSideLO,
        ImageProtectScan,
    }
}
