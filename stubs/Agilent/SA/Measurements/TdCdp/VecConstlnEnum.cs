// Stand-in for the host's TD-SCDMA code domain polar view style: vector lines, symbol dots or both.
namespace Agilent.SA.Measurements.TdCdp {
    public enum VecConstlnEnum {
        Dot,
        Line,
        Symbol,
        Vector,
    }
}
