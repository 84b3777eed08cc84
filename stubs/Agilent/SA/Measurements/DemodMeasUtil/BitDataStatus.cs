// Stand-in for the host's demodulated bit status values; the table that names it by an alias uses none of them.
namespace Agilent.SA.Measurements.DemodMeasUtil {
    public enum BitDataStatus {
    }
}
