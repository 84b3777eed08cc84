// Stand-in for the host's CMMB EVM physical logical channel choice.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum enumPLCHType {
        CLCH,
        SLCH,
    }
}
