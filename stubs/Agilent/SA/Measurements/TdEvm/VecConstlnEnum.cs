// Stand-in for the host's TD-SCDMA EVM polar view style: vector lines, symbol dots or both.
namespace Agilent.SA.Measurements.TdEvm {
    public enum VecConstlnEnum {
        Dot,
        Line,
        Symbol,
        Vector,
        vectorAndConstellation = Vector,
        vector = Line,
        constellation = Dot,
    }
}
